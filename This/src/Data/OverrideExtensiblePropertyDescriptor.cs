using System;

namespace This.Data
{
    /// <summary>
    /// Representa un descriptor de propiedad para extensión que sobreescribe
    /// una propiedad existente en un tipo.
    /// </summary>
    /// <typeparam name="TComponent">Tipo de componente extendido.</typeparam>
    /// <typeparam name="TPropertyOrigin">Tipo de la propiedad en el tipo original.</typeparam>
    /// <typeparam name="TPropertyNew">Tipo de la propiedad en este tipo.</typeparam>
    internal class OverrideExtensiblePropertyDescriptor<TComponent, TPropertyOrigin, TPropertyNew> : GetSetExtensiblePropertyDescriptor<TComponent, TPropertyNew>, IOverrideExtensiblePropertyDescriptor
    {
        private Func<TComponent, TPropertyNew> getAction;
        private Action<TPropertyNew> setAction;

        public OverrideExtensiblePropertyDescriptor(string name, TPropertyNew defaultValue) : base(name, defaultValue) { }

        public OverrideExtensiblePropertyDescriptor(string name, Func<TComponent, TPropertyNew> getAction, Action<TPropertyNew> setAction) : base(name, default(TPropertyNew))
        {
            this.getAction = getAction;
            this.setAction = setAction;
        }

        public override bool IsReadOnly
        {
            get
            {
                // Explicit actions take precedence over the base rule: the property is writable
                // exactly when a setter action exists.
                if (getAction != null || setAction != null)
                {
                    return setAction == null;
                }
                return base.IsReadOnly;
            }
        }

        /// <summary>
        /// Without a get action, the value stored on the extension by the base class is read.
        /// </summary>
        protected override TPropertyNew GetValue(ObjectExtension<TComponent> extension, TComponent origin)
        {
            if(getAction!=null)
            {
                return getAction(origin);
            }
            return base.GetValue(extension, origin);
        }

        protected override void SetValue(ObjectExtension<TComponent> extension, TPropertyNew value)
        {
            if (setAction != null)
            {
                // The setter action does not receive the component; PropertyChanged is raised here
                // and the value is still stored on the extension below.
                setAction(value);
                extension.RaisePropertyChanged(Name);
            }
            base.SetValue(extension, value);
        }
    }
}
