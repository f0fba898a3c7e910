using System;
using System.Security.Cryptography;
using System.Text;

namespace Solredex.CC.DigitalHelper
{
    /// <summary>
    /// 加密
    /// </summary>
    public static class Cryptography
    {
        /// <summary>
        /// 密码加密: AES with a key and IV made from the account, as Base64 text. The same input
        /// gives the same output.
        /// </summary>
        public static string Encrypt(string account, string password)
        {
            byte[] accountBytes = Encoding.UTF8.GetBytes(account);
            using (Aes aes = Aes.Create())
            {
                aes.Key = SHA256.HashData(accountBytes);
                return Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(password), MD5.HashData(accountBytes)));
            }
        }
    }
}
