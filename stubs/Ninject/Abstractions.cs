// Stand-in for Ninject's public surface that the project calls (the package is not served here):
// the resolution and syntax interfaces, the activation context, settings, [Inject] and the exception.
using System;
using System.Reflection;
using Ninject.Activation;
using Ninject.Planning.Targets;
using Ninject.Syntax;

namespace Ninject
{
    /// <summary>Settings of a kernel; the callers set none.</summary>
    public class NinjectSettings
    {
    }

    /// <summary>
    /// Marks the constructor the kernel must use, or a public settable property the kernel fills
    /// after construction.
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class InjectAttribute : Attribute
    {
    }

    /// <summary>Thrown when a request cannot be resolved.</summary>
    public class ActivationException : Exception
    {
        public ActivationException(string message) : base(message)
        {
        }
    }
}

namespace Ninject.Syntax
{
    public interface IResolutionRoot
    {
        /// <summary>Resolves the single binding of the service; null if <paramref name="optional"/> and none (or more than one) matches.</summary>
        object Resolve(Type service, string name, bool optional);

        /// <summary>Resolves every binding of the service, in the order they were added.</summary>
        System.Collections.Generic.IEnumerable<object> ResolveAll(Type service, string name);
    }

    public interface IBindingToSyntax<T>
    {
        /// <summary>The service type itself is constructed (closed over the request's arguments for an open generic).</summary>
        IBindingWhenInNamedWithOrOnSyntax<T> ToSelf();

        IBindingWhenInNamedWithOrOnSyntax<T> To<TImplementation>() where TImplementation : T;

        /// <summary>The given type is constructed; an open generic implementation is closed over the request's arguments.</summary>
        IBindingWhenInNamedWithOrOnSyntax<T> To(Type implementation);

        IBindingWhenInNamedWithOrOnSyntax<T> ToConstant(T value);

        /// <summary>The method is called with the activation context on each activation.</summary>
        IBindingWhenInNamedWithOrOnSyntax<T> ToMethod(Func<IContext, T> method);
    }

    public interface IBindingWhenInNamedWithOrOnSyntax<T>
    {
        /// <summary>One instance per binding (per closed type for an open generic binding), disposed with the kernel.</summary>
        IBindingWhenInNamedWithOrOnSyntax<T> InSingletonScope();
    }
}

namespace Ninject.Activation
{
    /// <summary>The context handed to a <c>ToMethod</c> binding.</summary>
    public interface IContext
    {
        IRequest Request { get; }

        /// <summary>For a binding of an open generic service: the type arguments of the requested closed type; else null.</summary>
        Type[] GenericArguments { get; }
    }

    public interface IRequest
    {
        /// <summary>The constructor parameter or property being injected; null for a request made directly to the kernel.</summary>
        ITarget Target { get; }
    }
}

namespace Ninject.Activation.Blocks
{
    /// <summary>Declared so that callers' <c>using Ninject.Activation.Blocks;</c> resolves; nothing calls it.</summary>
    public interface IActivationBlock : IResolutionRoot, IDisposable
    {
    }
}

namespace Ninject.Parameters
{
    /// <summary>Declared so that callers' <c>using Ninject.Parameters;</c> resolves; nothing calls it.</summary>
    public interface IParameter
    {
    }
}

namespace Ninject.Planning.Targets
{
    /// <summary>An injection point: a constructor parameter (Member is the constructor) or a property.</summary>
    public interface ITarget
    {
        MemberInfo Member { get; }

        string Name { get; }
    }
}
