// Stand-in for the app's backend: the keys and ciphers it shares with the app (DES replies, AES play data, MD5 gtk) and its placeholder PNG.
using System.Security.Cryptography;
using System.Text;

namespace Server;

public static class Codec
{
    const string DesKey = "gx8deskk";          // HttpAPIManager's DES key, also the Android DesHelper's
    const string AesKey = "YOUR_AES_KEY_16B";  // AESHelper.key (play API, ECB, zero padding)

    // A 1x1 transparent PNG: every image URL and the captcha.
    public static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII=");

    static DES NewDes()
    {
        var des = DES.Create();
        des.Key = Encoding.ASCII.GetBytes(DesKey);
        return des;
    }

    public static string DesEncrypt(string text)
    {
        using var des = NewDes();
        return Convert.ToBase64String(des.EncryptCbc(Encoding.UTF8.GetBytes(text), des.Key, PaddingMode.PKCS7));
    }

    public static string DesDecrypt(string base64)
    {
        using var des = NewDes();
        return Encoding.UTF8.GetString(des.DecryptCbc(Convert.FromBase64String(base64), des.Key, PaddingMode.PKCS7));
    }

    // The JSON is padded with spaces to a whole block, so the app's zero-padding decrypt leaves no trailing NULs.
    public static string AesEncrypt(string json)
    {
        var bytes = new List<byte>(Encoding.UTF8.GetBytes(json));
        while (bytes.Count % 16 != 0) bytes.Add((byte)' ');
        using var aes = Aes.Create();
        aes.Key = Encoding.ASCII.GetBytes(AesKey);
        return Convert.ToBase64String(aes.EncryptEcb(bytes.ToArray(), PaddingMode.Zeros));
    }

    // CommonUtils.MD5Encrypt: Encoding.Default, which is UTF-8 on .NET.
    public static string Md5(string text)
    {
        return Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(text)));
    }

    // HttpAPIManager.ComputeGtk: every value but gtk's, sorted ordinally, joined, MD5.
    public static string Gtk(Dictionary<string, string> ps)
    {
        var values = ps.Where(kv => kv.Key != "gtk").Select(kv => kv.Value).ToList();
        values.Sort(string.CompareOrdinal);
        return Md5(string.Concat(values));
    }

    // HttpAPIManager.getGtk (Android DesHelper.encode of "<3 digits><unix seconds><3 digits>").
    public static bool AndroidGtkValid(string gtk)
    {
        try
        {
            string text = DesDecrypt(gtk.Replace(' ', '+'));
            return text.Length > 6 && text.All(char.IsAsciiDigit) && long.TryParse(text.Substring(3, text.Length - 6), out _);
        }
        catch (Exception)
        {
            return false;
        }
    }
}
