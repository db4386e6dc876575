/*
 * Scrambles strings in three reversible layers and undoes them. The layers are AES in ECB mode
 * with a 32-byte key producing Base64, then a swap of each adjacent character pair, then DES with
 * a fixed key and IV producing Base64 again. The one-argument Encode and Decode run these layers
 * in mirrored order, so Decode recovers only text that Encode produced with the same constants.
 * The keyed overloads are public and can be used alone, and each call builds its own cipher
 * objects.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using UnityEngine;


namespace Assets.Script.Activation
{
    public class EncodeTool
    {
        /// <summary>
        /// DES needs an 8-byte key and an 8-byte IV. These strings become bytes through ASCII, so
        /// each must stay exactly 8 ASCII characters.
        /// </summary>
        private const String _key_64 = "KEY64_PH";
        private const String _iv_64 = "IV64__PH";

        /// <summary>
        /// Used as the AES key through UTF-8. Its byte count must be 16, 24 or 32, and 32 selects
        /// AES-256.
        /// </summary>
        private const string _key_256 = "PLACEHOLDER_KEY_32_CHARACTERS_XX";

        public static string Encode(string data)
        {
            // AES runs first, so the pair swap and DES only ever see Base64 text.
            string t = Encode(data, _key_256);
            t = EncodeStr(t);
            string r = Encode(t, _key_64, _iv_64);
            return r;
        }

        public static string Decode(string data)
        {
            // The layers come off in reverse: DES first, then the swap, then AES.
            string t = Decode(data, _key_64, _iv_64);
            t = DecodeStr(t);
            string r = Decode(t, _key_256);
            return r;
        }

        /// <summary>
        /// Swaps characters 0 and 1, then 2 and 3, and so on. With an odd length the last character
        /// stays put, so abcde becomes badce. Applying the swap twice restores the input, which is
        /// why DecodeStr has the same body.
        /// </summary>
        private static string EncodeStr(string data)
        {
            char[] s = data.ToCharArray();
            int l = s.Length / 2;
            for (int i = 0; i < l; i++ )
            {
                char t = s[i * 2];
                s[i * 2] = s[i * 2 + 1];
                s[i * 2 + 1] = t;
            }
            return new string(s);
        }

        private static string DecodeStr(string data)
        {
            char[] s = data.ToCharArray();
            int l = s.Length / 2;
            for (int i = 0; i < l; i++)
            {
                char t = s[i * 2];
                s[i * 2] = s[i * 2 + 1];
                s[i * 2 + 1] = t;
            }
            return new string(s);
        }

        /// <summary>
        /// Runs DES with the provider's default mode and padding. The text goes through a
        /// StreamWriter, so it is turned into UTF-8 bytes before encryption.
        /// </summary>
        public static String Encode(String data, String key64, String iv64)
        {
            byte[] rgbKey = Encoding.ASCII.GetBytes(key64);
            byte[] rgbIV = Encoding.ASCII.GetBytes(iv64);
            DESCryptoServiceProvider dCSP = new DESCryptoServiceProvider();

            int i_len_n = dCSP.KeySize;
            //将byte写入内存流  
            MemoryStream mStream = new MemoryStream();
            //CryptStream将内存流(数据库目标)链接到DES加密  
            CryptoStream cStream = new CryptoStream(mStream, dCSP.CreateEncryptor(rgbKey, rgbIV), CryptoStreamMode.Write);

            //StreamWriter写入加密流 
            StreamWriter sWriter = new StreamWriter(cStream);
            sWriter.Write(data);
            sWriter.Flush();
            // Writes the last padded block; without this call the final partial block would be
            // missing from the stream.
            cStream.FlushFinalBlock();
            sWriter.Flush();

            //讲内存流转换成字符串并以Base64编码显示  
            return Convert.ToBase64String(mStream.GetBuffer(), 0, (int)mStream.Length);
        }

        /// <summary>
        /// Returns null when the input is not valid Base64. A wrong key or corrupted ciphertext can
        /// instead throw inside ReadToEnd.
        /// </summary>
        public static String Decode(String data, String key64, String iv64)
        {

            byte[] rgbKey = Encoding.ASCII.GetBytes(key64);
            byte[] rgbIV = Encoding.ASCII.GetBytes(iv64);
            byte[] data1;
            try
            {
                data1 = Convert.FromBase64String(data);
            }
            catch
            { return null; }
            DESCryptoServiceProvider dCSP = new DESCryptoServiceProvider();

            MemoryStream mStream = new MemoryStream(data1);
            //CryptoStream将加密流链接到内存流（解密目标）  
            CryptoStream cStream = new CryptoStream(mStream, dCSP.CreateDecryptor(rgbKey, rgbIV), CryptoStreamMode.Read);
            //从加密流中读取数据 
            StreamReader sReader = new StreamReader(cStream);

            return sReader.ReadToEnd();
        }

        /// <summary>
        /// RijndaelManaged keeps its default 128-bit block here, so this is AES. PKCS7 always adds
        /// 1 to 16 bytes: a 5-byte input gives 16 bytes of ciphertext and 24 Base64 characters,
        /// while a 16-byte input gives 32 bytes.
        /// </summary>
        public static String Encode(String encryptStr, String key)
        {
            byte[] key_ = Encoding.UTF8.GetBytes(key);
            byte[] Datas = Encoding.UTF8.GetBytes(encryptStr);

            RijndaelManaged Aes = new RijndaelManaged();
            Aes.Key = key_;
            Aes.Mode = CipherMode.ECB;
            Aes.Padding = PaddingMode.PKCS7;
            ICryptoTransform encrypt = Aes.CreateEncryptor();
            byte[] Result = encrypt.TransformFinalBlock(Datas, 0, Datas.Length);
            return Convert.ToBase64String(Result, 0, Result.Length);
        }

        /// <summary>
        /// Reverses the AES overload. Bad Base64 throws here rather than returning null as the DES
        /// overload does.
        /// </summary>
        public static String Decode(String decryptStr, String key)
        {
            byte[] key_ = Encoding.UTF8.GetBytes(key);
            byte[] encryptBytes = Convert.FromBase64String(decryptStr);
            RijndaelManaged Aes = new RijndaelManaged();
            Aes.Key = key_;
            Aes.Mode = CipherMode.ECB;
            Aes.Padding = PaddingMode.PKCS7;
            ICryptoTransform decrypt = Aes.CreateDecryptor();
            byte[] Result = decrypt.TransformFinalBlock(encryptBytes, 0, encryptBytes.Length);
            return Encoding.UTF8.GetString(Result);
        }
    }
}
