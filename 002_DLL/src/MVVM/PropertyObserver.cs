/*
 * Maps property names to handlers for one source: RegisterHandler and UnregisterHandler turn a
 * lambda such as s => s.Name into the string "Name", and each PropertyChanged from the source
 * looks that string up and calls the handler with the source. The chained return lets several
 * registrations follow one another.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Elsalix.VelveTia.MVVM
{
    /// <summary>
    /// Watches one INotifyPropertyChanged source and calls a handler per property name when it changes
    /// </summary>
    public class PropertyObserver<TPropertySource> where TPropertySource : INotifyPropertyChanged
    {
        #region Private Members

        private readonly TPropertySource _propertySource;
        private readonly Dictionary<string, Action<TPropertySource>> _handlers;

        #endregion

        #region Constructor

        public PropertyObserver(TPropertySource propertySource)
        {
            if (propertySource == null)
                throw new ArgumentNullException("propertySource");
            _propertySource = propertySource;
            _handlers = new Dictionary<string, Action<TPropertySource>>();
            // Subscribed for the observer's whole life: nothing here unsubscribes, so the source
            // keeps this observer reachable while it lives.
            _propertySource.PropertyChanged += OnSourcePropertyChanged;
        }

        #endregion

        #region Public Methods

        public PropertyObserver<TPropertySource> RegisterHandler(Expression<Func<TPropertySource, object>> expression, Action<TPropertySource> handler)
        {
            if (handler == null)
                throw new ArgumentNullException("handler");
            string propertyName = GetPropertyName(expression);
            // One handler per name: registering the same property again replaces the earlier
            // handler.
            _handlers[propertyName] = handler;
            return this;
        }

        public PropertyObserver<TPropertySource> UnregisterHandler(Expression<Func<TPropertySource, object>> expression)
        {
            string propertyName = GetPropertyName(expression);
            // Removing a name that was never registered does nothing.
            _handlers.Remove(propertyName);
            return this;
        }

        #endregion

        #region Private Methods

        private void OnSourcePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            string propertyName = e == null ? null : e.PropertyName;
            if (string.IsNullOrEmpty(propertyName))
            {
                // A null or empty name means every property changed
                foreach (Action<TPropertySource> handler in new List<Action<TPropertySource>>(_handlers.Values))
                    handler(_propertySource);
                return;
            }

            Action<TPropertySource> found;
            if (_handlers.TryGetValue(propertyName, out found))
                found(_propertySource);
        }

        private static string GetPropertyName(Expression<Func<TPropertySource, object>> expression)
        {
            if (expression == null)
                throw new ArgumentNullException("expression");

            Expression body = expression.Body;
            // Value type properties arrive boxed, wrapped in a Convert
            UnaryExpression unary = body as UnaryExpression;
            // For s => s.Count on an int, the body is Convert(s.Count); unwrapping it gives the
            // member access.
            if (unary != null)
                body = unary.Operand;

            MemberExpression member = body as MemberExpression;
            if (member == null)
                throw new ArgumentException("The expression must select a property of the source", "expression");
            // Only the last member counts: s => s.Owner.Name yields "Name", the same key as the
            // source's own Name.
            return member.Member.Name;
        }

        #endregion
    }
}
