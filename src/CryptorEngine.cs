/*
 * Symmetric string encryption with Triple DES and PKCS7 padding: Encrypt turns UTF-8 text into
 * Base64 cipher text and Decrypt reverses it. Both build the key from a fixed string, so they only
 * round-trip while the two strings match.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace RENBEMEX.Common
{
    public class CryptorEngine
    {
        public static string Encrypt(string toEncrypt)
        {
            byte[] keyArray;
            byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(toEncrypt);
            // The UTF-8 bytes of this string become the key, so it must encode to 16 or 24 bytes
            // or setting Key throws.
            String value = "REPLACE_WITH_24BYTE_KEY!";
            keyArray = UTF8Encoding.UTF8.GetBytes(value);

            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            tdes.Key = keyArray;
            tdes.Mode = CipherMode.ECB;
            tdes.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = tdes.CreateEncryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            tdes.Clear();
            return Convert.ToBase64String(resultArray, 0, resultArray.Length);
        }

        public static string Decrypt(string cipherString)
        {
            byte[] keyArray;
            // Input that is not valid Base64 throws FormatException here; text encrypted under
            // another key normally fails the padding check and throws CryptographicException.
            byte[] toEncryptArray = Convert.FromBase64String(cipherString);
            String value = "REPLACE_WITH_24BYTE_KEY!";
            keyArray = UTF8Encoding.UTF8.GetBytes(value);
            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            tdes.Key = keyArray;
            tdes.Mode = CipherMode.ECB;
            tdes.Padding = PaddingMode.PKCS7;
            ICryptoTransform cTransform = tdes.CreateDecryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            tdes.Clear();
            return UTF8Encoding.UTF8.GetString(resultArray);
        }
    }
}
