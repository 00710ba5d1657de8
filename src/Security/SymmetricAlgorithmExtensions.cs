/*
 * Encrypts or decrypts a slice of a byte array through a CryptoStream, using the algorithm's
 * current key and IV, and returns the result as a new array.
 */
using System.Security.Cryptography;

namespace Moonlit.Security
{
    /// <summary>
    /// 对称加密扩展方法
    /// </summary>
    public static class SymmetricAlgorithmExtensions
    {
        public static byte[] Encryptor(this SymmetricAlgorithm algorithm, byte[] data, int offset, int count)
        {
            using var stream = new MemoryStream();
            using var encryptorStream = new CryptoStream(stream, algorithm.CreateEncryptor(), CryptoStreamMode.Write);
            encryptorStream.Write(data, offset, count);
            // FlushFinalBlock writes the padded last block; calling ToArray before it would miss
            // that block.
            encryptorStream.FlushFinalBlock();
            return stream.ToArray();
        }
        public static byte[] Dencryptor(this SymmetricAlgorithm algorithm, byte[] data, int offset, int count)
        {
            using MemoryStream stream = new(data, offset, count) { Position = 0 };
            using var decryptorStream = new CryptoStream(stream, algorithm.CreateDecryptor(), CryptoStreamMode.Read);
            using MemoryStream result = new();
            var buffer = new byte[1024];
            var bytes = -1;
            do
            {
                // Read returns 0 only once the decrypted data is used up; that final pass writes
                // nothing and ends the loop.
                bytes = decryptorStream.Read(buffer, 0, buffer.Length);
                result.Write(buffer, 0, bytes);
            } while (bytes != 0);
            return result.ToArray();
        }
    }
}
