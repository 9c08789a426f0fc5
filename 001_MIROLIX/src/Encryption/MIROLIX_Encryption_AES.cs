using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace MIROLIX.Encryption
{
    /// <summary>
    /// AES decryption for the OEM check (TPC_AppPrefs._initForOEM). The product's key and vector
    /// are not in the sources and none is made up for them, so both constants are empty: Decrypt
    /// then throws on the empty key and the check fails.
    /// </summary>
    public static class MIROLIX_Encryption_AES
    {
        #region Const/Static Fields
        /// <summary>
        /// The text whose UTF-8 bytes are the key.
        /// </summary>
        public const string APPLICATION_GUID = "";

        /// <summary>
        /// The text whose UTF-8 bytes are the initialisation vector.
        /// </summary>
        public const string STR_AESENCRYPTION_INITVECTOR = "";
        #endregion

        #region Public Methods
        /// <summary>
        /// Decrypts the Base64 text sCipherText with AES and returns the plain text as UTF-8.
        /// Throws when the text is not Base64, the key or vector has a wrong size, or the padding
        /// does not check.
        /// </summary>
        public static string Decrypt(string sCipherText, byte[] aKey, string sInitVector)
        {
            byte[] aCipher = Convert.FromBase64String(sCipherText);
            using (Aes pAes = Aes.Create())
            {
                pAes.Key = aKey;
                pAes.IV = Encoding.UTF8.GetBytes(sInitVector);
                using (ICryptoTransform pDecryptor = pAes.CreateDecryptor())
                using (MemoryStream pStream = new MemoryStream(aCipher))
                using (CryptoStream pCrypto = new CryptoStream(pStream, pDecryptor, CryptoStreamMode.Read))
                using (StreamReader pReader = new StreamReader(pCrypto, Encoding.UTF8))
                {
                    return pReader.ReadToEnd();
                }
            }
        }
        #endregion
    }
}
