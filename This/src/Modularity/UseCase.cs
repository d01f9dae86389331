using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using This.Internal;
using This.Logging;
using This.Regions;
using This.Resources;

namespace This.Modularity
{
    /// <summary>
	/// Defines a case in a use case tree and a container for usecases and <see cref="UseCasePart"/>s.
	/// </summary>
	public class UseCase : UseCaseObject, IUseCaseInternal
    {
		private object parameter;
		private ILoggerFacade logger;
		private bool isActive;
		private bool isReactivated;
		private ObservableCollection<UseCase> children;
		private ObservableCollection<UseCasePart> parts;

		/// <summary>
		/// Creates an unattached use case; it cannot activate until it is added under a tree that
		/// has a manager.
		/// </summary>
		public UseCase(object key)
            : base(key)
        {
            Guard.ThrowArgumentNullException(key, "key");
			logger = LoggerManagerFacade.CreateLogger(GetType());
			children = new ObservableCollection<UseCase>();
			Children = new ReadOnlyObservableCollection<UseCase>(children);
			parts = new ObservableCollection<UseCasePart>();
			Parts = new ReadOnlyObservableCollection<UseCasePart>(parts);
		}

        public UseCase(object key, UseCaseScope scope)
            : this(key)
        {
            Scope = scope;
        }

		/// <summary>
		/// Children are added in array order, so a duplicate key throws partway through.
		/// </summary>
		public UseCase(object key, params UseCase[] children)
            : this(key)
        {
			children.ForEach(c => Add(c));
		}

		public UseCase(object key, UseCaseScope scope, params UseCase[] children)
            : this(key, scope)
        {
			children.ForEach(c => Add(c));
		}

        private UseCase(object key, string header)
            : this(key)
        {
            Header = header;
        }

        public UseCase(object key, string header, UseCaseScope scope)
            : this(key, scope)
        {
            Header = header;
        }

		public UseCase(object key, string header, params UseCase[] children)
            : this(key, children)
        {
            Header = header;
        }

        public UseCase(object key, string header, UseCaseScope scope, params UseCase[] children)
            : this(key, scope, children)
        {
            Header = header;
        }

		/// <summary>
		/// Gets the header to display.
		/// </summary>
        public string Header { get; set; }

		/// <summary>
		/// Gets the parent use case.
		/// </summary>
		public UseCase Parent { get; private set; }

		/// <summary>
		/// Gets the manager of this usecase.
		/// </summary>
		public UseCaseManager Manager { get; private set; }

        /// <summary>
        /// Gets or sets the scope that ensures that only one UseCase, that belongs to this scope is active.
        /// </summary>
        public UseCaseScope Scope { get; private set; }

		/// <summary>
		/// Gets the list of direct child use cases.
		/// </summary>
		public ReadOnlyObservableCollection<UseCase> Children { get; private set; }

        /// <summary>
        /// Evaluated lazily, so every read reflects the current activation state.
        /// </summary>
        public IEnumerable<UseCase> ActiveChildren
        {
            get { return Children.Where(c => c.IsActive); }
        }

		/// <summary>
		/// Gets the list of parts used by this use case.
		/// </summary>
		public ReadOnlyObservableCollection<UseCasePart> Parts { get; private set; }

        /// <summary>
        /// Gets the current activation parameter.
        /// </summary>
        public object Parameter
        {
            get { return parameter; }
            // Disposes the previous parameter when it is replaced or cleared, but not when the
            // same instance is set again.
            private set
            {
                var d = parameter as IDisposable;
                if (d != null && parameter != value)
                    d.Dispose();
                parameter = value;
            }
        }

        /// <summary>
        /// Gets or sets the region key to restrict the part to this given region.
        /// </summary>
        public object RestrictToRegionKey { get; set; }

        /// <summary>
        /// Gets or sets the user defined object for private use.
        /// </summary>
        public object Tag { get; set; }

        /// <summary>
        /// A shared counter raised on every Activate call across all use cases. It lets callers
        /// detect that an activation happened in between.
        /// </summary>
        public static long ActivationToken { get; private set; }

        /// <summary>
        /// Gets whether the case is active.
        /// </summary>
        public bool IsActive
        {
            get { return isActive; }
            private set
            {
                isActive = value;
                RaisePropertyChanged(() => IsActive);
            }
        }

        /// <summary>
        /// Gets whether the last activation call was a reactivation.
        /// </summary>
        public bool IsReactivated
        {
            get { return isReactivated; }
            set
            {
                isReactivated = value;
                RaisePropertyChanged(() => IsReactivated);
            }
        }

