// Stand-in for PureMVC's IProxy: a named holder of model data.
namespace PureMVC.Interfaces
{
    public interface IProxy : INotifier
    {
        string ProxyName { get; }
        object Data { get; set; }
        void OnRegister();
        void OnRemove();
    }
}
