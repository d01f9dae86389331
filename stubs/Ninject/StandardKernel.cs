// Stand-in for Ninject's StandardKernel (the package is not served here): a small container written
// from its callers. Bindings may be added at any time, also after resolving has begun; a service may
// have several bindings; unbound concrete classes bind to themselves; constructors and [Inject]
// properties are filled from the bindings, IEnumerable<T> (and T[]) with all bindings of T; a
// ToMethod binding sees the injection target, and for an open generic binding the type arguments.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Ninject.Activation;
using Ninject.Planning.Targets;
using Ninject.Syntax;

namespace Ninject
{
    public class StandardKernel : IResolutionRoot, IDisposable
    {
        private readonly object bindingsLock = new object();
        // Reentrant (Monitor), so a singleton's dependencies may be singletons too.
        private readonly object activationLock = new object();
        private readonly List<Binding> bindings = new List<Binding>();
        private readonly List<IDisposable> createdDisposables = new List<IDisposable>();
        private bool disposed;

        /// <summary>
        /// This constructor takes no modules, unlike Ninject's StandardKernel, whose constructors
        /// also accept INinjectModule instances to load.
        /// </summary>
        public StandardKernel()
        {
        }

        public StandardKernel(NinjectSettings settings)
        {
            // Apart from this null check, the settings are ignored, unlike Ninject, which applies
            // them to the kernel.
            if (settings == null)
                throw new ArgumentNullException(nameof(settings));
        }

        /// <summary>Adds a binding for the service; several bindings of one service are kept side by side.</summary>
        public IBindingToSyntax<T> Bind<T>() => new BindingBuilder<T>(AddBinding(typeof(T)));

        /// <summary>Adds a binding for the service, which may be an open generic type such as <c>typeof(ILogger&lt;&gt;)</c>.</summary>
        public IBindingToSyntax<object> Bind(Type service) => new BindingBuilder<object>(AddBinding(service ?? throw new ArgumentNullException(nameof(service))));

        public object Resolve(Type service, string name, bool optional)
        {
            if (service == null)
                throw new ArgumentNullException(nameof(service));
            return ResolveSingle(new Request(service, null, null, name), optional);
        }

        public IEnumerable<object> ResolveAll(Type service, string name)
        {
            if (service == null)
                throw new ArgumentNullException(nameof(service));
            ThrowIfDisposed();
            return FindBindings(service, name).Select(b => Activate(b, new Request(service, null, null, name))).ToList();
        }

        /// <summary>Disposes the disposable singletons the kernel created, newest first, and drops all bindings.</summary>
        public void Dispose()
        {
            List<IDisposable> toDispose;
            lock (activationLock)
            {
                if (disposed)
                    return;
                disposed = true;
                toDispose = new List<IDisposable>(createdDisposables);
                createdDisposables.Clear();
            }
            lock (bindingsLock)
            {
                bindings.Clear();
            }
            for (var i = toDispose.Count - 1; i >= 0; i--)
                toDispose[i].Dispose();
        }

        private Binding AddBinding(Type service)
        {
            ThrowIfDisposed();
            var binding = new Binding(service);
            lock (bindingsLock)
            {
                bindings.Add(binding);
            }
            return binding;
        }

        private void ThrowIfDisposed()
        {
            if (disposed)
                throw new ObjectDisposedException(nameof(StandardKernel));
        }

        /// <summary>
        /// The bindings of exactly this service, else, for a closed generic service, those of its
        /// open generic definition. No binding carries a name, so a named request matches none.
        /// </summary>
        private List<Binding> FindBindings(Type service, string name)
        {
            // A name matches no binding here because bindings here carry no name, unlike Ninject,
            // which matches the bindings given that name through Named.
            if (name != null)
                return new List<Binding>();
            lock (bindingsLock)
            {
                var found = bindings.Where(b => b.Service == service).ToList();
                if (found.Count == 0 && service.IsGenericType && !service.IsGenericTypeDefinition)
                {
                    var definition = service.GetGenericTypeDefinition();
                    found = bindings.Where(b => b.Service == definition).ToList();
                }
                return found;
            }
        }

        private object ResolveSingle(Request request, bool optional)
        {
            ThrowIfDisposed();
            var matches = FindBindings(request.Service, request.Name);
            if (matches.Count == 0)
            {
                var elementType = GetMultiInjectionElementType(request.Service);
                if (elementType != null)
                    return ResolveMany(elementType, request);
                if (request.Name == null && IsSelfBindable(request.Service))
                    return Activate(new Binding(request.Service) { IsImplicit = true }, request);
                if (optional)
                    return null;
                throw new ActivationException(Describe($"No binding matches {request.Service}, and it is not a concrete class to bind to itself.", request));
            }
            if (matches.Count > 1)
            {
                if (optional)
                    return null;
                throw new ActivationException(Describe($"{matches.Count} bindings match {request.Service}; only one was asked for.", request));
            }
            return Activate(matches[0], request);
        }

