// Stand-in for PureMVC's Facade: the one registry of proxies, mediators and commands, and the notification hub.
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class Facade : IFacade
    {
        // The first constructed facade (e.g. a subclass's) becomes the instance every Notifier reaches.
        protected static volatile IFacade m_instance;
        protected static readonly object m_staticSyncRoot = new object();

        readonly Dictionary<string, IProxy> proxies = new Dictionary<string, IProxy>();
        readonly Dictionary<string, IMediator> mediators = new Dictionary<string, IMediator>();
        readonly Dictionary<string, List<IMediator>> observers = new Dictionary<string, List<IMediator>>();
        readonly Dictionary<string, Type> commands = new Dictionary<string, Type>();

        protected Facade()
        {
            m_instance = this;
            InitializeModel();
            InitializeController();
            InitializeView();
        }

        public static IFacade Instance
        {
            get
            {
                if (m_instance == null)
                    lock (m_staticSyncRoot)
                        if (m_instance == null) new Facade();
                return m_instance;
            }
        }

        protected virtual void InitializeModel() { }
        protected virtual void InitializeController() { }
        protected virtual void InitializeView() { }

        public void RegisterProxy(IProxy proxy)
        {
            proxies[proxy.ProxyName] = proxy;
            proxy.OnRegister();
        }

        public IProxy RetrieveProxy(string proxyName)
        {
            IProxy proxy;
            return proxies.TryGetValue(proxyName, out proxy) ? proxy : null;
        }

        public IProxy RemoveProxy(string proxyName)
        {
            IProxy proxy = RetrieveProxy(proxyName);
            if (proxy != null)
            {
                proxies.Remove(proxyName);
                proxy.OnRemove();
            }
            return proxy;
        }

        public bool HasProxy(string proxyName)
        {
            return proxies.ContainsKey(proxyName);
        }

        public void RegisterMediator(IMediator mediator)
        {
            if (mediators.ContainsKey(mediator.MediatorName)) return;
            mediators[mediator.MediatorName] = mediator;
            foreach (string name in mediator.ListNotificationInterests)
            {
                List<IMediator> list;
                if (!observers.TryGetValue(name, out list)) observers[name] = list = new List<IMediator>();
                list.Add(mediator);
            }
            mediator.OnRegister();
        }

        public IMediator RetrieveMediator(string mediatorName)
        {
            IMediator mediator;
            return mediators.TryGetValue(mediatorName, out mediator) ? mediator : null;
        }

        public IMediator RemoveMediator(string mediatorName)
        {
            IMediator mediator = RetrieveMediator(mediatorName);
            if (mediator == null) return null;
            mediators.Remove(mediatorName);
            foreach (List<IMediator> list in observers.Values) list.Remove(mediator);
            mediator.OnRemove();
            return mediator;
        }

        public bool HasMediator(string mediatorName)
        {
            return mediators.ContainsKey(mediatorName);
        }

        public void RegisterCommand(string notificationName, Type commandType)
        {
            commands[notificationName] = commandType;
        }

        public void RemoveCommand(string notificationName)
        {
            commands.Remove(notificationName);
        }

        public void SendNotification(string notificationName, object body = null, string type = null)
        {
            INotification note = new Notification(notificationName, body, type);
            Type commandType;
            if (commands.TryGetValue(notificationName, out commandType))
                ((ICommand)Activator.CreateInstance(commandType)).Execute(note);
            List<IMediator> list;
            if (observers.TryGetValue(notificationName, out list))
                foreach (IMediator mediator in list.ToArray()) mediator.HandleNotification(note);
        }
    }
}
