// Stand-in for Ninject's resolution extension methods (the package is not served here).
using System;
using System.Collections.Generic;
using Ninject.Syntax;

namespace Ninject
{
    public static class ResolutionExtensions
    {
        /// <exception cref="ActivationException">No binding matches and the type is not self-bindable, or several match.</exception>
        public static object Get(this IResolutionRoot root, Type service) => root.Resolve(service, null, false);

        /// <summary>Resolves the binding carrying that name; bindings made by the callers carry none, so this fails for them.</summary>
        public static object Get(this IResolutionRoot root, Type service, string name) => root.Resolve(service, name, false);

        /// <summary>Like Get, but null when nothing (or more than one binding) matches.</summary>
        public static object TryGet(this IResolutionRoot root, Type service) => root.Resolve(service, null, true);

        public static object TryGet(this IResolutionRoot root, Type service, string name) => root.Resolve(service, name, true);

        /// <summary>One instance for each binding of the service, in binding order; empty when none.</summary>
        public static IEnumerable<object> GetAll(this IResolutionRoot root, Type service) => root.ResolveAll(service, null);
    }
}
