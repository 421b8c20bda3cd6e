// Stand-in for the app's Android Java class utils.com.deshelper.DesHelper (reached through AndroidJavaClass).
using System;
using System.Security.Cryptography;
using System.Text;

namespace utils.com.deshelper
{
    public static class DesHelper
    {
        const string Key = "gx8deskk";

        // DES-CBC, key and IV = the key's ASCII bytes, PKCS7 padding, Base64 output.
        public static string encode(string text)
        {
            byte[] key = Encoding.ASCII.GetBytes(Key);
            using (DES des = DES.Create())
            {
                des.Key = key;
                return Convert.ToBase64String(des.EncryptCbc(Encoding.UTF8.GetBytes(text), key, PaddingMode.PKCS7));
            }
        }
    }
}
