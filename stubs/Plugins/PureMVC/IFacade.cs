// Stand-in for PureMVC's IFacade: the registries of proxies, mediators and commands.
namespace PureMVC.Interfaces
{
    public interface IFacade : INotifier
    {
        PureMVC.Patterns.Proxy RetrieveProxy(string proxyName);
        IMediator RetrieveMediator(string mediatorName);
    }
}
