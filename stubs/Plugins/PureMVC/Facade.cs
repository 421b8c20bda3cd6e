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

        readonly Dictionary<string, Proxy> proxies = new Dictionary<string, Proxy>();
        readonly Dictionary<string, IMediator> mediators = new Dictionary<string, IMediator>();
        readonly Dictionary<string, List<IMediator>> observers = new Dictionary<string, List<IMediator>>();
        readonly Dictionary<string, Type> commands = new Dictionary<string, Type>();

        protected Facade()
        {
            m_instance = this;
            InitializeController();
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

        protected virtual void InitializeController() { }

        public void RegisterProxy(Proxy proxy)
        {
            // No OnRegister call here, unlike PureMVC, whose RegisterProxy calls the proxy's
            // OnRegister.
            proxies[proxy.ProxyName] = proxy;
        }

        public Proxy RetrieveProxy(string proxyName)
        {
            Proxy proxy;
            return proxies.TryGetValue(proxyName, out proxy) ? proxy : null;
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

        public void RemoveMediator(string mediatorName)
        {
            IMediator mediator = RetrieveMediator(mediatorName);
            if (mediator == null) return;
            mediators.Remove(mediatorName);
            foreach (List<IMediator> list in observers.Values) list.Remove(mediator);
            // Returns nothing here; PureMVC's RemoveMediator returns the removed mediator.
            mediator.OnRemove();
        }

        public void RegisterCommand(string notificationName, Type commandType)
        {
            commands[notificationName] = commandType;
        }

        public void SendNotification(string notificationName, object body = null)
        {
            INotification note = new Notification(notificationName, body);
            Type commandType;
            if (commands.TryGetValue(notificationName, out commandType))
                ((SimpleCommand)Activator.CreateInstance(commandType)).Execute(note);
            List<IMediator> list;
            if (observers.TryGetValue(notificationName, out list))
                foreach (IMediator mediator in list.ToArray()) mediator.HandleNotification(note);
        }
    }
}
