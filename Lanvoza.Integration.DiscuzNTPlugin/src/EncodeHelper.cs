/*
 * Computes MD5 digests of strings, as raw bytes or as lowercase hexadecimal text, and DES-encrypts
 * strings into Base64 for the plugin's login cookie. Every md5 overload ends in md5raw, which
 * encodes the text with the given character encoding (the platform default unless one is passed)
 * before hashing. md5str then renders those 16 bytes as 32 hex characters. The class keeps no
 * state, so its members can be called in any order.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Lanvoza.Integration.DiscuzNTPlugin
{
    internal sealed class EncodeHelper
    {
        /// <summary>
        /// The private constructor leaves the static members as the only way to use the class.
        /// </summary>
        private EncodeHelper() { }
        /// <summary>
        /// 取得字符串md5后的值
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        internal static string md5(string str)
        {
            // The cast holds because with raw_output false the three-argument overload always
            // returns the string built by md5str.
            return (string)md5(str, false, Encoding.Default);
        }

        /// <summary>
        /// 取得字符串md5后的值
        /// </summary>
        /// <param name="str">原始字符串</param>
        /// <param name="raw_output">是否返回原始字节数组</param>
        /// <returns>Md5值</returns>
        internal static object md5(string str, bool raw_output)
        {
            return md5(str, raw_output, Encoding.Default);
        }

        /// <summary>
        /// 取得字符串md5后的值
        /// </summary>
        /// <param name="str">原始字符串</param>
        /// <param name="raw_output">指定 true将返回原始字节数组，如果为 false则返回32位字符串 </param>
        /// <param name="charEncoder">字符编码类型</param>
        /// <returns>如果raw_output指定为true，则返回原始字节数组，否则返回32位字符串</returns>
        internal static object md5(string str, bool raw_output, Encoding charEncoder)
        {
            // The return type is object because the branches differ: string when raw_output is
            // false and byte[] when it is true, so callers must cast to match the flag they pass.
            if (!raw_output)
            {
                return md5str(str, charEncoder);
            }
            return md5raw(str, charEncoder);
        }

        /// <summary>
        /// 取得字符串md5后的值
        /// </summary>
        /// <param name="str">原始字符串</param>
        /// <returns>Md5值，字符串格式</returns>
        private static string md5str(string str)
        {
            return md5str(str, Encoding.Default);
        }

        /// <summary>
        /// 取得字符串md5后的值
        /// </summary>
        /// <param name="str">原始字符串</param>
        /// <param name="charEncoder">字符编码类型</param>
        /// <returns>Md5值，字符串格式</returns>
        private static string md5str(string str, Encoding charEncoder)
        {
            // Each of the 16 digest bytes becomes two lowercase hex digits through "x2", so the
            // result always has 32 characters; a byte of 10 becomes "0a", keeping its leading
            // zero.
            byte[] md5val = md5raw(str, charEncoder);
            int len = md5val.Length;
            StringBuilder md5Output = new StringBuilder(32);
            for (int i = 0; i < len; i++)
            {
                md5Output.Append(md5val[i].ToString("x2"));
            }
            return md5Output.ToString();
        }

        /// <summary>
        /// 取得字符串md5后的值
        /// </summary>
        /// <param name="str">原始字符串</param>
        /// <returns>Md5值</returns>
        private static byte[] md5raw(string str)
        {
            return md5raw(str, Encoding.Default);
        }

        /// <summary>
        /// 取得字符串md5后的值
        /// </summary>
        /// <param name="str">原始字符串</param>
        /// <param name="charEncoder">字符编码类型</param>
        /// <returns>Md5值</returns>
        private static byte[] md5raw(string str, Encoding charEncoder)
        {
            // The digest depends on the encoding, so the same text hashed under Encoding.Default
            // and under UTF-8 differs once it holds non-ASCII characters.
            MD5 md5Hasher = MD5.Create();
            return md5Hasher.ComputeHash(charEncoder.GetBytes(str));
        }
        /// <summary>
        /// des加密
        /// </summary>
        /// <param name="encryptString">需要加密的明文</param>
        /// <param name="encryptKey">密钥，取前8个字符，不足时以空格补齐</param>
        /// <returns></returns>
        internal static string DESEncode(string encryptString, string encryptKey)
        {
            // Every call uses the same fixed 8-byte IV, so equal plaintext and key always give
            // equal ciphertext.
            byte[] rgbIV = { 0x12, 0x34, 0x56, 0x78, 0x90, 0xAB, 0xCD, 0xEF };
            // DES takes an 8-byte key: a longer key is cut to its first 8 characters and a shorter
            // one is padded with spaces, so "abc" becomes "abc" plus five spaces; only ASCII
            // characters map one-to-one onto those 8 UTF-8 bytes.
            encryptKey = encryptKey.Length > 8 ? encryptKey.Substring(0, 8) : encryptKey;
            encryptKey = encryptKey.PadRight(8, ' ');
            byte[] key = Encoding.UTF8.GetBytes(encryptKey.Substring(0, 8));
            byte[] iv = rgbIV;
            byte[] inputByteArray = Encoding.UTF8.GetBytes(encryptString);
            DESCryptoServiceProvider dESCryptoServiceProvider = new DESCryptoServiceProvider();
            MemoryStream memoryStream = new MemoryStream();
            CryptoStream cryptoStream = new CryptoStream(memoryStream, dESCryptoServiceProvider.CreateEncryptor(key, iv), CryptoStreamMode.Write);
            cryptoStream.Write(inputByteArray, 0, inputByteArray.Length);
            // FlushFinalBlock writes the last padded block; with the default PKCS7 padding a
            // 32-character MD5 hex string (32 bytes) encrypts to 40 bytes, which Base64 turns into
            // 56 characters.
            cryptoStream.FlushFinalBlock();
            return Convert.ToBase64String(memoryStream.ToArray());
        }
    }
}
