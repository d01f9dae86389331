using System.Collections.Generic;
using System.Windows.Input;

namespace This.Regions
{
    /// <summary>
    /// A view model whose command bindings are added to its views.
    /// </summary>
    public interface ICommandBindingSource
    {
        List<CommandBinding> CommandBindings { get; }
    }

    /// <summary>
    /// Gives every command binding of a view model, including the ones it adds to the public
    /// list.
    /// </summary>
    internal interface ICommandBindingSourceInternal
    {
        List<CommandBinding> GetAllCommandBindings();
    }
}
