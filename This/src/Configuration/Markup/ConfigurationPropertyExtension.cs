/*
 * A markup extension base that exposes a stored value through a Value property and binds the
 * target dependency property two-way to it. Subclasses decide where the value is read from and
 * written to, through GetValue and SetValue. Reading Value hands Default to GetValue, and writing
 * it calls SetValue and then raises PropertyChanged so the bound target refreshes.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace This.Configuration.Markup
{
    public abstract class ConfigurationPropertyExtension<T> : MarkupExtension, INotifyPropertyChanged
    {
        protected abstract T GetValue(T defaultValue);

        protected abstract void SetValue(T value);

        public T Default { get; set; }
        public string Key { get; set; }

        public ConfigurationPropertyExtension()
        {
        }

        public ConfigurationPropertyExtension(T defaultValue)
        {
        }

        public virtual T Value
        {
            get => GetValue(Default);
            set
            {
                this.SetValue(value);
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Value)));
            }
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            IProvideValueTarget provideValueTarget = null;
            if(serviceProvider != null) provideValueTarget = serviceProvider.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget;
            // Only a dependency property on a DependencyObject can be a target. A missing
            // IProvideValueTarget service, or any other kind of target, throws
            // InvalidOperationException.
            if (provideValueTarget == null) throw new InvalidOperationException();

            DependencyObject targetObject = provideValueTarget.TargetObject as DependencyObject;
            if (targetObject == null) throw new InvalidOperationException();

            DependencyProperty targetProperty = provideValueTarget.TargetProperty as DependencyProperty;
            if (targetProperty == null) throw new InvalidOperationException();

            // TwoWay mode with the PropertyChanged trigger pushes every change of the target
            // straight into the Value setter, and so into SetValue.
            Binding binding = new Binding(nameof(Value))
            {
                Source = this
                , Mode = BindingMode.TwoWay
                , UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            BindingOperations.SetBinding(targetObject, targetProperty, binding);

            // The binding is already attached to the target above, and the same binding's
            // ProvideValue result is also returned to the XAML loader as the property value.
            return binding.ProvideValue(serviceProvider);
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }

}
