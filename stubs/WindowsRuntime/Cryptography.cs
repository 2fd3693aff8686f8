// Stand-in for the Windows Runtime API (Windows.Storage.Streams, Windows.Security.Cryptography and
// Windows.Security.Cryptography.Core), doing the work with .NET's own cryptography.
using System;
using System.Security.Cryptography;
using Windows.Storage.Streams;

namespace Windows.Storage.Streams
{
    public interface IBuffer
    {
        uint Length { get; }
    }

    internal sealed class Buffer : IBuffer
    {
        internal Buffer(byte[] data)
        {
            this.Data = data;
        }

        internal byte[] Data { get; }

        public uint Length => (uint)this.Data.Length;
    }

    public sealed class DataReader
    {
        private readonly byte[] data;
        private int position;

        private DataReader(byte[] data)
        {
            this.data = data;
        }

        /// <summary>
        /// This stub accepts only its own Buffer, and any other IBuffer fails the cast. UWP reads
        /// any buffer.
        /// </summary>
        public static DataReader FromBuffer(IBuffer buffer) => new DataReader(((Buffer)buffer).Data);

        public void ReadBytes(byte[] value)
        {
            Array.Copy(this.data, this.position, value, 0, value.Length);
            this.position += value.Length;
        }
    }
}

namespace Windows.Security.Cryptography
{
    public static class CryptographicBuffer
    {
        public static IBuffer GenerateRandom(uint length)
        {
            var data = new byte[length];
            using (var random = RandomNumberGenerator.Create())
            {
                random.GetBytes(data);
            }

            return new Storage.Streams.Buffer(data);
        }

        public static string EncodeToHexString(IBuffer buffer) => BitConverter.ToString(Bytes(buffer)).Replace("-", string.Empty).ToLowerInvariant();

        public static IBuffer CreateFromByteArray(byte[] value) => new Storage.Streams.Buffer((byte[])value.Clone());

        public static string EncodeToBase64String(IBuffer buffer) => Convert.ToBase64String(Bytes(buffer));

        public static IBuffer DecodeFromBase64String(string value) => new Storage.Streams.Buffer(Convert.FromBase64String(value));

        internal static byte[] Bytes(IBuffer buffer) => ((Storage.Streams.Buffer)buffer).Data;
    }
}

namespace Windows.Security.Cryptography.Core
{
    public static class MacAlgorithmNames
    {
        public static string HmacSha512 => "HMAC_SHA512";
    }

    public sealed class MacAlgorithmProvider
    {
        private MacAlgorithmProvider()
        {
        }

        public static MacAlgorithmProvider OpenAlgorithm(string algorithm)
        {
            // This stub opens only HMAC_SHA512. UWP also opens the other MacAlgorithmNames, such
            // as HmacSha256, which throw ArgumentException here.
            if (algorithm != MacAlgorithmNames.HmacSha512)
            {
                throw new ArgumentException("Unsupported algorithm: " + algorithm, nameof(algorithm));
            }

            return new MacAlgorithmProvider();
        }

        public CryptographicKey CreateKey(IBuffer keyMaterial) => new CryptographicKey(CryptographicBuffer.Bytes(keyMaterial));
    }

    public sealed class CryptographicKey
    {
        internal CryptographicKey(byte[] material)
        {
            this.Material = material;
        }

        internal byte[] Material { get; }
    }

    public static class CryptographicEngine
    {
        public static IBuffer Sign(CryptographicKey key, IBuffer data)
        {
            using (var hmac = new HMACSHA512(key.Material))
            {
                return new Storage.Streams.Buffer(hmac.ComputeHash(CryptographicBuffer.Bytes(data)));
            }
        }
    }
}
