// Stand-in for UnityEngine.SystemInfo: the device id is a hash of the data folder, so it is stable per install.
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get
            {
                byte[] h = MD5.HashData(Encoding.UTF8.GetBytes(System.IO.Path.GetFullPath(Host.DataPath)));
                return System.Convert.ToHexString(h).ToLowerInvariant();
            }
        }
    }
}
