// Stand-in for PureMVC.Patterns.Facade (the PureMVC library is not available here): proxies, mediators and commands kept in one instance.
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class Facade : IFacade
    {
        protected static volatile IFacade m_instance;
        protected static readonly object m_staticSyncRoot = new object();

        private readonly Dictionary<string, IProxy> proxies = new Dictionary<string, IProxy>();
        private readonly Dictionary<string, IMediator> mediators = new Dictionary<string, IMediator>();
        private readonly Dictionary<string, List<IMediator>> observers = new Dictionary<string, List<IMediator>>();
        private readonly Dictionary<string, Type> commands = new Dictionary<string, Type>();

        protected Facade()
        {
            // Published before initialisation so that proxies built in InitializeModel see this facade.
            m_instance = this;
            InitializeFacade();
        }

        public static IFacade Instance
        {
            get
            {
                if (m_instance == null)
                {
                    lock (m_staticSyncRoot)
                    {
                        if (m_instance == null)
                        {
                            new Facade();
                        }
                    }
                }
                return m_instance;
            }
        }

        protected virtual void InitializeFacade()
        {
            InitializeModel();
            InitializeController();
        }

        protected virtual void InitializeModel() { }

        protected virtual void InitializeController() { }

        public void RegisterProxy(IProxy proxy)
        {
            proxies[proxy.ProxyName] = proxy;
            proxy.OnRegister();
        }

        public IProxy RetrieveProxy(string proxyName)
        {
            IProxy proxy;
            proxies.TryGetValue(proxyName, out proxy);
            return proxy;
        }

        public void RegisterMediator(IMediator mediator)
        {
            // A second mediator under a name already registered is ignored.
            if (mediators.ContainsKey(mediator.MediatorName)) return;
            mediators[mediator.MediatorName] = mediator;
            IList<string> interests = mediator.ListNotificationInterests();
            if (interests != null)
            {
                foreach (string name in interests)
                {
                    List<IMediator> list;
                    if (!observers.TryGetValue(name, out list))
                    {
                        observers[name] = list = new List<IMediator>();
                    }
                    list.Add(mediator);
                }
            }
            mediator.OnRegister();
        }

        public IMediator RetrieveMediator(string mediatorName)
        {
            IMediator mediator;
            mediators.TryGetValue(mediatorName, out mediator);
            return mediator;
        }

        public IMediator RemoveMediator(string mediatorName)
        {
            IMediator mediator;
            if (!mediators.Remove(mediatorName, out mediator))
            {
                return null;
            }
            foreach (List<IMediator> list in observers.Values)
            {
                list.Remove(mediator);
            }
            mediator.OnRemove();
            return mediator;
        }

        public void RegisterCommand(string notificationName, Type commandType)
        {
            commands[notificationName] = commandType;
        }

        public void SendNotification(string notificationName, object body = null, string type = null)
        {
            INotification notification = new Notification(notificationName, body, type);
            List<IMediator> list;
            if (observers.TryGetValue(notificationName, out list))
            {
                // A copy: mediators often remove themselves (or others) while handling.
                foreach (IMediator mediator in list.ToArray())
                {
                    mediator.HandleNotification(notification);
                }
            }
            Type commandType;
            // Here the command always runs after every mediator has handled the notification. In
            // PureMVC, the controller is one more observer of the name, added when the command is
            // first registered, so it is called in registration order among the mediators.
            if (commands.TryGetValue(notificationName, out commandType))
            {
                ((ICommand)Activator.CreateInstance(commandType)).Execute(notification);
            }
        }
    }
}
