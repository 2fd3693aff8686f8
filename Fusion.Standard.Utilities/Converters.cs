namespace Fusion.Standard.Utilities
{
    using System;

    /// <summary>
    /// Converters
    /// </summary>
    public static class Converters
    {
        public static long Base36decode(string inputString)
        {
            // decodes a base36-encoded string to a number cannot deal with negative numbers
            // this is a very simple-minded algorithm
            long retval = 0;

            // Null or empty input decodes to 0.
            if (string.IsNullOrEmpty(inputString))
            {
                return retval;
            }

            string szTable = "0123456789abcdefghijklmnopqrstuvwxyz";
            // Reversing puts the least significant digit first, so index i is its power of 36.
            // Example: "1z" gives 35*1 + 1*36 = 71.
            var reversedInput = Reverse(inputString).ToLowerInvariant();
            int i = 0;

            foreach (var c in reversedInput)
            {
                // A character outside the table has IndexOf -1 and subtracts its place value. Long
                // inputs overflow silently.
                retval += szTable.IndexOf(c) * (long)Math.Pow(36, i);
                i++;
            }

            return retval;
        }

        private static string Reverse(string input)
        {
            char[] toReverseArray = input.ToCharArray();
            Array.Reverse(toReverseArray);
            return new string(toReverseArray);
        }
    }
}
