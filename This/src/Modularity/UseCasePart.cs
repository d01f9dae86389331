using System;
using This.Internal;
using This.ServiceLocation;

namespace This.Modularity
{
    /// <summary>
    /// Defines a part that is used by use cases that may have different view models.
    /// </summary>
    public class UseCasePart : UseCaseObject, IUseCasePartInternal
    {
        private Type viewmodelType;
        private bool isActive;
        /// <summary>
        /// Set when Activate is called on a part that is already active; cleared on deactivation.
        /// </summary>
        private bool _IsReactivated;

        /// <summary>
        /// The view model instance.
        /// </summary>
        public object ViewModel { get; private set; }

        /// <summary>
        /// The parent <see cref="UseCase"/> instance.
        /// </summary>
        public UseCase UseCase { get; private set; }

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="UseCasePart"/> class.
        /// </summary>
        /// <param name="viewmodelType">The type of the viewmodel.</param>
        /// <param name="partKey">The part key.</param>
        public UseCasePart(Type viewmodelType, object partKey) : base(partKey)
        { 
            // Both are required; the type is used to resolve the view model when the part
            // activates.
            Guard.ThrowArgumentNullException(viewmodelType, "viewmodelType");
            Guard.ThrowArgumentNullException(partKey, "partKey");
            
            this.viewmodelType = viewmodelType;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UseCasePart"/> class.
        /// </summary>
        /// <param name="viewmodelType">The type of the viewmodel.</param>
        public UseCasePart(Type viewmodelType) : this(viewmodelType, viewmodelType)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="UseCasePart"/> class.
        /// </summary>
        /// <param name="partKey">The part key.</param>
        public UseCasePart(object partKey) : base(partKey)
        { }

        #endregion

        #region Properties

        /// <summary>
        /// Gets a value indicating whether this <see cref="UseCasePart"/> is active.
        /// </summary>
        /// <value><c>true</c> if active; otherwise, <c>false</c>.</value>
        public bool IsActive
        {
            get { return isActive; }
            private set
            {
                SetProperty(value, ref isActive, () => IsActive);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is reactivated.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is reactivated; otherwise, <c>false</c>.
        /// </value>
        public bool IsReactivated
        {
            get { return _IsReactivated; }
            set { _IsReactivated = value; RaisePropertyChanged(() => IsReactivated); }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Determines whether the object has the specified key
        /// </summary>
        /// <param name="key">The key to check.</param>
        /// <returns>Returns <see cref="KeyOperations.IsKeyEqual"/> with <see cref="Key"/> as first and <paramref name="key"/> as second key.</returns>
        public bool HasKey(object key)
        {
            return KeyOperations.IsKeyEqual(Key, key);
        }

        /// <summary>
        /// Determins if the <see cref="UseCasePart"/> instance is allowed to deactivate (check).
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance can deactivate; otherwise, <c>false</c>.
        /// </returns>
        internal bool CanDeactivate()
        {
            ThrowIfNotReady();
            // Observers are asked before the view model, and a veto from any of them ends the
            // check.
            if (!UseCase.Manager.NotifyCanDeactivatePart(this))
                return false;

            if (ViewModel != null)
            {
                IViewModelActivation activation = ViewModel as IViewModelActivation;
                if (activation != null)
                    return activation.CanDeactivate(this);
            }
            return true;
        }

        /// <summary>
        /// Deactivates this instance.
        /// </summary>
        internal void Deactivate()
        {
            ThrowIfNotReady();

            // The view model is told first, then observers, then the state is cleared, so both
            // still see the active part and its view model.
            IViewModelActivation activation = ViewModel as IViewModelActivation;
            if (activation != null)
                activation.Deactivate(this);

            UseCase.Manager.NotifyDeactivatePart(this);

            IsActive = false;
            // The view model is dropped, so the next activation resolves a fresh instance.
            ViewModel = null;

            // Raised again after SetProperty, so listeners get a second notice for this change.
            RaisePropertyChanged(() => IsActive);

            IsReactivated = false;
        }

        /// <summary>
        /// Activates this instance.
        /// </summary>
        internal void Activate()
        {
            ThrowIfNotReady();

            // Must be read before IsActive is set, to tell a repeated activation from a first one.
            IsReactivated = IsActive;
            IsActive = true;

            // Create view model.
            if (ViewModel == null && viewmodelType != null)
                ViewModel = ServiceLocator.Current.GetInstance(viewmodelType);

            IViewModelActivation activation = ViewModel as IViewModelActivation;
            if (activation != null)
                activation.Activate(this);

            // Observers learn of the part only after the view model has activated.
            UseCase.Manager.NotifyActivatePart(this);

            RaisePropertyChanged(() => IsActive);
        }

        void IUseCasePartInternal.SetUseCase(UseCase usecase)
        {
            UseCase = usecase;
        }

        internal virtual void RegisterView(Regions.RegionManager manager, UseCase usecase)
        {
            // no view
        }

        private void ThrowIfNotReady()
        {
            // A part can only act once added to a use case that belongs to a managed tree.
            if (UseCase == null)
                throw new InvalidOperationException("UseCasePart not in tree.");

            UseCase.ThrowIfNotReady();
        }
        #endregion
    }

    /// <summary>
    /// Defines a part that is used by use cases that may have different view models.
    /// </summary>
    /// <typeparam name="TViewModel">The type of the view model.</typeparam>
    public class UseCasePart<TViewModel> : UseCasePart
    {
        /// <summary>
        /// Initializes a new instance of the UseCasePart class.
        /// </summary>
        /// <param name="partKey">The part key.</param>
        public UseCasePart(object partKey)
            : base(typeof(TViewModel), partKey)
        { }

        /// <summary>
        /// Initializes a new instance of the UseCasePart class.
        /// </summary>
        public UseCasePart()
            : base(typeof(TViewModel))
        { }
    }

    /// <summary>
    /// Defines a part that shows a view for a view model.
    /// </summary>
    /// <typeparam name="TViewModel">The type of the view model.</typeparam>
    /// <typeparam name="TView">The type of the view.</typeparam>
    public class UseCasePart<TViewModel, TView> : UseCasePart<TViewModel>
    {
        object regionKey;

        /// <summary>
        /// Initializes a new instance of the UseCasePart class.
        /// </summary>
        /// <param name="partKey">The part key.</param>
        /// <param name="regionKey">The region key.</param>
        public UseCasePart(object partKey, object regionKey)
            : base(partKey)
        {
            // The region key is required because RegisterView needs it to place the view.
            Guard.ThrowArgumentNullException(regionKey, "regionKey");
            this.regionKey = regionKey;
        }

        /// <summary>
        /// Initializes a new instance of the UseCasePart class.
        /// </summary>
        /// <param name="regionKey">The region key.</param>
        public UseCasePart(object regionKey)
        {
            Guard.ThrowArgumentNullException(regionKey, "regionKey");
            this.regionKey = regionKey;
        }

        internal override void RegisterView(Regions.RegionManager manager, UseCase usecase)
        {
            Guard.ThrowArgumentNullException(manager, "manager");
            Guard.ThrowArgumentNullException(usecase, "usecase");

            // The view is bound by region key, the use case key and this part's key, so the part
            // key must be unique within the use case.
            manager.Add(new Regions.RegionView<TView>(regionKey, usecase.Key, Key));
        }
    }
}
