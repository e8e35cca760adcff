/*
 * Creates eight DiscoServerInstance objects on the same pipe name and relays their four
 * notifications (remove host, manual add, display name change, locate) through its own internal
 * events. The constructor builds the instances and subscribes to them. Start must then be called
 * to start each one. Each notification is logged and passed on unchanged to whoever subscribed
 * here. The event accessors update their backing delegates with a compare-and-swap loop, so
 * handlers can be added or removed from several threads without a lock.
 */
namespace Elsalix.NorteVik
{
    using DiscoClientMessages;
    using System;

    public class DiscoServer
    {
        /// <summary>
        /// These are the backing delegates for the four events. Each is null while it has no
        /// subscribers, which the relay methods check before invoking.
        /// </summary>
        private DiscoClientRemoveHostHandler OnDiscoClientRemoveHostEvent;
        private DiscoClientManualAddHandler OnDiscoClientManualAddEvent;
        private DiscoClientChangeDisplayNameHandler OnDiscoClientChangeDisplayNameEvent;
        private DiscoClientLocateHandler OnDiscoClientLocateEvent;

        /// <summary>
        /// The add accessor takes a snapshot, combines the new handler into it, and stores the
        /// result only if the field still equals the snapshot. If another thread changed it in
        /// between, CompareExchange returns the newer value and the loop combines again. This way
        /// neither handler is lost when two are added at once.
        /// </summary>
        internal event DiscoClientChangeDisplayNameHandler OnDiscoClientChangeDisplayName
        {
            add
            {
                DiscoClientChangeDisplayNameHandler handler2;
                DiscoClientChangeDisplayNameHandler onDiscoClientChangeDisplayNameEvent = this.OnDiscoClientChangeDisplayNameEvent;
                do
                {
                    handler2 = onDiscoClientChangeDisplayNameEvent;
                    DiscoClientChangeDisplayNameHandler handler3 = (DiscoClientChangeDisplayNameHandler) Delegate.Combine(handler2, value);
                    onDiscoClientChangeDisplayNameEvent = System.Threading.Interlocked.CompareExchange<DiscoClientChangeDisplayNameHandler>(ref this.OnDiscoClientChangeDisplayNameEvent, handler3, handler2);
                }
                while (onDiscoClientChangeDisplayNameEvent != handler2);
            }
            // Remove uses the same retry loop with Delegate.Remove. Removing a handler that is not
            // subscribed leaves the list unchanged, and the loop ends after one pass.
            remove
            {
                DiscoClientChangeDisplayNameHandler handler2;
                DiscoClientChangeDisplayNameHandler onDiscoClientChangeDisplayNameEvent = this.OnDiscoClientChangeDisplayNameEvent;
                do
                {
                    handler2 = onDiscoClientChangeDisplayNameEvent;
                    DiscoClientChangeDisplayNameHandler handler3 = (DiscoClientChangeDisplayNameHandler) Delegate.Remove(handler2, value);
                    onDiscoClientChangeDisplayNameEvent = System.Threading.Interlocked.CompareExchange<DiscoClientChangeDisplayNameHandler>(ref this.OnDiscoClientChangeDisplayNameEvent, handler3, handler2);
                }
                while (onDiscoClientChangeDisplayNameEvent != handler2);
            }
        }

        internal event DiscoClientLocateHandler OnDiscoClientLocate
        {
            add
            {
                DiscoClientLocateHandler handler2;
                DiscoClientLocateHandler onDiscoClientLocateEvent = this.OnDiscoClientLocateEvent;
                do
                {
                    handler2 = onDiscoClientLocateEvent;
                    DiscoClientLocateHandler handler3 = (DiscoClientLocateHandler) Delegate.Combine(handler2, value);
                    onDiscoClientLocateEvent = System.Threading.Interlocked.CompareExchange<DiscoClientLocateHandler>(ref this.OnDiscoClientLocateEvent, handler3, handler2);
                }
                while (onDiscoClientLocateEvent != handler2);
            }
            remove
            {
                DiscoClientLocateHandler handler2;
                DiscoClientLocateHandler onDiscoClientLocateEvent = this.OnDiscoClientLocateEvent;
                do
                {
                    handler2 = onDiscoClientLocateEvent;
                    DiscoClientLocateHandler handler3 = (DiscoClientLocateHandler) Delegate.Remove(handler2, value);
                    onDiscoClientLocateEvent = System.Threading.Interlocked.CompareExchange<DiscoClientLocateHandler>(ref this.OnDiscoClientLocateEvent, handler3, handler2);
                }
                while (onDiscoClientLocateEvent != handler2);
            }
        }

        internal event DiscoClientManualAddHandler OnDiscoClientManualAdd
        {
            add
            {
                DiscoClientManualAddHandler handler2;
                DiscoClientManualAddHandler onDiscoClientManualAddEvent = this.OnDiscoClientManualAddEvent;
                do
                {
                    handler2 = onDiscoClientManualAddEvent;
                    DiscoClientManualAddHandler handler3 = (DiscoClientManualAddHandler) Delegate.Combine(handler2, value);
                    onDiscoClientManualAddEvent = System.Threading.Interlocked.CompareExchange<DiscoClientManualAddHandler>(ref this.OnDiscoClientManualAddEvent, handler3, handler2);
                }
                while (onDiscoClientManualAddEvent != handler2);
            }
            remove
            {
                DiscoClientManualAddHandler handler2;
                DiscoClientManualAddHandler onDiscoClientManualAddEvent = this.OnDiscoClientManualAddEvent;
                do
                {
                    handler2 = onDiscoClientManualAddEvent;
                    DiscoClientManualAddHandler handler3 = (DiscoClientManualAddHandler) Delegate.Remove(handler2, value);
                    onDiscoClientManualAddEvent = System.Threading.Interlocked.CompareExchange<DiscoClientManualAddHandler>(ref this.OnDiscoClientManualAddEvent, handler3, handler2);
                }
                while (onDiscoClientManualAddEvent != handler2);
            }
        }