        /// <summary>
        /// Returns true if the given key is equal to the key of this use case.
        /// </summary>
		/// <param name="key">Key in question.</param>
		public bool HasKey(object key)
        { return KeyOperations.IsKeyEqual(Key, key); }

        /// <summary>
        /// Adds the given child to this use case.
        /// </summary>
        /// <param name="child">Child to add.</param>
        /// <returns>The use case, added.</returns>
        public UseCase Add(UseCase child)
        {
            // A use case can have only one parent, and keys must be unique among siblings.
            Guard.ThrowArgumentNullException(child, "child");
            if (child.Parent != null || child.Manager != null)
				throw new ArgumentException("UseCase already in use.");
			if (TryGet(child.Key) != null)
				throw new ArgumentException("UseCase key already in use.");
			child.Parent = this;
            ((IUseCaseInternal)child).SetManager(Manager);
			children.Add(child);
            return this;
        }

        public UseCase this[object key]
        {
			get { return Get(key); }
        }

		/// <summary>
        /// Gets the use case with the given key.
        /// </summary>
        /// <param name="key">Key.</param>
		/// <returns>The use case.</returns>
		public UseCase Get(object key)
		{
			UseCase result = TryGet(key);
			if (result == null)
				throw new IndexOutOfRangeException(Strings.UseCaseKeyNotFoundException);
			return result;
		}

		/// <summary>
		/// Gets the use case with the given key.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <returns>The use case, or null if not found.</returns>
		public UseCase TryGet(object key)
		{
			// A null key is rejected here instead of matching nothing.
			Guard.ThrowArgumentNullException(key, "key");
			return Children.FirstOrDefault(c => c.HasKey(key));
		}

        public UseCase Get<T>()
        {
            // Works for generic use cases, which use their view model type as the key.
            return Get(typeof(T));
        }

        /// <summary>
        /// Returns true if a use case part with this key was found.
        /// </summary>
        public bool HasPart(object key)
        {
            Guard.ThrowArgumentNullException(key, "key");
			return Parts.FirstOrDefault(c => c.HasKey(key)) != null;
        }

        public bool Activate(object parameter)
        {
            // The old parameter is replaced, and disposed, before activation, even if activation
            // then fails.
            Parameter = parameter;
            return Activate();
        }

        public bool ActivatePath(object parameter)
        {
            Parameter = parameter;
            return ActivatePath();
        }

        /// <summary>
        /// Activates the parents of this usecase if not active.
        /// </summary>
        /// <returns>True if all parents plus this usecase are active, false if not.</returns>
        public bool ActivatePath()
        {
            // The path is walked from the root down, because a child cannot activate under an
            // inactive parent.
            ThrowIfNotReady();
            var list = new List<UseCase>();
            for (var u = this; u != null; u = u.Parent)
                list.Add(u);
            list.Reverse();
            foreach (var u in list)
                if (!u.IsActive)
                    if (!u.Activate())
                        return false;
            return true;
        }

		/// <summary>
		/// Activates this usecase if possible.
		/// </summary>
		/// <returns>True if the case and its content and parts are active, false if not.</returns>
		public bool Activate()
		{
            // Calling this again on an active case renotifies the manager and parts and sets
            // IsReactivated, without touching scope siblings.
            ThrowIfNotReady();
            ActivationToken++;
            IsReactivated = IsActive;
            if (IsActive)
            {
                Manager.NotifyActivate(this);
                parts.ForEach(p => p.Activate());
                return true;
            } 
			else
			{
                // A parent must be active first; use ActivatePath to bring up the whole chain.
                if (Parent != null && !Parent.IsActive)
                    throw new InvalidOperationException("UseCase parent not active.");
                // Deactivates the active sibling in the same scope. If that sibling refuses,
                // activation aborts with nothing changed.
                if (!TryDeactivatePartsInRegions())
					return false;
                ReportInfo("UseCase '{0}' activating. Parts: '{1}'.");
                IsActive = true;
                // First call manager to enable navigate in activation
                Manager.NotifyActivate(this);
				parts.ForEach(p => p.Activate());
				ReportInfo("UseCase '{0}' activated. Parts: '{1}'.");
                // If this case is active the event ActiveChildren changed:
                if (Parent != null)
                    Parent.RaisePropertyChanged(() => Parent.ActiveChildren);
            }
			return true;
		}

        public bool DeactivateChildren()
        {
            return DeactivateChildren(null);
        }

        public bool DeactivateChildren(Func<UseCase, bool> filter)
        {
            // Once one deactivation fails, the short-circuit skips the rest, so they stay active.
            bool result = true;
            if (filter != null)
            {
                ActiveChildren.ToList().Where(u => filter(u)).ForEach(u => result = result && u.Deactivate());
            }
            else
            {
                ActiveChildren.ToList().ForEach(u => result = result && u.Deactivate());
            }
            return result;
        }