        /// <summary>An array of one instance per binding of the element type (empty when none), for IEnumerable&lt;T&gt;, T[] and the like.</summary>
        private Array ResolveMany(Type elementType, Request request)
        {
            var matches = FindBindings(elementType, request.Name);
            var result = Array.CreateInstance(elementType, matches.Count);
            for (var i = 0; i < matches.Count; i++)
                result.SetValue(Activate(matches[i], new Request(elementType, request.Target, request.ParentRequest, request.Name)), i);
            return result;
        }

        private object Activate(Binding binding, Request request)
        {
            for (var ancestor = request.ParentRequest; ancestor != null; ancestor = ancestor.ParentRequest)
            {
                if (ancestor.Service == request.Service && (ancestor.Binding == binding || (binding.IsImplicit && ancestor.Binding.IsImplicit)))
                    throw new ActivationException(Describe($"Cyclic dependency: {request.Service} needs itself.", request));
            }
            request.Binding = binding;

            if (!binding.IsSingleton)
                return Create(binding, request);

            lock (activationLock)
            {
                ThrowIfDisposed();
                // An open generic binding keeps one instance per closed type.
                var key = binding.Service.IsGenericTypeDefinition ? request.Service : binding.Service;
                if (binding.Instances.TryGetValue(key, out var existing))
                    return existing;
                var created = Create(binding, request);
                binding.Instances[key] = created;
                if (binding.Kind != BindingKind.Constant && created is IDisposable disposable)
                    createdDisposables.Add(disposable);
                return created;
            }
        }

        private object Create(Binding binding, Request request)
        {
            object instance;
            switch (binding.Kind)
            {
                case BindingKind.Constant:
                    instance = binding.Constant;
                    break;
                case BindingKind.Method:
                    instance = binding.Method(new Context(request, binding.Service.IsGenericTypeDefinition ? request.Service.GetGenericArguments() : null));
                    break;
                default:
                    var type = binding.Implementation ?? binding.Service;
                    if (type.IsGenericTypeDefinition && request.Service.IsGenericType)
                        type = type.MakeGenericType(request.Service.GetGenericArguments());
                    instance = Construct(type, request);
                    break;
            }
            if (instance == null)
                throw new ActivationException(Describe($"The binding of {binding.Service} gave null.", request));
            return instance;
        }

        private object Construct(Type type, Request request)
        {
            if (type.IsAbstract || type.IsInterface || type.ContainsGenericParameters)
                throw new ActivationException(Describe($"{type} is not a concrete class and cannot be constructed.", request));

            var constructor = SelectConstructor(type, request);
            var parameters = constructor.GetParameters();
            var arguments = new object[parameters.Length];
            for (var i = 0; i < parameters.Length; i++)
                arguments[i] = ResolveParameter(parameters[i], request);
            var instance = constructor.Invoke(BindingFlags.DoNotWrapExceptions, null, arguments, null);

            foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.GetSetMethod() == null || property.GetIndexParameters().Length != 0 || !property.IsDefined(typeof(InjectAttribute), true))
                    continue;
                var value = ResolveSingle(new Request(property.PropertyType, new Target(property, property.Name), request, null), false);
                property.SetValue(instance, value);
            }
            return instance;
        }

        /// <summary>
        /// The constructor marked [Inject]; else the public constructor with the most parameters
        /// that can all be given.
        /// </summary>
        private ConstructorInfo SelectConstructor(Type type, Request request)
        {
            var constructors = type.GetConstructors(BindingFlags.Public | BindingFlags.Instance);
            var marked = constructors.Where(c => c.IsDefined(typeof(InjectAttribute), true)).ToList();
            if (marked.Count > 1)
                throw new ActivationException(Describe($"{type} marks more than one constructor with [Inject].", request));
            if (marked.Count == 1)
                return marked[0];

            var selected = constructors
                .OrderByDescending(c => c.GetParameters().Length)
                .FirstOrDefault(c => c.GetParameters().All(CanResolveParameter));
            return selected ?? throw new ActivationException(Describe($"{type} has no public constructor whose parameters can all be resolved.", request));
        }

        private bool CanResolveParameter(ParameterInfo parameter)
        {
            var type = parameter.ParameterType;
            return parameter.HasDefaultValue
                || FindBindings(type, null).Count > 0
                || GetMultiInjectionElementType(type) != null
                || IsSelfBindable(type);
        }

        private object ResolveParameter(ParameterInfo parameter, Request parent)
        {
            var type = parameter.ParameterType;
            // A default value is taken unless a binding (not the implicit self-binding) gives one.
            if (parameter.HasDefaultValue && FindBindings(type, null).Count == 0 && GetMultiInjectionElementType(type) == null)
                return parameter.DefaultValue;
            return ResolveSingle(new Request(type, new Target(parameter.Member, parameter.Name), parent, null), false);
        }

        private static Type GetMultiInjectionElementType(Type service)
        {
            if (service.IsArray && service.GetArrayRank() == 1)
                return service.GetElementType();
            // Only arrays and interfaces that a T[] implements count as multi-injection here. A
            // List<T> is built as a plain self-bound class, unlike Ninject, which fills List<T>
            // with every binding of T.
            if (service.IsInterface && service.IsGenericType && !service.ContainsGenericParameters)
            {
                var arguments = service.GetGenericArguments();
                if (arguments.Length == 1 && service.IsAssignableFrom(arguments[0].MakeArrayType()))
                    return arguments[0];
            }
            return null;
        }

        private static bool IsSelfBindable(Type type)
        {
            return type.IsClass && !type.IsAbstract && !type.IsArray && !type.ContainsGenericParameters && type != typeof(string);
        }

        private static string Describe(string problem, Request request)
        {
            var chain = new List<string>();
            for (var r = request; r != null; r = r.ParentRequest)
                chain.Add(r.Target == null ? $"request for {r.Service}" : $"injection of {r.Service} into {r.Target.Name} of {r.Target.Member.DeclaringType}");
            return problem + Environment.NewLine + string.Join(Environment.NewLine, chain.Select((c, i) => $"  {i + 1}) {c}"));
        }

        private enum BindingKind
        {
            Type,
            Constant,
            Method,
        }

        private sealed class Binding
        {
            public Binding(Type service)
            {
                Service = service;
            }

            public Type Service { get; }

            public BindingKind Kind { get; set; }

            /// <summary>The type to construct; null means the service itself.</summary>
            public Type Implementation { get; set; }

            public object Constant { get; set; }

            public Func<IContext, object> Method { get; set; }

            public bool IsSingleton { get; set; }

            /// <summary>A self-binding made for an unbound concrete class; made anew for each request.</summary>
            public bool IsImplicit { get; set; }

            public Dictionary<Type, object> Instances { get; } = new Dictionary<Type, object>();
        }

        private sealed class BindingBuilder<T> : IBindingToSyntax<T>, IBindingWhenInNamedWithOrOnSyntax<T>
        {
            private readonly Binding binding;

            public BindingBuilder(Binding binding)
            {
                this.binding = binding;
            }

            public IBindingWhenInNamedWithOrOnSyntax<T> ToSelf()
            {
                binding.Kind = BindingKind.Type;
                binding.Implementation = null;
                return this;
            }

            public IBindingWhenInNamedWithOrOnSyntax<T> To<TImplementation>() where TImplementation : T => To(typeof(TImplementation));

            public IBindingWhenInNamedWithOrOnSyntax<T> To(Type implementation)
            {
                binding.Kind = BindingKind.Type;
                binding.Implementation = implementation ?? throw new ArgumentNullException(nameof(implementation));
                return this;
            }

            public IBindingWhenInNamedWithOrOnSyntax<T> ToConstant(T value)
            {
                binding.Kind = BindingKind.Constant;
                binding.Constant = value;
                return this;
            }

            public IBindingWhenInNamedWithOrOnSyntax<T> ToMethod(Func<IContext, T> method)
            {
                if (method == null)
                    throw new ArgumentNullException(nameof(method));
                binding.Kind = BindingKind.Method;
                binding.Method = context => method(context);
                return this;
            }

            public IBindingWhenInNamedWithOrOnSyntax<T> InSingletonScope()
            {
                binding.IsSingleton = true;
                return this;
            }
        }

        private sealed class Request : IRequest
        {
            public Request(Type service, ITarget target, Request parent, string name)
            {
                Service = service;
                Target = target;
                ParentRequest = parent;
                Name = name;
            }

            public Type Service { get; }

            public ITarget Target { get; }

            public Request ParentRequest { get; }

            public string Name { get; }

            /// <summary>The binding being activated for this request, to find cycles.</summary>
            public Binding Binding { get; set; }
        }

        private sealed class Target : ITarget
        {
            public Target(MemberInfo member, string name)
            {
                Member = member;
                Name = name;
            }

            public MemberInfo Member { get; }

            public string Name { get; }
        }

        private sealed class Context : IContext
        {
            public Context(IRequest request, Type[] genericArguments)
            {
                Request = request;
                GenericArguments = genericArguments;
            }

            public IRequest Request { get; }

            public Type[] GenericArguments { get; }
        }
    }
}