        internal event DiscoClientRemoveHostHandler OnDiscoClientRemoveHost
        {
            add
            {
                DiscoClientRemoveHostHandler handler2;
                DiscoClientRemoveHostHandler onDiscoClientRemoveHostEvent = this.OnDiscoClientRemoveHostEvent;
                do
                {
                    handler2 = onDiscoClientRemoveHostEvent;
                    DiscoClientRemoveHostHandler handler3 = (DiscoClientRemoveHostHandler) Delegate.Combine(handler2, value);
                    onDiscoClientRemoveHostEvent = System.Threading.Interlocked.CompareExchange<DiscoClientRemoveHostHandler>(ref this.OnDiscoClientRemoveHostEvent, handler3, handler2);
                }
                while (onDiscoClientRemoveHostEvent != handler2);
            }
            remove
            {
                DiscoClientRemoveHostHandler handler2;
                DiscoClientRemoveHostHandler onDiscoClientRemoveHostEvent = this.OnDiscoClientRemoveHostEvent;
                do
                {
                    handler2 = onDiscoClientRemoveHostEvent;
                    DiscoClientRemoveHostHandler handler3 = (DiscoClientRemoveHostHandler) Delegate.Remove(handler2, value);
                    onDiscoClientRemoveHostEvent = System.Threading.Interlocked.CompareExchange<DiscoClientRemoveHostHandler>(ref this.OnDiscoClientRemoveHostEvent, handler3, handler2);
                }
                while (onDiscoClientRemoveHostEvent != handler2);
            }
        }

        /// <summary>
        /// The array size, the constructor loop and the Start loop each hard-code 8. Changing the
        /// instance count means changing all three together.
        /// </summary>
        private DiscoServerInstance[] _servers = new DiscoServerInstance[8];

        internal DiscoServer()
        {
            NorteVikrary.log(false, "DiscoServer constructor");

            for (int i = 0; i < 8; i++)
            {
                NorteVikrary.log(false, "DiscoServer creating instance {0}", i.ToString());
                // All eight instances get the same pipe name and the same second argument.
                _servers[i] = new DiscoServerInstance("ElsalixPipe", 8);

                // Subscribing in the constructor means every relay handler is attached before
                // Start is called on any instance.
                _servers[i].OnDiscoRemoveHost += DiscoServer_OnDiscoRemoveHost;
                _servers[i].OnDiscoManualAdd += DiscoServer_OnDiscoManualAdd;
                _servers[i].OnDiscoChangeDisplayName += DiscoServer_OnDiscoChangeDisplayName;
                _servers[i].OnDiscoLocate += DiscoServer_OnDiscoLocate;
            }
        }

        /// <summary>
        /// An exception from one instance's Start leaves the loop, so the instances after it are
        /// not started.
        /// </summary>
        internal void Start()
        {
            NorteVikrary.log(false, "DiscoServer.Start");
            // start up each instance
            for (int i = 0; i < 8; i++)
            {
                _servers[i].Start();
            }
        }

        /// <summary>
        /// This returns the live array, not a copy. A caller that replaces an entry changes which
        /// instance this class holds and later starts.
        /// </summary>
        internal DiscoServerInstance[] Instances
        {
            get { return _servers; }
        }

        private void DiscoServer_OnDiscoRemoveHost(string mac)
        {
            NorteVikrary.log(false, "DiscoServer_OnDiscoRemoveHost: mac={0}", mac);
            // The notification is forwarded only when an outside subscriber exists. Otherwise it
            // is logged and dropped.
            if (OnDiscoClientRemoveHostEvent != null)
                OnDiscoClientRemoveHostEvent(mac);
        }

        private void DiscoServer_OnDiscoLocate(string mac, bool locateOn)
        {
            NorteVikrary.log(false, "DiscoServer_OnDiscoLocate: mac={0}, locateOn={1}", mac, locateOn.ToString());
            if (OnDiscoClientLocateEvent != null)
                OnDiscoClientLocateEvent(mac, locateOn);
        }

        private void DiscoServer_OnDiscoChangeDisplayName(string mac, string name)
        {
            NorteVikrary.log(false, "DiscoServer_OnDiscoChangeDisplayName: mac={0}, name={1}", mac, name);
            if (OnDiscoClientChangeDisplayNameEvent != null)
                OnDiscoClientChangeDisplayNameEvent(mac, name);
        }

        /// <summary>
        /// mar is passed on untouched, so the subscriber receives the same ManualAddReturn object
        /// the instance supplied.
        /// </summary>
        private void DiscoServer_OnDiscoManualAdd(String address, DiscoServerInstance.ManualAddReturn mar)
        {
            NorteVikrary.log(false, "DiscoServer_OnDiscoManualAdd: address={0}", address);
            if (OnDiscoClientManualAddEvent != null)
                OnDiscoClientManualAddEvent(address, mar);
        }

        /// <summary>
        /// These signatures match the private relay methods' parameters, so each relay passes its
        /// arguments straight through.
        /// </summary>
        internal delegate void DiscoClientChangeDisplayNameHandler(String mac, String name);
        internal delegate void DiscoClientLocateHandler(String mac, bool locateOn);
        internal delegate void DiscoClientManualAddHandler(String address, DiscoServerInstance.ManualAddReturn mar);
        internal delegate void DiscoClientRemoveHostHandler(String mac);
    }
}
