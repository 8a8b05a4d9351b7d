// 替身: BaseUtilsNew 是厂商的工具程序集, 没有注册源提供; 这里只写 obroLio 调用的两个成员 (Security.GetMD5, DES.DesDecrypt),
// 按 shared/telvotix-standin.md 的约定真实计算.
using System;
using System.Security.Cryptography;
using System.Text;

namespace BaseUtilsNew
{
    public static class Security
    {
        /// <summary>
        /// 文本按指定编码取字节后的MD5, 小写十六进制
        /// </summary>
        public static string GetMD5(string text, string encodingName)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.GetEncoding(encodingName).GetBytes(text));
                StringBuilder sb = new StringBuilder();
                foreach (byte b in hash)
                {
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }
    }

    public static class DES
    {
        /// <summary>
        /// DES-CBC/PKCS7解密: key与IV都取key文本UTF-8的前8个字节, 密文为Base64; 空文本返回""
        /// </summary>
        public static string DesDecrypt(string text, string key)
        {
            if (string.IsNullOrEmpty(text)) return "";
            byte[] keyBytes = new byte[8];
            Array.Copy(Encoding.UTF8.GetBytes(key), keyBytes, 8);
            using (var des = System.Security.Cryptography.DES.Create())
            {
                des.Mode = CipherMode.CBC;
                des.Padding = PaddingMode.PKCS7;
                byte[] cipher = Convert.FromBase64String(text);
                using (ICryptoTransform decryptor = des.CreateDecryptor(keyBytes, keyBytes))
                {
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
                }
            }
        }
    }
}
