using System;
using System.Linq.Expressions;

namespace This.Data
{
    /// <summary>
    /// Fluent definition of a property added to T.
    /// </summary>
    public interface IDefineExtensionProperty<T, P>
    {
        IDefineExtensionProperty<T, P> DependsOn<V>(Expression<Func<T, V>> propertyExpression);

        IExtensionPropertyEditor<T, P> Editor();
    }

    /// <summary>
    /// Fluent definition of a property added to T whose value is the collection of its children.
    /// </summary>
    public interface IDefineCollectionExtensionProperty<T>
    {
    }

    /// <summary>
    /// Marks the definition of an existing property; kept per property name by the descriptor.
    /// </summary>
    internal interface IDefineOriginProperty
    {
    }

    /// <summary>
    /// Fluent definition of an existing property P of T.
    /// </summary>
    public interface IDefineOriginProperty<T, P>
    {
        IDefineOriginProperty<T, P> WithNotifyPropertyChanged(Action<T, P, P> notify);

        IDefineOriginProperty<T, P> WithValidation(PropertyValidator<T, P> validator);

        IDefineOriginProperty<T, P> WithValidationAndReject(PropertyValidator<T, P> validator);

        IDefineOriginProperty<T, P> WithConverter<TPropertyNew>(Func<P, TPropertyNew> convertAction, Func<TPropertyNew, P> convertBackAction);

        IDefineOriginProperty<T, P> WithConverter<TPropertyNew>(IValueConverter<P, TPropertyNew> converter);

        IDefineExtensionProperty<T, TPropertyNew> OverrideWith<TPropertyNew>(TPropertyNew defaultValue);

        IDefineExtensionProperty<T, TPropertyNew> OverrideWith<TPropertyNew>(Func<T, TPropertyNew> getAction, Action<TPropertyNew> setAction);

        IDefineExtensionProperty<T, TPropertyNew> OverrideWith<TPropertyNew>(Func<T, TPropertyNew> getAction);
    }

    /// <summary>
    /// Fluent definition of the selection handling of a collection.
    /// </summary>
    public interface IDefineNotifySelectionChanged<T>
    {
        IDefineNotifySelectionChanged<T> AutoSelectFirst();

        IDefineNotifySelectionChanged<T> AutoSelectFirst(Func<T, bool> predicate);

        IDefineNotifySelectionChanged<T> AutoSelectFirst<ItemType>();

        IDefineNotifySelectionChanged<T> AutoSelect(Func<T, bool> predicate);

        ISelectEditor<T> Editor();
    }

    /// <summary>
    /// Fluent definition of the expansion handling of a collection.
    /// </summary>
    public interface IDefineNotifyExpandedChanged<T>
    {
        IDefineNotifyExpandedChanged<T> AutoExpandFirst();

        IDefineNotifyExpandedChanged<T> AutoExpand(Func<T, bool> predicate);

        IDefineNotifyExpandedChanged<T> WithTree();

        IExpandEditor<T> Editor();
    }
}
