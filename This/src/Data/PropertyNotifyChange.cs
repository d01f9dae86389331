/*
 * Change notifier that forwards an item, its new and old values, and optionally the property name,
 * to whichever callback the constructor set.
 */
using System;

namespace This.Data
{
    public class PropertyNotifyChange<T, P> : IPropertyNotifyChange
    {
        private Action<T, P, P> callback;
        private Action<T, string, P, P> callbackWithName;

        public PropertyNotifyChange(Action<T, P, P> callback)
        {
            this.callback = callback;
        }

        public PropertyNotifyChange(Action<T, string, P, P> callback)
        {
            this.callbackWithName = callback;
        }

        /// <summary>
        /// Only one callback is ever set, so only one fires; the casts to T and P fail when the
        /// values are of other types.
        /// </summary>
        public void Notify(object item, string propertyName, object valueNew, object valueOld)
        {
            callback?.Invoke((T)item, (P)valueNew, (P)valueOld);
            callbackWithName?.Invoke((T)item, propertyName, (P)valueNew, (P)valueOld);
        }
    }
}
