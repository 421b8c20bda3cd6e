// Stand-in for PureMVC's Proxy: a named holder of model data.
namespace PureMVC.Patterns
{
    public class Proxy : Notifier
    {
        public const string NAME = "Proxy";

        public Proxy(string proxyName)
        {
            ProxyName = proxyName;
        }

        public string ProxyName { get; }
    }
}
