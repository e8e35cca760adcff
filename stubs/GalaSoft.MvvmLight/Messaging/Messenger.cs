// Stand-in for MvvmLight's GalaSoft.MvvmLight.Messaging.Messenger (MvvmLight is served by no registry),
// written from its callers: Register/Unregister with tokens and the virtual Send overloads.
using System;
using System.Collections.Generic;

namespace GalaSoft.MvvmLight.Messaging
{
    public class Messenger
    {
        #region Private Members

        private class Registration
        {
            public Type MessageType;
            public object Recipient;
            public object Token;
            public Delegate Action;
        }

        private readonly List<Registration> _registrations = new List<Registration>();

        #endregion

        #region Register

        public void Register<TMessage>(object recipient, object token, Action<TMessage> action)
        {
            lock (_registrations)
            {
                // The recipient and action are held strongly until Unregister, whereas MvvmLight
                // holds weak references, so collected recipients drop out there.
                _registrations.Add(new Registration { MessageType = typeof(TMessage), Recipient = recipient, Token = token, Action = action });
            }
        }

        public void Unregister<TMessage>(object recipient, Action<TMessage> action)
        {
            lock (_registrations)
            {
                _registrations.RemoveAll(r => r.MessageType == typeof(TMessage) && r.Recipient == recipient && Equals(r.Action, action));
            }
        }

        #endregion

        #region Send

        public virtual void Send<TMessage>(TMessage message)
        {
            send(message, null, null);
        }

        public virtual void Send<TMessage, TTarget>(TMessage message)
        {
            send(message, typeof(TTarget), null);
        }

        public virtual void Send<TMessage>(TMessage message, object token)
        {
            send(message, null, token);
        }

        private void send<TMessage>(TMessage message, Type targetType, object token)
        {
            List<Registration> registrations;
            lock (_registrations)
            {
                registrations = _registrations.FindAll(r => r.MessageType == typeof(TMessage)
                    && Equals(r.Token, token)
                    && (targetType == null || targetType.IsInstanceOfType(r.Recipient)));
            }

            foreach (Registration registration in registrations)
            {
                ((Action<TMessage>)registration.Action)(message);
            }
        }

        #endregion
    }
}
