/*
 * Carries named values to a page when it opens; putting a key again replaces its value, and
 * reading a missing key gives null.
 */
using System.Collections.Generic;

namespace WelriRex
{
    public class WelriRexIntent
    {
        private Dictionary<string, object> datas = new Dictionary<string, object>();

        public void PutData(string key, object value)
        {
            datas[key] = value;
        }

        public object GetData(string key)
        {
            object value;
            datas.TryGetValue(key, out value);
            return value;
        }
    }
}
