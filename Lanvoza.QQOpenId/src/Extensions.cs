/*
 * Supplies two extension helpers: a First that yields null instead of throwing, and a string
 * digest that SHA-512-hashes the text's UTF-16 bytes into uppercase hex.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace Lanvoza.QQOpenId
{
    static class Extensions
    {
        /// <summary> 查询集合某元素符合断定 直得元素 或；无则空值 </summary>
        /// <typeparam name="T">元素类</typeparam> <param name="collection">断定集合</param> <param name="predicate">元素断定</param>
        /// <returns>断定的元素或空</returns>
        public static T FirstOrNull<T>(this IEnumerable<T> collection, Func<T, bool> predicate) where T : class
        {
            // A null predicate means any element matches: the result is the first element, or null
            // when the sequence is empty.
            if (predicate == null) return collection.Any() ? collection.First() : null;
            return collection.Any(predicate) ? collection.First(predicate) : null;
        }
        public static string Hash(this string input)
        {
            using (HashAlgorithm hashAlgorithm = new SHA512Managed())
            {
                byte[] buffer = hashAlgorithm.ComputeHash(Encoding.Unicode.GetBytes(input));
                StringBuilder stringBuilder = new StringBuilder(buffer.Length);
                // Each of the 64 digest bytes becomes two digits (10 gives "0A"), so every result
                // is 128 characters long.
                foreach (var b in buffer) stringBuilder.Append(b.ToString("X2"));
                return stringBuilder.ToString();
            }
        }
    }
}
