using System;
using System.ComponentModel;

namespace Nokia.ApplicationService.OmsiAdapter
{
    /// <summary>
    /// Event arguments for PhoneConnected
    /// </summary>
    public class ConnectionEventArgs : EventArgs
    {
        private IDeviceConnectionPublic connection;

        public ConnectionEventArgs(IDeviceConnectionPublic connection)
        {
            this.connection = connection;
        }

        public IDeviceConnectionPublic Connection
        {
            get
            {
                return this.connection;
            }
        }
    }

    /// <summary>
    /// Listens to OmsiConnectionAlert events.
    /// </summary>
    public class OmsiConnectionAlertListener
    {
        /// <summary>
        /// The key belongs to the instance, like the list it indexes.
        /// </summary>
        private object connectionEventKey;
        private EventHandlerList listEventDelegates;

        /// <summary>
        /// We are using an object called connectionEventKey to
        /// define our events.
        /// </summary>
        public event EventHandler<ConnectionEventArgs> PhoneConnected
        {
            add
            {
                if (listEventDelegates == null)
                {
                    // Key and list are created together only on the first add for this instance.
                    listEventDelegates = new EventHandlerList();
                    connectionEventKey = new object();
                }

                listEventDelegates.AddHandler(connectionEventKey, value);
            }
            remove
            {
                if (listEventDelegates != null)
                {
                    // Removing before any add does nothing.
                    listEventDelegates.RemoveHandler(connectionEventKey, value);
                }
            }
        }
        
        private void RaisePhoneConnected(object sender, ConnectionEventArgs e)
        {
            EventHandler<ConnectionEventArgs> handler = null;
            if (listEventDelegates != null)
            {
                // Looking up the delegate once makes raising with no subscribers a no-op.
                handler = (EventHandler<ConnectionEventArgs>)listEventDelegates[connectionEventKey];
                if (handler != null)
                {
                    handler(sender, e);
                }
            }
        }

        /// <summary>
        /// Called from native code.
        /// </summary>
        /// <param name="connectionId"></param>
        /// <param name="isPhoneConnected"></param>
        /// <param name="description"></param>
        internal void CallOnPhoneConnected(
            string connectionId,
            bool isPhoneConnected,
            string description)
        {
            // The sender is always null; handlers must take the connection from the event
            // arguments.
            RaisePhoneConnected(null,
                new ConnectionEventArgs(new DeviceConnectionPublic(connectionId,
                    isPhoneConnected,
                    description)));
        }
    }
}
