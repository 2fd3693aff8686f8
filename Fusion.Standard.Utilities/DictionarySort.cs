namespace Fusion.Standard.Utilities
{
    using System.Collections;

    /// <summary>
    /// Dictionary Sort
    /// </summary>
    /// <seealso cref="System.Collections.IComparer" />
    internal class DictionarySort : IComparer
    {
        /// <summary>
        /// Compares two objects and returns a value indicating whether one is less than, equal to, or greater than the other.
        /// </summary>
        /// <param name="leftObj">Left Object</param>
        /// <param name="rightObj">Right Object</param>
        /// <returns>A signed integer that indicates the relative values of x and y, as shown in the following table.
        ///  Value Meaning Less than zero x is less than y.
        ///  Zero x equals y.
        /// Greater than zero x is greater than y.</returns>
        public int Compare(object leftObj, object rightObj)
        {
            // Non-string or null arguments are treated as the empty string, so they sort first.
            string leftString = leftObj as string;
            string rightString = rightObj as string;

            if (string.IsNullOrEmpty(leftString))
            {
                leftString = string.Empty;
            }

            if (string.IsNullOrEmpty(rightString))
            {
                rightString = string.Empty;
            }

            // Raw UTF-16 code-unit comparison: case-sensitive and culture-free, so "B" sorts
            // before "a".
            for (int i = 0; i < leftString.Length && i < rightString.Length; i++)
            {
                if (leftString[i] < rightString[i])
                {
                    return -1;
                }
                else if (leftString[i] > rightString[i])
                {
                    return 1;
                }
            }

            // On a shared prefix the shorter string sorts first, e.g. "ab" before "abc".
            return leftString.Length - rightString.Length;
        }
    }
}
