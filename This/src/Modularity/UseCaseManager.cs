using System;
using System.Reflection;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using This.Internal;
using This.Logging;
using This.Regions;
using This.ServiceLocation;
using This.Commands;
using This.ViewModels;

namespace This.Modularity
{
    /// <summary>
    /// Manages the tree of use cases.
    /// </summary>
    public class UseCaseManager
    {
        #region Fields

        ILoggerFacade logger;

        UseCase useCase;
        RegionManager regionManager;

        internal List<IUseCaseActivationAware> activationAware;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new instance of <see cref="UseCaseManager"/>.
        /// </summary>
        public UseCaseManager()
        {
            // Services is taken once at construction; later changes to ServiceLocator.Current are
            // not picked up here, though parts resolve view models through ServiceLocator.Current
            // directly.
            logger = LoggerManagerFacade.CreateLogger(GetType());
            activationAware = new List<IUseCaseActivationAware>();
            Services = ServiceLocator.Current;

            // A class handler for every Window runs for all windows in the process, including ones
            // opened later, and before the focused element sees the key.
            EventManager.RegisterClassHandler(typeof(Window), UIElement.PreviewKeyDownEvent, new KeyEventHandler(OnKeyDown));
        }

        #endregion

        #region Properties

        /// <summary>
        /// The root <see cref="UseCase"/>.
        /// </summary>
        public UseCase UseCase
        {
            get { return useCase; }
            set
            {
                // The root is stored before the manager is attached, so the tree can reach this
                // manager through UseCase while it is being set up.
                useCase = value;
                if (useCase != null)
                    ((IUseCaseInternal)useCase).SetManager(this);
            }
        }

        /// <summary>
        /// The <see cref="RegionManager"/> instance of the <see cref="UseCaseManager"/>.
        /// </summary>
        public RegionManager RegionManager
        {
            get { return regionManager; }
            set
            {
                // Views are registered when the region manager is assigned, so assign UseCase
                // first; setting only UseCase later does not register its views.
                regionManager = value;
                if (UseCase != null && RegionManager != null)
                    ((IUseCaseInternal)UseCase).RegisterViews(this, RegionManager);
            }
        }

