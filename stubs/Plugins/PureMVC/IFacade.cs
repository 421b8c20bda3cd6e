// Stand-in for PureMVC's IFacade: the registries of proxies, mediators and commands.
using System;

namespace PureMVC.Interfaces
{
    public interface IFacade : INotifier
    {
        void RegisterProxy(IProxy proxy);
        IProxy RetrieveProxy(string proxyName);
        IProxy RemoveProxy(string proxyName);
        bool HasProxy(string proxyName);
        void RegisterMediator(IMediator mediator);
        IMediator RetrieveMediator(string mediatorName);
        IMediator RemoveMediator(string mediatorName);
        bool HasMediator(string mediatorName);
        void RegisterCommand(string notificationName, Type commandType);
        void RemoveCommand(string notificationName);
    }
}
