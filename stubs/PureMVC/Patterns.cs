// Stand-in for PureMVC's Notifier, Notification, Proxy, Mediator and SimpleCommand (PureMVC.Patterns; the library is not available here).
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class Notification : INotification
    {
        public Notification(string name, object body = null, string type = null)
        {
            Name = name;
            Body = body;
            Type = type;
        }

        public string Name { get; private set; }
        public object Body { get; set; }
        public string Type { get; set; }

        public override string ToString()
        {
            return "Notification " + Name;
        }
    }

    public class Notifier : INotifier
    {
        protected IFacade Facade
        {
            get { return PureMVC.Patterns.Facade.Instance; }
        }

        public virtual void SendNotification(string notificationName, object body = null, string type = null)
        {
            Facade.SendNotification(notificationName, body, type);
        }
    }

    public class Proxy : Notifier, IProxy
    {
        /// <summary>
        /// A null name stays null here. PureMVC's Proxy and Mediator fall back to their NAME
        /// constant instead.
        /// </summary>
        public Proxy(string proxyName)
        {
            ProxyName = proxyName;
        }

        public string ProxyName { get; protected set; }

        public virtual void OnRegister() { }
    }

    public class Mediator : Notifier, IMediator
    {
        public Mediator(string mediatorName, object viewComponent = null)
        {
            MediatorName = mediatorName;
            ViewComponent = viewComponent;
        }

        public string MediatorName { get; protected set; }
        public object ViewComponent { get; set; }

        public virtual IList<string> ListNotificationInterests()
        {
            return new List<string>();
        }

        public virtual void HandleNotification(INotification notification) { }

        public virtual void OnRegister() { }

        public virtual void OnRemove() { }
    }

    public class SimpleCommand : Notifier, ICommand
    {
        public virtual void Execute(INotification notification) { }
    }
}