        /// <summary>
        /// Gets or sets the services to use
        /// </summary>
        public IServiceLocator Services { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the <see cref="UseCase"/> with the specified key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>Returns an instance of <see cref="UseCase"/> or null.</returns>
        public UseCase GetUseCase(object key)
        {
            return FindUseCase(key);
        }

        /// <summary>
        /// Gets the <see cref="UseCase"/> with the specified key startig at the specified <see cref="UseCase"/>.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="start">The start.</param>
        /// <returns>Returns an instance of <see cref="UseCase"/> or null</returns>
        public UseCase GetUseCase(object key, UseCase start)
        {
            return FindUseCase(key, start);
        }

        /// <summary>
        /// Gets all <see cref="UseCase"/> instances with the specified key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>Returns a sequence of <see cref="UseCase"/> instances.</returns>
        public IEnumerable<UseCase> GetUseCases(object key)
        {
            return FindUseCases(key, null, null);
        }

        /// <summary>
        /// Gets all <see cref="UseCase"/> instances with the specified key that additionaly pass the predicate.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="findPredicate">The predicate used.</param>
        /// <param name="searchPredicate">The search predicate.</param>
        /// <returns>Returns a sequence of <see cref="UseCase"/>.</returns>
        public IEnumerable<UseCase> GetUseCases(object key, Func<UseCase, bool> findPredicate, Func<UseCase, bool> searchPredicate)
        {
            return FindUseCases(key, findPredicate, searchPredicate);
        }

        /// <summary>
        /// Gets all <see cref="UseCase"/> instances with the specified key that additionaly pass the predicate.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="findPredicate">The predicate used.</param>
        /// <returns>Returns a sequence of <see cref="UseCase"/>.</returns>
        public IEnumerable<UseCase> GetUseCases(object key, Func<UseCase, bool> findPredicate)
        {
            // The same predicate both selects results and prunes the walk, so a use case that
            // fails it hides its whole subtree.
            return FindUseCases(key, findPredicate, findPredicate);
        }

        /// <summary>
        /// Gets all <see cref="UseCase"/> instances that pass the predicate.
        /// </summary>
        /// <param name="findPredicate">The predicate used.</param>
        /// <returns>Returns a sequence of <see cref="UseCase"/>.</returns>
        public IEnumerable<UseCase> GetUseCases(Func<UseCase, bool> findPredicate)
        {
            return FindUseCases(null, findPredicate, findPredicate);
        }

        /// <summary>
        /// Gets all <see cref="UseCase"/> instances that pass the predicate.
        /// </summary>
        /// <param name="findPredicate">The predicate used.</param>
        /// <param name="searchPredicate">The search predicate.</param>
        /// <returns>Returns a sequence of <see cref="UseCase"/>.</returns>
        public IEnumerable<UseCase> GetUseCases(Func<UseCase, bool> findPredicate, Func<UseCase, bool> searchPredicate)
        {
            return FindUseCases(null, findPredicate, searchPredicate);
        }

        #region Types

        /// <summary>
        /// Registers all <see cref="UseCase"/> in all instances of assemblies.
        /// </summary>
        public void RegisterTypes()
        {
            RegisterTypes(AppDomain.CurrentDomain.GetAssemblies());
        }

        /// <summary>
        /// Registers all <see cref="UseCase"/> in instances of the specified <see cref="Assembly"/>.
        /// </summary>
        /// <param name="forUseCases">Only the filtered use cases are used for registration.</param>
        public void RegisterTypes(IEnumerable<UseCase> forUseCases)
        {
            RegisterTypes(forUseCases, AppDomain.CurrentDomain.GetAssemblies());
        }

        /// <summary>
        /// Registers all <see cref="UseCase"/> in instances of the specified <see cref="Assembly"/>.
        /// </summary>
        /// <param name="forUseCases">Only the filtered use cases are used for registration.</param>
        /// <param name="assemblies">The assemblies.</param>
        public void RegisterTypes(IEnumerable<UseCase> forUseCases, IEnumerable<Assembly> assemblies)
        {
            Guard.ThrowArgumentNullException(forUseCases);
            Guard.ThrowArgumentNullException(assemblies);

            // The filter is materialised once because it is scanned for every marked type.
            var filter = forUseCases.ToList();
            // Register view models and their use case parts.
            foreach (var vm in ReflectionOperations.GetTypes(logger, assemblies)
                .Select(t => new { t, attributes = t.GetCustomAttributes(typeof(UseCasePartAttribute), true) })
                .Where(a => a.attributes != null && a.attributes.Length > 0)
                .SelectMany(a => a.attributes.Cast<UseCasePartAttribute>(), (a, i) => new { a, i })
                .SelectMany(a => a.i.UseCaseKey != null ? filter.Where(f => KeyOperations.IsKeyEqual(f.Key, a.i.UseCaseKey) && a.i.IsFor(f)) : Enumerable.Empty<UseCase>(), (a, u) => new { a, UseCase = u })
                .Where(a => a.UseCase != null)
                .Select(a => new { Type = a.a.a.t, Attribute = a.a.i, a.UseCase }))
            {
                // Without an explicit part key the view model type is the key, so two attributes
                // for the same type and use case share one part.
                object partKey = vm.Attribute.UseCasePartKey ?? vm.Type;

                // Add usecase part for viewmodel.
                if (!vm.UseCase.HasPart(partKey))
                    vm.UseCase.AddPart(new UseCasePart(vm.Type, partKey));
                // Register view for viewmodel and usecase part.
                if (RegionManager != null && vm.Attribute.ViewType != null && vm.Attribute.RegionKey != null)
                    RegionManager.Add(new RegionView(vm.Attribute.RegionKey, vm.Attribute.ViewType, vm.UseCase.Key, partKey) { Selector = vm.Attribute.GetSelector() });
            }
        }

        /// <summary>
        /// Registers all types in the specified <see cref="Assembly"/>.
        /// </summary>
        /// <param name="assemblies">The assemblies.</param>
        public void RegisterTypes(IEnumerable<Assembly> assemblies)
        {
            Guard.ThrowArgumentNullException(assemblies, "assemblies");

            // Register view models and their use case parts.
            foreach (var vm in ReflectionOperations.GetTypes(logger, assemblies)
                .Select(t => new { t, attributes = t.GetCustomAttributes(typeof(UseCasePartAttribute), true) })
                .Where(a => a.attributes != null && a.attributes.Length > 0)
                .Select(a => new { a.t, attributes = a.attributes.Cast<UseCasePartAttribute>() }))
            {
                foreach (var att in vm.attributes)
                {
                    // Get targeted use case.
                    foreach (var a in FindUseCases(att.UseCaseKey))
                    {
                        if (a != null && att.IsFor(a))
                        {
                            object partKey = att.UseCasePartKey ?? vm.t;

                            // Add usecase part for viewmodel.
                            if (!a.HasPart(partKey))
                                a.AddPart(new UseCasePart(vm.t, partKey));
                            // Register view for viewmodel and usecase part.
                            if (RegionManager != null && att.ViewType != null && att.RegionKey != null)
                                RegionManager.Add(new RegionView(att.RegionKey, att.ViewType, a.Key, partKey) { Selector = att.GetSelector() });
                        }
                    }
                }
            }

            // Register assembly stuff
            foreach (var att in assemblies
                .Where(a => !a.IsDynamic)
                .Select(a => new { attribute = a, attributes = a.GetCustomAttributes(typeof(AssemblyUseCasePartAttribute), true) })
                .Where(a => a.attributes != null && a.attributes.Length > 0 )
                .Select(a => new { attributes = a.attributes.Cast<AssemblyUseCasePartAttribute>() }))
            {
                foreach (var attr in att.attributes)
                {
                    // Get targeted use case.
                    foreach (var a in FindUseCases(attr.UseCaseKey))
                    {
                        if (a != null && attr.IsFor(a))
                        {
                            // Assembly-level parts are always keyed by their view model type, so
                            // two attributes for the same type and use case yield one part.
                            var partKey = attr.ViewModelType;

                            // Add usecase part for viewmodel.
                            if (!a.HasPart(partKey))
                                a.AddPart(new UseCasePart(attr.ViewModelType, partKey));
                            // Register view for viewmodel and usecase part.
                            if (RegionManager != null && attr.ViewType != null && attr.RegionKey != null)
                                RegionManager.Add(new RegionView(attr.RegionKey, attr.ViewType, a.Key, partKey) { Selector = attr.GetSelector() });
                        }
                    }
                }
            }
        }

        #endregion

        #region Activation Awareness

        /// <summary>
        /// Registers the activation observer.
        /// </summary>
        /// <param name="observer">The observer.</param>
        public void RegisterActivationObserver(IUseCaseActivationAware observer)
        {
            // Duplicates are not rejected, so an observer registered twice is notified twice and
            // must be unregistered twice.
            activationAware.Add(observer);
        }

        /// <summary>
        /// Unregisters the activation observer.
        /// </summary>
        /// <param name="observer">The observer.</param>
        public void UnregisterActivationObserver(IUseCaseActivationAware observer)
        {
            if (activationAware.Contains(observer))
                activationAware.Remove(observer);
        }

        internal void NotifyActivatePart(UseCasePart part)
        {
            // A copy is iterated so observers can register or unregister during notification
            // without breaking the loop.
            activationAware.ToArray().ForEach((p) => { p.ActivatePart(part); });
        }

        internal void NotifyDeactivatePart(UseCasePart part)
        {
            activationAware.ToArray().ForEach((p) => { p.DeactivatePart(part); });
        }

        internal bool NotifyCanDeactivatePart(UseCasePart part)
        {
            // This query walks the live list, unlike the notifications, and stops at the first
            // veto, so later observers are not asked.
            var enumerator = activationAware.GetEnumerator();
            while (enumerator.MoveNext())
                if (!enumerator.Current.CanDeactivatePart(part))
                    return false;
            return true;
        }

        internal void NotifyActivate(UseCase useCase)
        {
            activationAware.ToArray().ForEach((p) => { p.Activate(useCase); });
        }

        internal void NotifyDeactivate(UseCase useCase)
        {
            activationAware.ToArray().ForEach((p) => { p.Deactivate(useCase); });
        }

        internal bool NotifyCanDeactivate(UseCase useCase)
        {
            var enumerator = activationAware.GetEnumerator();
            while (enumerator.MoveNext())
                if (!enumerator.Current.CanDeactivate(useCase))
                    return false;
            return true;
        }

        #endregion

        #region Find

        internal IEnumerable<UseCase> FindUseCases(object key)
        {
            return FindUseCases(key, UseCase, null, null);
        }

        internal IEnumerable<UseCase> FindUseCases(object key, Func<UseCase, bool> findPredicate, Func<UseCase, bool> searchPredicate)
        {
            return FindUseCases(key, UseCase, findPredicate, searchPredicate);
        }

        internal UseCase FindUseCase(object key)
        {
            return FindUseCase(key, UseCase);
        }

        internal IEnumerable<UseCase> FindUseCases(object key, UseCase start, Func<UseCase, bool> findPredicate, Func<UseCase, bool> searchPredicate)
        {
            // Lazy iterator: nothing runs, and predicates are not called, until the result is
            // enumerated.
            if (start == null)
                yield break;
            
            // A failed search predicate prunes this node and all its descendants, not only this
            // node.
            if (searchPredicate != null && searchPredicate(start) == false)
                yield break;

            // A null key matches every node, so only the predicates filter.
            if (key == null || start.HasKey(key))
                if (findPredicate == null || findPredicate(start))
                    yield return start;

            // Depth first, parent before children, in child order.
            foreach (var child in start.Children)
                foreach (var usecase in FindUseCases(key, child, findPredicate, searchPredicate))
                    yield return usecase;
        }

        internal UseCase FindUseCase(object key, UseCase start)
        {
            // A null key throws here, unlike FindUseCases where it means match all.
            Guard.ThrowArgumentNullException(key, "key");
            if (start == null)
                return null;

            if (start.HasKey(key))
                return start;

            foreach (var child in start.Children)
            {
                var result = FindUseCase(key, child);
                if (result != null)
                    return result;
            }

            return null;
        }

        #endregion

        #region Scope

        // Find the first active use case with the same scope.
        internal UseCase FindActiveInScope(UseCaseScope scope)
        {
            Guard.ThrowArgumentNullException(scope, "scope");

            if (UseCase == null)
                return null;

            return FindActiveInScope(scope, UseCase);
        }

        // Finds the first active use case in the specified use case hierarchy with the same scope.
        internal UseCase FindActiveInScope(UseCaseScope scope, UseCase start)
        {
            Guard.ThrowArgumentNullException(scope, "scope");
            if (start == null)
                return null;

            // A use case without a scope never matches; the first active match in depth-first
            // order wins even if others exist.
            if (start.IsActive && start.Scope != null && UseCaseScope.IsUseCaseScopeKeyEqual(scope.Key, start.Scope.Key))
                return start;

            foreach (var childUsecase in start.Children)
            {
                UseCase result = FindActiveInScope(scope, childUsecase);
                if (result != null)
                    return result;
            }

            return null;
        }

        #endregion

        #region UseCasePart

        internal UseCasePart FindActivePart(object useCaseKey, object partKey)
        {
            if (UseCase == null)
                return null;

            return FindActivePart(useCaseKey, partKey, UseCase);
        }

        internal UseCasePart FindActivePart(object useCaseKey, object partKey, UseCase start)
        {
            Guard.ThrowArgumentNullException(useCaseKey, "useCaseKey");

            if (start == null)
                return null;

            // An active use case with the key but no matching part does not end the search; its
            // children and later siblings are still searched.
            if (start.IsActive && start.HasKey(useCaseKey))
            {
                // Find part.
                var part = partKey != null ? start.Parts.FirstOrDefault(p => p.HasKey(partKey)) : start.Parts.FirstOrDefault();
                if (part != null)
                    return part;
            }

            foreach (var childUsecase in start.Children)
            {
                var result = FindActivePart(useCaseKey, partKey, childUsecase);
                if (result != null)
                    return result;
            }

            return null;
        }


        #endregion

        #region Key commands

        private void OnKeyDown(object sender, KeyEventArgs args)
        {
            // Repeats and keys already handled elsewhere are ignored so one press runs a command
            // at most once.
            if (args.IsRepeat || args.Handled || !IsValidHotkey(args.Key, Keyboard.Modifiers))
                return;

            // Only the first matching command is taken, in tree order, parents before children, so
            // an outer use case shadows inner ones with the same gesture.
            var commands = CollectActiveUseCases(this)
                .SelectMany(u => u.Parts.Select(p => p.ViewModel).OfType<ViewModelBase>().SelectMany((v) => v.Commands.OfType<HeaderedCommand>()).Where((c) => IsCommand(args, c)))
                .FirstOrDefault();

            // A disabled first match is not passed over for a later one; the key then stays
            // unhandled.
            if (commands != null && commands.CanExecute(null))
            {
                commands.Execute(null);
                args.Handled = true;
            }
        }

        private bool IsCommand(KeyEventArgs args, HeaderedCommand command)
        {
            if (!command.HasKeyGestures)
                return false;

            foreach (var binding in command.KeyGestures)
            {
                // A null target is passed, so gestures are matched on the key event alone.
                if (binding.Matches(null, args))
                    return true;
            }

            return false;
        }

        private List<UseCase> CollectActiveUseCases(UseCaseManager manager)
        {
            List<UseCase> usecases = new List<UseCase>();
            if (manager.UseCase != null)
                CollectActiveUseCases(manager.UseCase, usecases);
            return usecases;
        }

        private void CollectActiveUseCases(UseCase usecase, List<UseCase> usecases)
        {
            // An inactive use case hides its whole subtree, even active children.
            if (!usecase.IsActive)
                return;

            usecases.Add(usecase);

            usecase.Children.ForEach((u) => { CollectActiveUseCases(u, usecases); });
        }

        /// <summary>
        /// Example: F5 alone or Ctrl+S is a hotkey, plain S or Ctrl alone is not; Shift alone does
        /// not count as a modifier, so Shift+A is rejected.
        /// </summary>
        internal static bool IsValidHotkey(Key key, ModifierKeys modifiers)
        {
            // function keys and numeric keypad keys are always valid
            if ((key >= Key.F1 && key <= Key.F24) || (key >= Key.NumPad0 && key <= Key.Divide))
                return true;

            // Alt, Ctrl or the Windows key make any non-modifier key valid.
            if ((modifiers & (ModifierKeys.Alt | ModifierKeys.Control | ModifierKeys.Windows)) != ModifierKeys.None)
            {
                // a modifier key on its own is no hotkey
                if (key == Key.LWin || key == Key.RWin || (key >= Key.LeftCtrl && key <= Key.RightAlt))
                    return false;
                return true;
            }

            // plain digits and letters are no hotkeys
            if ((key >= Key.D0 && key <= Key.D9) || (key >= Key.A && key <= Key.Z))
                return false;

            return true;
        }

        #endregion

        #endregion
    }
}