        public bool Deactivate()
        {
            return Deactivate(true);
        }

		/// <summary>
		/// Deactivates the use case and its content and its parts.
		/// </summary>
		/// <param name="withCanDeactivate">Discplines CanDeactivate() and deactivates always.</param>
		/// <returns>True if the case is deactivate, false if the user canceled.</returns>
        public bool Deactivate(bool withCanDeactivate)
        {
            // The parent is notified even when deactivation was refused.
            bool result = DeactivateInternal(withCanDeactivate);
            if (Parent != null)
                Parent.RaisePropertyChanged(() => Parent.ActiveChildren);
            return result;
        }

        /// <summary>
        /// Gets whether this usecase can deactivate.
        /// </summary>
        /// <returns>True if all childs and parts and its manager can deactivate, false if not.</returns>
        public bool CanDeactivate()
        {
			ThrowIfNotReady();
            if (!IsActive)
                return true;
            // Any active descendant, part or the manager can veto.
            if (Children.Any(c => !c.CanDeactivate()))
                return false;
            if (Parts.Any(p => !p.CanDeactivate()))
                return false;
            if (!Manager.NotifyCanDeactivate(this))
                return false;
            return true;
        }

        /// <summary>
        /// Deactivates the use case and its content and its parts.
        /// </summary>
        /// <param name="withCanDeactivate">Discplines CanDeactivate() and deactivates always.</param>
        /// <returns>True if the case is deactivate, false if the user canceled.</returns>
        private bool DeactivateInternal(bool withCanDeactivate)
        {
			ThrowIfNotReady();
            if (!IsActive)
                return true;
			if (withCanDeactivate && !CanDeactivate())
				return false;
            ReportInfo("UseCase '{0}' deactivating. Parts: '{1}'.");
            // Children are forced down without their own checks, because CanDeactivate already
            // covered the subtree.
            Children.ForEach(c => c.DeactivateInternal(false));
			IsActive = false;
            IsReactivated = false;
            parts.ForEach(p => p.Deactivate());
            // Clearing the parameter disposes it if it is disposable.
            Parameter = null;
            Manager.NotifyDeactivate(this);
			ReportInfo("UseCase '{0}' deactivated. Parts: '{1}'.");
			return true;
        }

		/// <summary>
		/// Tries to the deactivate the last active use case to given the scope.
		/// </summary>
        private bool TryDeactivatePartsInRegions()
        {
			ThrowIfNotReady();
            // Multi-scopes allow siblings to be active together, so nothing is deactivated.
            if (Scope.IsMultiScope(this))
                return true;
            UseCase last = Manager.FindActiveInScope(Scope);
            if (last == null)
                return true;
            return last.Deactivate();
        }

		internal void ThrowIfNotReady()
		{
			if (Manager == null)
				throw new InvalidOperationException("UseCase not in tree.");
			if (Manager.Services == null)
				throw new InvalidOperationException("UseCase root needs kernel.");
		}

        public void AddPart(UseCasePart part)
        {
			// A part belongs to only one use case.
			if (part.UseCase != null)
				throw new ArgumentException("UseCasePart already in use.");
            parts.Add(part);
			((IUseCasePartInternal)part).SetUseCase(this);
        }


		void IUseCaseInternal.SetManager(UseCaseManager manager)
		{
			// Detaching a case that was never attached is a no-op.
			if (manager == null && Manager == null)
				return;
			Manager = manager;
            // Scope defaults:
            if (Scope == null)
                Scope = new UseCaseScope(Parent ?? (object)Manager);
			// Registers part views with the region manager when there is one, then recurses
			// through the children.
			if (Manager != null && Manager.RegionManager != null)
				parts.ForEach(p => p.RegisterView(Manager.RegionManager, this));
			foreach (UseCase u in Children)
				((IUseCaseInternal)u).SetManager(manager);
        }

		void IUseCaseInternal.RegisterViews(UseCaseManager manager, RegionManager regionManager)
		{
			Guard.ThrowArgumentNullException(manager, "manager");
			Guard.ThrowArgumentNullException(regionManager, "regionManager");
			parts.ForEach(p => p.RegisterView(regionManager, this));
			foreach (UseCase item in Children)
				((IUseCaseInternal)item).RegisterViews(manager, regionManager);
		}

		private void ReportInfo(string format)
		{
			// Joins the part keys with commas for the log; it gives an empty string when there are
			// no parts.
			var l = parts.Count > 0 ? parts.Select(p => p.Key.ToString()).Aggregate((p1, p2) => p1 + ", " + p2) : "";
			logger.Info(string.Format(format, Key, l));
		}

	}
}
