/*
 * Builds two diagnostic trees for a WPF host. The first holds use cases, their parts, region
 * views, bindings, view models and commands; the second holds regions, their parts and lifetime
 * records. Each tree is an ObjectExtensionCollection in which one descriptor per item type adds
 * computed properties such as Name, ItemType and Kids, and a filter callback decides what is
 * shown. On activation an ActivationAwareDiagnostics observer is registered with the use case
 * manager, so activation changes call back into Refresh, and region changes arrive through
 * IRegionManagerEventHandler. Selecting a node in either tree adorns its matching visuals and
 * fills InfoDetail with code snippets that reach the item through the manager.
 */
namespace This.Modularity.Diagnostics
{
	using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media;
    using System.Windows.Threading;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using This;
    using This.Commands;
    using This.Configuration;
    using This.Data;
    using This.Internal;
    using This.Modularity.Diagnostics;
    using This.Modularity;
    using This.Regions;
    using This.ServiceLocation;
    using This.ViewModels;

	/// <summary>
	/// The attribute ties this view model to the use case key, region key and view type passed to
	/// it.
	/// </summary>
	[UseCasePart(ActivationDiagnosticsUseCaseKeys.ActivationDiagnostics, ActivationDiagnosticsRegionKeys.ActivationDiagnosticsRegion, typeof(ActivationDiagnosticsView))]
	public class ActivationDiagnosticsViewModel : ViewModelBase, IUseCaseActivationAware, IRegionManagerEventHandler
	{
	    /// <summary>
	    /// Wraps a part's view model in a WeakReference so the diagnostic tree does not keep it
	    /// alive; ViewModel turns null once it is collected. GetViewModels is the only place that
	    /// creates one, and it skips null view models.
	    /// </summary>
	    private class PartViewModel
	    {
	        private WeakReference viewModelRef;
			public UseCase UseCase { get; set; }
	        /// <summary>
	        /// Stays null until the ExpandDetails command fills it; the view model node's Kids
	        /// property returns this list.
	        /// </summary>
	        public List<PartViewModelCommand> Commands { get; set; }

	        public PartViewModel(object viewModel)
            {
	            if (viewModel != null)
	            {
		            viewModelRef = new WeakReference(viewModel);
	            }
	        }

	        public object ViewModel
	        {
	            get
	            {
		            if (!viewModelRef.IsAlive)
		            {
			            return null;
		            }

		            return viewModelRef.Target;
	            }
	        }
	    }

	    /// <summary>
	    /// One command found on a view model: a weak reference to the command, the display name
	    /// chosen by GetCommand, and the owning use case, which drives IsRealActive and the
	    /// generated snippets.
	    /// </summary>
	    private class PartViewModelCommand
	    {
	        private WeakReference commandRef;
	        public string Name { get; set; }
	        public UseCase UseCase { get; set; }

	        public PartViewModelCommand(object command)
	        {
		        if (command != null)
		        {
			        commandRef = new WeakReference(command);
		        }
	        }

	        public object Command
	        {
		        get
		        {
			        if (!commandRef.IsAlive)
			        {
				        return null;
			        }

			        return commandRef.Target;
		        }
	        }
	    }

	    /// <summary>
	    /// One region view of a use case part. View is null both for a placeholder built before any
	    /// view exists and for a view that has since been collected.
	    /// </summary>
	    private class PartView
	    {
	        private WeakReference viewRef;

	        public PartView(object view)
	        {
		        if (view != null)
		        {
			        viewRef = new WeakReference(view);
		        }
	        }

	        public object View
	        {
		        get
		        {
			        // The null-conditional covers placeholders built with a null view, whose
			        // viewRef is never assigned.
			        if (!(viewRef?.IsAlive ?? false))
			        {
				        return null;
			        }
			        
			        return viewRef?.Target;
		        }
	        }
	        /// <summary>
	        /// Region is set only for entries that carry a live view; placeholders leave it null.
	        /// </summary>
	        public Region Region { get; set; }
	        /// <summary>
	        /// Stays null until the ExpandDetails command loads it from the live view's element
	        /// tree.
	        /// </summary>
	        public List<PartViewBinding> Bindings { get; set; }
	        public RegionView RegionView { get; set; }
	        public UseCasePart Part { get; set; }
	    }

	    /// <summary>
	    /// One binding found on a view, with the element that carries it; selecting the node adorns
	    /// that element.
	    /// </summary>
	    private class PartViewBinding
	    {
		    public string Name { get; set; }
		    public BindingBase Binding { get; set; }
		    public DependencyObject Element { get; set; }
	    }

	    /// <summary>
	    /// The use case tree bound by the view; RefreshUI replaces its ItemsSource.
	    /// </summary>
	    public ObjectExtensionCollection UICollection { get; private set; }

        /// <summary>
        /// Tab index set from the view; only index 1 (the region tree) has a clipboard export.
        /// </summary>
        public int SelectedTab { get; set; }

        /// <summary>
        /// Wires the commands, builds one descriptor per use case tree item type, then builds the
        /// region tree.
        /// </summary>
        public ActivationDiagnosticsViewModel()
        {
	        // Must exist before any selection arrives, because ClearAdorner iterates it on every
	        // selection change.
	        adornerContexts = new List<Tuple<AdornerLayer, Adorner>>();
			// Each Run registers an execute and a can-execute handler; the two UseCase variants
			// receive the command parameter typed as UseCase.
			CommandBindings
				.Run<UseCase>(DiagnosticsCommands.Activate, this.OnActivateUseCase, this.OnCanActivateUseCase)
				.Run<UseCase>(DiagnosticsCommands.Deactivate, this.OnDeactivateUseCase, this.OnCanDeactivateUseCase)
				.Run(DiagnosticsCommands.ExpandDetails, this.OnShowDetails, this.OnCanShowDetails)
				.Run(DiagnosticsCommands.CopyToClipboard, this.OnCopyToClipboard, this.OnCanCopyToClipboard)
				.Run(DiagnosticsCommands.RunGarbageCollector, this.OnRunGarbageCollector, this.OnCanRunGarbageCollector)
				.Run(ApplicationCommands.Copy, this.OnCopyInfoDetails, this.OnCanCopyInfoDetails)
				;
	        
	        // Every descriptor defines HasError, ItemType, Name and IsRealActive, and all but the
	        // binding one define Kids, so any node answers the same property lookups.
	        ObjectExtensionDescriptor<UseCase> useCaseExtends = new ObjectExtensionDescriptor<UseCase>();
            useCaseExtends.ExtendsWithProperty("HasError", i => this.HasError(i));
	        useCaseExtends.ExtendsWithProperty("Name", i => this.GetHeader(i));
            useCaseExtends.ExtendsWithProperty("ItemType", i => "UseCase");
            useCaseExtends.ExtendsWithChildren("Kids", i => this.GetUseCaseChildren(i));
			// Forced to false while ShowOnlyActiveItems is on; in that mode the filter already
			// hides inactive use cases and parts.
			useCaseExtends.ExtendsWithProperty("IsRealActive", i => !this.ShowOnlyActiveItems && i.IsActive);
			useCaseExtends.ExtendsAsExpandable();

	        ObjectExtensionDescriptor<UseCasePart> usecasePartExtends = new ObjectExtensionDescriptor<UseCasePart>();
            usecasePartExtends.ExtendsWithProperty("HasError", i => this.HasError(i));
            usecasePartExtends.ExtendsWithProperty("ItemType", i => "UseCasePart");
            // For a part keyed "App.Orders.Edit" the name becomes "Part for 'Edit'".
            usecasePartExtends.ExtendsWithProperty("Name", i => $"Part for '{this.GetHeader(i)}'");
            usecasePartExtends.ExtendsWithChildren("Kids", i => this.GetUseCasePartChildren(i));
			usecasePartExtends.ExtendsWithProperty("IsRealActive", i => !this.ShowOnlyActiveItems && i.IsActive);
			usecasePartExtends.ExtendsAsExpandable();

			ObjectExtensionDescriptor<PartView> partExtends = new ObjectExtensionDescriptor<PartView>();
            // Only use cases and parts can report errors; views and everything below them always
            // report false.
            partExtends.ExtendsWithProperty("HasError", i => false);
            partExtends.ExtendsWithProperty("ItemType", i => "View");
            partExtends.ExtendsWithProperty("Name", i => this.GetHeader(i));
            // Bindings is null until ExpandDetails loads it, so a view node starts with no
            // children.
            partExtends.ExtendsWithChildren("Kids", i => i.Bindings);
			// For a view, active means its view object is still alive.
			partExtends.ExtendsWithProperty("IsRealActive", i => !this.ShowOnlyActiveItems && i.View != null);
			partExtends.ExtendsAsExpandable();

            ObjectExtensionDescriptor<PartViewBinding> bindingExtends = new ObjectExtensionDescriptor<PartViewBinding>();
            bindingExtends.ExtendsWithProperty("HasError", i => false);
            bindingExtends.ExtendsWithProperty("ItemType", i => "Binding");
            bindingExtends.ExtendsWithProperty("Name", i => $"{i.Name}");
			// Bindings are never marked active.
			bindingExtends.ExtendsWithProperty("IsRealActive", i => false);
			bindingExtends.ExtendsAsExpandable();

			ObjectExtensionDescriptor<PartViewModel> viewmodelExtends = new ObjectExtensionDescriptor<PartViewModel>();
            viewmodelExtends.ExtendsWithProperty("HasError", i => false);
            viewmodelExtends.ExtendsWithProperty("ItemType", i => "ViewModel");
            // Yields null once the view model has been collected.
            viewmodelExtends.ExtendsWithProperty("Name", i => i?.ViewModel?.GetType()?.Name);
            viewmodelExtends.ExtendsWithChildren("Kids", i => i.Commands);
			viewmodelExtends.ExtendsWithProperty("IsRealActive", i => !this.ShowOnlyActiveItems && i?.UseCase?.IsActive == true);
			viewmodelExtends.ExtendsAsExpandable();

			ObjectExtensionDescriptor<PartViewModelCommand> commandExtends = new ObjectExtensionDescriptor<PartViewModelCommand>();
            commandExtends.ExtendsWithProperty("HasError", i => false);
            commandExtends.ExtendsWithProperty("Name", i => i.Name);
            commandExtends.ExtendsWithProperty("ItemType", i => "ViewModelCommand");
            // Commands are leaves.
            commandExtends.ExtendsWithChildren("Kids", i => null);
			commandExtends.ExtendsWithProperty("IsRealActive", i => !this.ShowOnlyActiveItems && i?.UseCase?.IsActive == true);
			commandExtends.ExtendsAsExpandable();

			ObjectExtensionCollection collection = new ObjectExtensionCollection();
            collection.ExtendsWith(useCaseExtends);
            collection.ExtendsWith(usecasePartExtends);
            collection.ExtendsWith(partExtends);
            collection.ExtendsWith(bindingExtends);
            collection.ExtendsWith(viewmodelExtends);
            collection.ExtendsWith(commandExtends);
            // Expansion is tracked per node as a tree and every node auto-expands; OnShowDetails
            // uses this editor to collapse and re-expand a node.
            itemExpander = collection.ExpandedChanged()
		        .WithTree()
		        .AutoExpand(i => true)
		        .Editor();
            // OnFilter decides per item whether it appears.
            collection.Filter(OnFilter);
            // The selector records the current selection; OnCanShowDetails and OnShowDetails read
            // it.
            itemSelector = collection.SelectionChanged(OnSelectionChanged).Editor();

            this.UICollection = collection;
            
            // Builds the region tree; its ItemsSource stays empty until OnActivateRegions.
            this.InitRegions();
        }
     
		#region InfoDetail Property

		/// <summary>
		/// Holds the snippet text for the selected item; null disables the Copy command.
		/// </summary>
		private string infoDetail;

		/// <summary>
		/// Gets or sets string value for InfoDetail
		/// </summary>
		public string InfoDetail
		{
			get { return this.infoDetail; }
			set
			{
				this.infoDetail = value;
				this.RaisePropertyChanged(nameof(InfoDetail));
			}
		}
		#endregion

		#region ShowPartsInTree Property

		/// <summary>
        ///	Gets or sets the value indicating that items which are parts should show in tree or not
		/// </summary>
		public bool ShowPartsInTree
		{
			// Read from and written to DiagnosticsSettings.Default instead of a field.
			get => DiagnosticsSettings.Default.ShowPartsInTree;
            set
            {
                DiagnosticsSettings.Default.ShowPartsInTree = value;
                RaisePropertyChanged(nameof(ShowPartsInTree));
                // RefreshUI reloads ItemsSource so OnFilter runs again against the new setting.
                this.RefreshUI();
            }
        }
		#endregion

		#region ShowRegionViewInTree Property

		/// <summary>
        ///	Gets or sets the value indicating that region views should show in tree or not
		/// </summary>
		public bool ShowRegionViewInTree
		{
			// Read from and written to DiagnosticsSettings.Default; it controls whether PartView
			// nodes pass OnFilter.
			get => DiagnosticsSettings.Default.ShowRegionViewInTree;
            set
            {
                DiagnosticsSettings.Default.ShowRegionViewInTree = value;
                RaisePropertyChanged(nameof(ShowRegionViewInTree));
                this.RefreshUI();
            }
        }
		#endregion

		#region ShowOnlyActiveItems Property

		/// <summary>
        ///	Gets or sets the value indicating that only showing active items
		/// </summary>
		public bool ShowOnlyActiveItems
		{
			// Read from and written to DiagnosticsSettings.Default; besides filtering, it also
			// changes IsRealActive and the view header text.
			get => DiagnosticsSettings.Default.ShowOnlyActiveItems;
            set
            {
                DiagnosticsSettings.Default.ShowOnlyActiveItems = value;
                RaisePropertyChanged(nameof(ShowOnlyActiveItems));
                this.RefreshUI();
            }
        }
		#endregion

		#region ShowOnlyErrorItems Property

		/// <summary>
		/// Kept in a plain field, unlike the other display switches, which live in
		/// DiagnosticsSettings.
		/// </summary>
		private bool showOnlyErrorItems;

		/// <summary>
        ///	Gets or sets the value indicating that only showing error items
		/// </summary>
		public bool ShowOnlyErrorItems
		{
			get { return this.showOnlyErrorItems; }
            set
            {
                this.showOnlyErrorItems = value;
                RaisePropertyChanged(nameof(ShowOnlyErrorItems));
                this.RefreshUI();
            }
		}
		#endregion

		#region ActivationAware Property

		/// <summary>
		/// The observer registered with the use case manager; OnActivate replaces it and
		/// OnDeactivate clears it.
		/// </summary>
		private ActivationAwareDiagnostics activationAware;
		/// <summary>
		/// Gets or sets ActivationAware value for ActivationAware
		/// </summary>
		public ActivationAwareDiagnostics ActivationAware
		{
			get { return this.activationAware; }
			set { this.SetProperty(value, ref this.activationAware, nameof(ActivationAware)); }
		}
		#endregion

		#region FilterText Property

		private string filterText;
		/// <summary>
		/// Selection and expansion editors for the use case tree (item) and the region tree
		/// (region).
		/// </summary>
		private ISelectEditor<object> itemSelector;
		private IExpandEditor<object> itemExpander;
		private ISelectEditor<object> regionSelector;
		private IExpandEditor<object> regionExpander;

		/// <summary>
		/// Gets or sets FilterText value for FilterText
		/// </summary>
		public string FilterText
		{
			get { return this.filterText; }
			set
			{
				this.SetProperty(value, ref this.filterText, nameof(filterText));
				// Refresh runs the filter again, so the text applies at once without reloading
				// ItemsSource.
				this.UICollection?.Refresh();
			}
		}
		#endregion

		/// <summary>
		/// The parameter of the diagnostics use case; GetUseCaseChildren leaves out any child use
		/// case whose key equals it.
		/// </summary>
		private object ignoreUseCase = null;

        /// <summary>
        /// Stores the ignore key, swaps any earlier observer for a new one, fills both trees, then
        /// subscribes to region events.
        /// </summary>
        protected override void OnActivate(UseCasePart part)
        {
	        base.OnActivate(part);
            
	        this.ignoreUseCase = part.UseCase.Parameter;

			UseCaseManager manager = part.UseCase.Manager;
            // Dropping the earlier observer from itself and from the manager keeps a repeated
            // activation from leaving a stale observer registered.
            if (this.ActivationAware != null)
            {
	            this.ActivationAware.UnregisterObserver(this);
            }

            if (this.ActivationAware != null)
            {
                manager.UnregisterActivationObserver(this.ActivationAware);
            }

            this.ActivationAware = new ActivationAwareDiagnostics();
            this.ActivationAware.RegisterObserver(this);
            manager.RegisterActivationObserver(this.ActivationAware);

            // RefreshUI reaches the manager through CurrentPart; without a manager the tree is
            // emptied.
            RefreshUI();

            this.OnActivateRegions(part);

            manager.RegionManager.RegisterEventHandler(this);
        }

        /// <summary>
        /// Mirrors OnActivate: removes adorners, forgets the ignore key, unregisters the observer
        /// in both directions, unsubscribes from region events and empties the region tree.
        /// </summary>
        protected override void OnDeactivate(UseCasePart part)
        {
	        base.OnDeactivate(part);
            
	        // Adorners sit in other windows' adorner layers, so without this step the highlight
	        // rectangles would remain on those views.
	        this.ClearAdorner();

	        this.ignoreUseCase = null;

			UseCaseManager manager = part.UseCase.Manager;
            if (this.ActivationAware != null)
            {
	            this.ActivationAware.UnregisterObserver(this);
            }

            if (this.ActivationAware != null)
            {
                manager.UnregisterActivationObserver(this.ActivationAware);
            }

            this.ActivationAware = null;

            manager.RegionManager.UnregisterEventHandler(this);

            this.OnDeactivateRegions(part);
        }

        /// <summary>
        /// Shared by both trees. The first chain clears the old highlights and adorns the visuals
        /// of the new item; the second sets InfoDetail. Region items and bindings get highlights
        /// but no InfoDetail.
        /// </summary>
        private void OnSelectionChanged(SelectionArgs<object> selection)
        {
	        this.ClearAdorner();

	        if (selection.SelectedItem is PartView partView)
	        {
		        GetVisualsForView(partView).ForEach(v => SetAdorner(v));
	        }
	        else if (selection.SelectedItem is Region viewRegion)
	        {
		        GetVisualsForView(viewRegion).ForEach(v => SetAdorner(v));
	        }
	        else if (selection.SelectedItem is RegionPart part)
	        {
		        GetVisualsForView(part).ForEach(v => SetAdorner(v));
	        }
	        else if (selection.SelectedItem is PartViewBinding partView2 && partView2.Element is UIElement uiUpView2)
	        {
		        SetAdorner(uiUpView2);
	        }
	        else if (selection.SelectedItem is PartViewModelCommand partViewModelCommand)
	        {
		        GetVisualsForCommand(partViewModelCommand).ForEach(v => SetAdorner(v));
	        }
	        else if (selection.SelectedItem is PartViewModel partViewModel)
	        {
		        GetVisualsForViewModel(partViewModel).ForEach(v => SetAdorner(v));
	        }
	        else if (selection.SelectedItem is UseCase useCase)
	        {
		        // A use case highlights every view whose DataContext is one of its parts' view
		        // models.
		        GetVisualsForUseCase(useCase, selection.SelectedExtendedItem).ForEach(view => SetAdorner(view));
	        }

	        // Runs independently of the adorner chain above, so both effects apply to one
	        // selection.
	        if (selection.SelectedItem is UseCase titem)
	        {
		        this.InfoDetail = GetInfoDetailForUseCase(titem);
	        }
	        else if (selection.SelectedItem is PartViewModel pvm)
	        {
		        this.InfoDetail = GetInfoDetailForViewModel(pvm);
	        }
	        else if (selection.SelectedItem is PartViewModelCommand pvmc)
	        {
		        this.InfoDetail = GetInfoDetailForCommand(pvmc);
	        }
	        else if (selection.SelectedItem is PartView pview)
	        {
		        this.InfoDetail = GetInfoDetailForView(pview);
	        }
	        else
	        {
		        // Clearing InfoDetail disables Copy through OnCanCopyInfoDetails.
		        this.InfoDetail = null;
		    }
        }
        
        /// <summary>
        /// Allowed only for an inactive use case whose parent is missing or active, so a child
        /// under an inactive parent cannot be activated here. A null use case gives false, because
        /// null?.IsActive == false is false.
        /// </summary>
        private bool OnCanActivateUseCase(UseCase usecase)
        {
	        return usecase?.IsActive == false && (usecase.Parent == null || usecase.Parent.IsActive);
        }
        
        private void OnActivateUseCase(UseCase usecase)
        {
	        // Checks the state again, because it may have changed between CanExecute and Execute.
	        if (usecase?.IsActive == false)
	        {
		        usecase.Activate();
	        }
        }

        /// <summary>
        /// A null use case gives false.
        /// </summary>
        private bool OnCanDeactivateUseCase(UseCase usecase)
        {
	        return usecase?.IsActive == true;
        }

        private void OnDeactivateUseCase(UseCase usecase)
        {
	        if (usecase?.IsActive == true)
	        {
		        usecase.Deactivate();
	        }
        }

        /// <summary>
        /// Copy is enabled whenever a snippet exists, even an empty one.
        /// </summary>
        private bool OnCanCopyInfoDetails()
        {
	        return this.InfoDetail is not null;
        }
        
        private void OnCopyInfoDetails()
        {
	        if (!this.OnCanCopyInfoDetails())
	        {
		        return;
	        }
	        
	        Clipboard.SetText(this.InfoDetail);
        }

        /// <summary>
        /// Only views and view models load children on demand, so only they can expand details.
        /// </summary>
        private bool OnCanShowDetails()
        {
	        if (this.itemSelector?.SelectedItem is PartView)
	        {
		        return true;
	        }
	        
	        if (this.itemSelector?.SelectedItem is PartViewModel)
	        {
		        return true;
	        }

	        return false;
        }

		/// <summary>
		/// Loads the bindings or commands of the selected node. It collapses the node, fills the
		/// list, refreshes Kids and expands the node again so the new children show.
		/// </summary>
		private void OnShowDetails()
        {
	        if (this.itemSelector == null)
	        {
		        return;
	        }

	        this.itemExpander?.SetValue(this.itemSelector.SelectedExtendedItem, false);
	        if (this.itemSelector.SelectedItem is PartView view)
	        {
				// Bindings come from the live view; GetBindings returns null once the view is
				// collected.
				view.Bindings = GetBindings(view.View);
	        }
	        if (this.itemSelector.SelectedItem is PartViewModel viewmodel)
	        {
		        // For a view model that is not a ViewModelBase, GetViewModelCommands returns null,
		        // and the null-conditional leaves Commands null.
		        viewmodel.Commands = this.GetViewModelCommands(viewmodel.UseCase, viewmodel.ViewModel)?.ToList();
	        }

	        this.itemSelector.SelectedExtendedItem.RefreshProperty("Kids");
	        this.itemExpander?.SetValue(this.itemSelector.SelectedExtendedItem, true);
        }

        private bool OnCanCopyToClipboard()
        {
	        return true;
        }

        private void OnCopyToClipboard()
        {
	        if (!this.OnCanCopyToClipboard())
	        {
		        return;
	        }

	        // Only the region tab (index 1) has an export; on any other tab the command does
	        // nothing.
	        if (this.SelectedTab == 1)
	        {
		        this.OnCopyToClipboardRegions();
	        }
        }
        
        private bool OnCanRunGarbageCollector()
        {
	        return true;
        }

        private void OnRunGarbageCollector()
        {
	        if (!this.OnCanRunGarbageCollector())
	        {
		        return;
	        }

	        // WaitForPendingFinalizers after Collect lets released objects finish before the
	        // region manager collects and the headers are rebuilt, so weak references to them read
	        // as dead.
	        GC.Collect();
	        GC.WaitForPendingFinalizers();

	        this.OnRefreshRegions();
        }

        /// <summary>
        /// Sets ItemsSource to the manager's root use case, which rebuilds the whole tree and
        /// applies the filters again; with no manager the tree is emptied.
        /// </summary>
        private void RefreshUI()
        {
	        UseCaseManager manager = this.CurrentPart?.UseCase?.Manager;
	        
	        if (manager == null)
	        {
		        UICollection.ItemsSource = null;
		        return;
	        }
	        
	        // AsEnumerable turns the single root use case into a one-item sequence.
	        this.UICollection.ItemsSource = manager?.UseCase?.AsEnumerable();
        }
        
        /// <summary>
        /// Called from the activation observer. With ShowOnlyActiveItems the set of visible items
        /// changes, so the whole tree is reloaded at ApplicationIdle priority. Otherwise only the
        /// filter is run again and the node of the changed use case has Kids and IsRealActive
        /// re-read. Both paths are posted to the current thread's dispatcher, not run inline.
        /// </summary>
        private void Refresh(UseCase usecase)
        {
	        if (this.ShowOnlyActiveItems)
	        {
		        Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
		        {
			        this.RefreshUI();
		        }), DispatcherPriority.ApplicationIdle);
	        }
	        else
	        {
		        Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
		        {
			        this.UICollection.Refresh();
			        // FindUseCase searches the extension tree depth first; a use case not in the
			        // visible tree leaves nothing to refresh.
			        IObjectExtension extension = this.FindUseCase(usecase, UICollection);
			        if (extension != null)
			        {
				        extension.RefreshProperty("Kids");
				        extension.RefreshProperty("IsRealActive");
			        }
		        }));
	        }
        }

        /// <summary>
        /// Each adorner is stored with the layer it was added to, so ClearAdorner removes it from
        /// that same layer.
        /// </summary>
        private List<Tuple<AdornerLayer, Adorner>> adornerContexts;

        /// <summary>
        /// Skips null visuals and visuals without an adorner layer above them, in which case
        /// GetAdornerLayer returns null.
        /// </summary>
        private void SetAdorner(UIElement visual)
        {
	        if (visual == null)
	        {
		        return;
	        }

	        AdornerLayer layer = AdornerLayer.GetAdornerLayer(visual);
	        if (layer == null)
	        {
		        return;
	        }
	        
	        var adorner = new ActivationElementAdorner(visual);
	        layer.Add(adorner);
	        adornerContexts.Add(new Tuple<AdornerLayer, Adorner>(layer, adorner));
        }
        
        /// <summary>
        /// Removes every adorner added since the last clear and empties the list.
        /// </summary>
        private void ClearAdorner()
        {
	        foreach (var item in this.adornerContexts)
	        {
		        item.Item1.Remove(item.Item2);
	        }
	        
	        this.adornerContexts.Clear();
        }
		#region IUseCaseActivationAware Interface
		/// <summary>
		/// UICollection is checked first so callbacks do nothing until the tree has been built.
		/// </summary>
		void IUseCaseActivationAware.Activate(UseCase usecase)
        {
	        if (this.UICollection != null)
	        {
		        this.Refresh(usecase);
	        }
        }

        void IUseCaseActivationAware.Deactivate(UseCase usecase)
        {
	        if (this.UICollection != null)
	        {
		        this.Refresh(usecase);
	        }
        }

        /// <summary>
        /// Never blocks deactivation of a use case or a part.
        /// </summary>
        bool IUseCaseActivationAware.CanDeactivate(UseCase usecase)
        {
	        return true;
        }

        /// <summary>
        /// Part level notifications need no tree update.
        /// </summary>
        void IUseCaseActivationAware.ActivatePart(UseCasePart part)
        {
        }

        void IUseCaseActivationAware.DeactivatePart(UseCasePart part)
        {
        }

        bool IUseCaseActivationAware.CanDeactivatePart(UseCasePart part)
        {
	        return true;
        }
		#endregion

		#region Handling

		#region Display Header

		/// <summary>
		/// Keeps the last segment of the dotted key: "App.Orders.Edit" gives "Edit", and a key
		/// without a dot is returned whole.
		/// </summary>
		private string GetHeader(UseCasePart part)
        {
	        return part.Key.ToString().Split('.').LastOrDefault();
        }

		public string GetHeader(UseCase usecase)
		{
			// A key Orders restricted to region Main is shown as "Orders (Main)".
			return usecase.RestrictToRegionKey == null ? usecase.Key.ToString() : $"{usecase.Key.ToString()} ({usecase.RestrictToRegionKey})";
		}

        private string GetHeader(PartView partView)
        {
	        if (partView == null)
	        {
		        return string.Empty;
	        }

	        // " (created)" marks a live view only while ShowOnlyActiveItems is off, giving for
	        // example "OrderView - MainRegion (created)".
	        string extraText = !this.ShowOnlyActiveItems && partView.View != null ? " (created)" : string.Empty;

	        return $"{partView.RegionView.ViewType.Name} - {partView.RegionView.RegionKey}{extraText}";
        }

		#endregion

		#region Filter & Search...
		/// <summary>
		/// Use cases and parts have their own rules, and PartView visibility follows
		/// ShowRegionViewInTree only. Bindings, view models and commands need ShowPartsInTree; any
		/// other type is hidden.
		/// </summary>
		private bool OnFilter(IObjectExtension extension, object item)
        {
	        if (item is UseCase usecase)
	        {
		        return this.OnFilter(extension, usecase);
	        }

	        if (item is UseCasePart part)
	        {
		        return this.OnFilter(part);
	        }

	        if (item is PartView)
	        {
		        return this.ShowRegionViewInTree;
	        }
	        
	        if (item is PartView && this.ShowPartsInTree)
	        {
		        return true;
	        }
	        
	        if (item is PartViewBinding && this.ShowPartsInTree)
	        {
		        return true;
	        }
	        
	        if (item is PartViewModel && this.ShowPartsInTree)
	        {
		        return true;
	        }
	        
	        if (item is PartViewModelCommand && this.ShowPartsInTree)
	        {
		        return true;
	        }

	        return false;
        }
        
        /// <summary>
        /// With ShowOnlyActiveItems an inactive use case is hidden at once; otherwise DownFilter
        /// applies the error and text rules to its whole subtree.
        /// </summary>
        private bool OnFilter(IObjectExtension extension, UseCase usecase)
        {
	        if (this.ShowOnlyActiveItems)
	        {
		        if (!usecase.IsActive)
		        {
			        return false;
		        }
		    }
	        
	        return this.DownFilter(usecase);
        }

        /// <summary>
        /// Parts are hidden entirely when ShowPartsInTree is off; otherwise the active, error and
        /// text rules apply in that order.
        /// </summary>
        private bool OnFilter(UseCasePart part)
        {
	        if (!this.ShowPartsInTree)
	        {
		        return false;
	        }
	       
	        if (this.ShowOnlyActiveItems)
	        {
		        if (!part.IsActive)
		        {
			        return false;
		        }
	        }
	        
	        if (this.ShowOnlyErrorItems)
	        {
		        return this.HasError(part) && OnFilterSearch(part);
	        }

	        return OnFilterSearch(part);
        }

        /// <summary>
        /// Case-insensitive substring match through ToUpper: filter "ord" matches "OrderView". An
        /// empty filter or an empty text counts as a match.
        /// </summary>
        private bool OnFilterText(string text)
        {
	        if (string.IsNullOrEmpty(this.FilterText))
	        {
		        return true;
	        }
	        
	        if (string.IsNullOrEmpty(text))
	        {
		        return true;
	        }

	        return text.ToUpper().Contains(this.FilterText.ToUpper());
        }
		#endregion

		#region IUseCase...		
		/// <summary>
		/// Both conditions must hold. With the error filter on and no text, the result depends only
		/// on DownErrors; with neither set, every use case passes.
		/// </summary>
		private bool DownFilter(UseCase usecase)
        {
	        bool resultShowOnlyErrs = true;

	        if (this.ShowOnlyErrorItems)
	        {
		        resultShowOnlyErrs = this.DownErrors(usecase);
	        }
	        
	        bool resultFindTextInNames = string.IsNullOrEmpty(this.FilterText);

	        if (!string.IsNullOrEmpty(this.FilterText))
	        {
		        resultFindTextInNames = this.DownFilterSearch(usecase);
	        }

	        return resultShowOnlyErrs && resultFindTextInNames;
        }

        /// <summary>
        /// True when the use case or any descendant has an error, so the ancestors of a failing use
        /// case stay visible.
        /// </summary>
        private bool DownErrors(UseCase usecase)
        {
	        if (this.ShowOnlyErrorItems)
	        {
		        if (this.HasError(usecase))
		        {
			        return true;
		        }
	        }
	        
	        foreach (var item in usecase.Children)
	        {
		        if (this.DownErrors(item))
				{
					return true;
				}
	        }

	        return false;
        }
		#endregion
		#region ... Search
        /// <summary>
        /// A part matches on its key or on any region view text "ViewType - RegionKey". Here
        /// ViewType is the Type's ToString, which includes the namespace, unlike the header, which
        /// uses only Name.
        /// </summary>
        private bool OnFilterSearch(UseCasePart part)
        {
	        if (string.IsNullOrEmpty(this.FilterText))
	        {
		        return true;
	        }

	        if (this.OnFilterText(part.Key.ToString()))
	        {
		        return true;
	        }

	        IEnumerable<PartView> views = GetRegionViews(part)?.OfType<PartView>();
	        if (views != null && views.Any())
	        {
		        foreach (var subitem in views)
		        {
			        if (this.OnFilterText($"{subitem.RegionView.ViewType} - {subitem.RegionView.RegionKey}"))
			        {
				        return true;
			        }
		        }
	        }
	        
	        return false;
        }

        /// <summary>
        /// Checks the key, then each part, then each child recursively, and returns on the first
        /// match.
        /// </summary>
        private bool DownFilterSearch(UseCase usecase)
        {
	        if (this.OnFilterText(usecase.Key.ToString()))
	        {
		        return true;
	        }
	        
	        foreach (var item in usecase.Parts)
	        {
		        if (this.OnFilterSearch(item))
		        {
			        return true;
		        }
	        }
	        
	        foreach (var item in usecase.Children)
	        {
		        if (this.DownFilterSearch(item))
				{
					return true;
				}
	        }

	        return false;
        }
		#endregion
		#endregion

		#region Errors

		/// <summary>
		/// A use case with no parts counts as an error; otherwise it has one when any of its parts
		/// does.
		/// </summary>
		private bool HasError(UseCase item)
        {
	        if (!item.Parts.Any())
	        {
		        return true;
	        }

	        return item.Parts.Any(p => this.HasError(p));
        }

        /// <summary>
        /// A part has an error when GetRegionViews returns null, that is, when there is no region
        /// manager or no region view is found for it.
        /// </summary>
        private bool HasError(UseCasePart item)
        {
	        var views = this.GetRegionViews(item);
	        if (views == null)
	        {
		        return true;
	        }

	        return !views.Any();
        }
		#endregion

		#region Organize
		/// <summary>
		/// A single part is flattened: its views and view models appear directly under the use
		/// case. With zero or several parts, the parts themselves are listed. Child use cases
		/// follow, and null is returned instead of an empty list.
		/// </summary>
		public List<object> GetUseCaseChildren(UseCase item)
        {
	        List<object> items = new List<object>();
	        if (item.Parts.Count == 1)
	        {
		        items.AddRange(item.Parts.SelectMany(p => this.GetUseCasePartChildren(p)));
	        }
	        else
	        {
		        items.AddRange(item.Parts);
	        }

	        // A child whose key equals ignoreUseCase is skipped; with no ignore key, every child
	        // is kept.
	        items.AddRange(item.Children.Where(u => this.ignoreUseCase == null || !u.Key.Equals(this.ignoreUseCase)));

	        if (!items.Any())
	        {
		        return null;
	        }

	        return items;
        }

        /// <summary>
        /// Views come first, then view models; the result is always a list, possibly empty.
        /// </summary>
        private IEnumerable<object> GetUseCasePartChildren(UseCasePart part)
        {
	        List<object> items = new List<object>();

	        IEnumerable<PartView> views = this.GetRegionViews(part);
	        if (views != null)
	        {
		        items.AddRange(views);
	        }
	        
	        IEnumerable<PartViewModel> viewModels = this.GetViewModels(part);
	        if (viewModels != null)
	        {
		        items.AddRange(viewModels);
	        }

	        return items;
        }

        /// <summary>
        /// Yields at most one entry, and only for a part of an active use case that has a manager
        /// and a non-null view model.
        /// </summary>
        private IEnumerable<PartViewModel> GetViewModels(UseCasePart item)
        {
	        if (item == null || item.UseCase == null || item.UseCase.IsActive == false || item.UseCase.Manager == null)
	        {
		        yield break;
	        }

			object viewModel = item.ViewModel;
			if (viewModel == null)
			{
				yield break;
			}

			yield return new PartViewModel(viewModel)
			{
				UseCase = item.UseCase
			};
		}

		/// <summary>
		/// Collects commands from both CommandBindings and Commands of a ViewModelBase, dropping
		/// entries without a command; returns null for any other view model.
		/// </summary>
		private IEnumerable<PartViewModelCommand> GetViewModelCommands(UseCase usecase, object viewmodel)
        {
	        if (usecase == null || !(viewmodel is ViewModelBase))
	        {
		        return null;
	        }

	        List<PartViewModelCommand> items = null;

			if (viewmodel is ViewModelBase vm)
	        {
		        items = new List<PartViewModelCommand>();
		        items.AddRange(vm.CommandBindings.Select(b => GetCommand(b, usecase)).Where(b => b != null));
		        items.AddRange(vm.Commands.Select(b => GetCommand(b, usecase)).Where(b => b != null));
	        }

	        return items;
        }

        /// <summary>
        /// Returns null, not an empty sequence, when there is no manager or no view. HasError reads
        /// null as an error, and other callers substitute an empty list.
        /// </summary>
        private IEnumerable<PartView> GetRegionViews(UseCasePart item)
		{
			if (item.UseCase == null || item.UseCase.Manager == null || item.UseCase.Manager.RegionManager == null)
			{
				return null;
			}

			var items = item.UseCase.Manager.RegionManager.FindRegionViews(item).SelectMany(r => this.GetRegionViewDetails(item, r)).ToList();
			if (!items.Any())
			{
				return null;
			}

			return items;
        }

        /// <summary>
        /// Expands one RegionView into entries. An inactive use case or a missing manager gives one
        /// placeholder without a view. Otherwise there is one entry per live region part in the
        /// same region, falling back to the placeholder, so each region view yields at least one
        /// entry.
        /// </summary>
        private IEnumerable<PartView> GetRegionViewDetails(UseCasePart part, RegionView regionView)
        {
			var manager = part?.UseCase?.Manager?.RegionManager;
			PartView parentDefault = new PartView(null)
	        {
				Part = part,
				RegionView = regionView,
	        };
			
			if (manager == null || part?.UseCase?.IsActive != true)
			{
				return parentDefault.AsEnumerable();
			}

			// Matching the region key keeps views of this part that sit in other regions from
			// appearing under this RegionView.
			var items = manager.FindRegionParts(part).Where(p => p.View != null).Where(p => p.Region.Key.Equals(regionView.RegionKey)).ToList();
			if (items.Any())
			{
				return items.Select(p => new PartView(p.View)
				{
					RegionView = regionView,
					Part = part,
					Region = p.Region,
					Bindings = null,
				}).ToList();
			}

			return parentDefault.AsEnumerable();
		}

		/// <summary>
		/// A binding without a command gives null, which GetViewModelCommands filters out.
		/// </summary>
		private PartViewModelCommand GetCommand(CommandBinding binding, UseCase usecase)
        {
	        if (binding == null || binding.Command == null)
	        {
		        return null;
	        }

	        return GetCommand(binding.Command, usecase);
        }
        
		/// <summary>
		/// Picks the display name: a routed command uses its static property name on the owner
		/// type, a headered command uses its Header, and any other command uses its type name.
		/// </summary>
		private PartViewModelCommand GetCommand(ICommand command, UseCase usecase)
		{
			if (command == null)
	        {
		        return null;
	        }

			if (command is RoutedCommand routedCommand)
			{
				return new PartViewModelCommand(routedCommand)
				{
					Name = GetDetailCommandName(routedCommand),
					UseCase = usecase,
				};
			}

			if (command is HeaderedCommand headeredCommand)
			{
				return new PartViewModelCommand(headeredCommand)
				{
					Name = headeredCommand.Header,
					UseCase = usecase,
				};
			}

	        return new PartViewModelCommand(command)
	        {
		        Name = command.GetType().Name,
		        UseCase = usecase,
	        };
        }

        /// <summary>
        /// Yields one PartViewBinding per binding found in the view's element tree, or null when
        /// the view is gone.
        /// </summary>
        private List<PartViewBinding> GetBindings(object view)
		{
			if (view == null)
			{
				return null;
			}

			return DependencyObjectHelper.GetBindingsRecursive(view as DependencyObject).Select(b => new PartViewBinding()
			{
				Binding = b.Binding,
				Name = this.GetBindingName(b.Binding),
				Element = b.Element,
			}).ToList();
        }

		/// <summary>
		/// A Binding is named by its path, for example "Customer.Name"; any other binding type by
		/// its type name.
		/// </summary>
		private string GetBindingName(BindingBase binding)
        {
	        if (binding is Binding databinding)
	        {
		        return databinding.Path?.Path;
	        }
	        
	        return binding.GetType().Name;
        }
        /// <summary>
        /// Depth-first search matching the source item by reference; returns null when the use case
        /// is not in the tree.
        /// </summary>
        private IObjectExtension FindUseCase(UseCase usecase, IEnumerable<IObjectExtension> collection)
        {
	        if (collection == null)
	        {
		        return null;
	        }
	        
	        foreach (var item in collection)
	        {
		        if (item.GetSourceItem() == usecase)
		        {
			        return item;
		        }
		        
		        IObjectExtension extension = this.FindUseCase(usecase, item.GetChildren());
		        if (extension != null)
		        {
			        return extension;
		        }
	        }

	        return null;
        }
        		
        /// <summary>
        /// Yields the view only when it is alive and a UIElement.
        /// </summary>
        private IEnumerable<UIElement> GetVisualsForView(PartView view)
        {
	        if (view != null)
	        {
		        if (view.View is UIElement uiUpView)
		        {
			        yield return uiUpView;
		        }
	        }
        }

        /// <summary>
        /// Yields every live region part view of the region that is a UIElement.
        /// </summary>
        private IEnumerable<UIElement> GetVisualsForView(Region region)
        {
	        foreach (var item in region.RegionsParts.Where(r => r.View != null).Select(r => r.View).OfType<UIElement>())
	        {
		        yield return item;
	        }
        }

        private IEnumerable<UIElement> GetVisualsForView(RegionPart part)
        {
	        if (part != null)
	        {
		        if (part.View is UIElement uiUpView)
		        {
			        yield return uiUpView;
		        }
	        }
        }

        /// <summary>
        /// Collects the live views of all parts of the command's use case, then walks their visual
        /// trees for ButtonBase elements bound to the same command instance. Elements of any other
        /// type are not matched.
        /// </summary>
        private IEnumerable<UIElement> GetVisualsForCommand(PartViewModelCommand command)
        {
	        if (command != null)
	        {
		        if (command.Command == null)
		        {
			        yield break;
		        }

		        if (command.UseCase == null)
		        {
			        yield break;
		        }

		        // GetRegionViews can return null, so an empty list is substituted before
		        // flattening.
		        var items = command.UseCase.Parts.SelectMany(p => this.GetRegionViews(p) ?? new List<PartView>()).Where(c => c.View != null).Select(p => p.View).OfType<DependencyObject>().ToList();

                List<UIElement> elements = new List<UIElement>();
                items.ForEach(v => GetVisualsForCommandRecursive(v, command.Command, elements));
                foreach (var item in elements)
                {
	                yield return item;
                }
	        }
        }

        /// <summary>
        /// Matches views whose DataContext is the same view model instance; only FrameworkElements
        /// are considered, since DataContext lives there.
        /// </summary>
        private IEnumerable<UIElement> GetVisualsForViewModel(PartViewModel partViewModel)
        {
	        if (partViewModel != null)
	        {
		        if (partViewModel.ViewModel == null)
		        {
			        yield break;
		        }

		        var items = partViewModel.UseCase.Parts.SelectMany(p => this.GetRegionViews(p) ?? new List<PartView>()).Where(c => c.View != null).Select(p => p.View).OfType<FrameworkElement>().Where(v => v.DataContext == partViewModel.ViewModel).ToList();

		        foreach (var item in items)
		        {
			        yield return item;
		        }
	        }
        }

        /// <summary>
        /// With no extension node nothing is yielded; otherwise the views of all the use case's
        /// view models are gathered.
        /// </summary>
        private IEnumerable<UIElement> GetVisualsForUseCase(UseCase usecase, IObjectExtension extension)
        {
	        if (usecase != null)
	        {
		        if (extension == null)
		        {
			        yield break;
		        }

		        var items = usecase.Parts.SelectMany(p => this.GetViewModels(p)).SelectMany(v => this.GetVisualsForViewModel(v)).ToList();

		        foreach (var item in items)
		        {
			        yield return item;
		        }
	        }
        }

        /// <summary>
        /// Visits the whole visual subtree, including a matching button's own children, and appends
        /// matches to the shared list.
        /// </summary>
        private static void GetVisualsForCommandRecursive(DependencyObject dObj, object command, List<UIElement> items)
        {
	        if (dObj is ButtonBase button)
	        {
		        if (button.Command == command)
		        {
			        items.Add(button);
		        }
	        }

	        var childrenCount = VisualTreeHelper.GetChildrenCount(dObj);
	        if (childrenCount > 0)
	        {
		        for (int i = 0; i < childrenCount; i++)
		        {
			        GetVisualsForCommandRecursive(VisualTreeHelper.GetChild(dObj, i), command, items);
		        }
	        }
        }

        /// <summary>
        /// For an enum key App.Keys.Orders this yields "var usecase =
        /// manager.Descendant(App.Keys.Orders);".
        /// </summary>
        private static string GetInfoDetailForUseCase(UseCase usecase)
        {
	        string text = string.Empty;

	        text += "var usecase = manager.Descendant(" + GetUseCaseKeyName(usecase) + ");" + "\n";
	        return text;
        }

        /// <summary>
        /// Lists the type and key with their assemblies, then one lookup per manager and use case
        /// API. Returns an empty string when the view model has been collected or has no use case.
        /// </summary>
        private static string GetInfoDetailForViewModel(PartViewModel viewmodel)
        {
	        string text = string.Empty;

	        if (viewmodel.ViewModel != null && viewmodel.UseCase != null)
	        {
		        text += $"Type:\n{GetTypeWithAssembly(viewmodel.ViewModel.GetType())}\nKey:\n{GetUseCaseKeyNameWithAssembly(viewmodel.UseCase)}" + "\n\n";
		        var usecasename = GetUseCaseKeyName(viewmodel.UseCase);
		        var vmtype = viewmodel.ViewModel.GetType().FullName;
		        
		        text += $"var viewmodel = manager.ViewModel<{vmtype}>({usecasename});" + "\n";
		        text += $"var viewmodels = manager.ViewModels<{vmtype}>({usecasename});" + "\n";
		        text += "var viewmodel = usecase.ViewModel<" + vmtype + ">();" + "\n";
		        text += "var viewmodels = usecase.ViewModels<" + vmtype + ">();" + "\n";
		        text += $"var viewmodel = await manager.ViewModelAndWaitUntilReady<{vmtype}>({usecasename});" + "\n";
	        }

	        return text;
        }
        /// <summary>
        /// GetCommandName falls back to "&lt;command&gt;" when no owning static property is found.
        /// </summary>
        private static string GetInfoDetailForCommand(PartViewModelCommand command)
        {
	        string text = string.Empty;

	        if (command.Command != null && command.UseCase != null)
	        {
		        text += $"manager.ExecuteCommand({GetUseCaseKeyName(command.UseCase)}, {GetCommandName(command)});" + "\n";
	        }

	        return text;
        }

        /// <summary>
        /// Same layout as the view model snippet; empty when the view is gone or has no part.
        /// </summary>
        private static string GetInfoDetailForView(PartView view)
        {
	        string text = string.Empty;

	        if (view.View != null && view.Part != null)
	        {
		        text += $"Type:\n{GetTypeWithAssembly(view.View.GetType())}\nKey:\n{GetUseCaseKeyNameWithAssembly(view.Part.UseCase)}" + "\n\n";
		        var usecasename = GetUseCaseKeyName(view.Part.UseCase);
		        var viewtype = view.View.GetType().FullName;

                text += $"var view = manager.View<{viewtype}>({usecasename});" + "\n";
		        text += "var view = usecase.View<" + viewtype + ">();" + "\n";
		        text += $"var views = manager.Views<{viewtype}>({usecasename});" + "\n";
		        text += "var views = usecase.Views<" + viewtype + ">();" + "\n";
	        }

	        return text;
        }

        public static string GetUseCaseKeyName(UseCase usecase)
        {
	        return GetUseCaseKeyNameFromKey(usecase.Key);
        }
        /// <summary>
        /// Enum keys are prefixed with the enum's full type name, so value Orders of App.Keys gives
        /// "App.Keys.Orders"; any other key uses ToString.
        /// </summary>
        public static string GetUseCaseKeyNameFromKey(object key)
		{
			if (!key.GetType().IsEnum)
			{
				return key.ToString();
			}
			
	        return key.GetType().FullName + "." + key;
        }

        public static string GetUseCaseKeyNameWithAssembly(UseCase usecase)
        {
	        return GetUseCaseKeyNameWithAssemblyFromKey(usecase.Key);
        }
        
        /// <summary>
        /// Appends the assembly file name without extension: a key from App.dll gives
        /// "App.Keys.Orders (App)".
        /// </summary>
        public static string GetUseCaseKeyNameWithAssemblyFromKey(object key)
        {
	        return GetUseCaseKeyNameFromKey(key) + " (" + Path.GetFileNameWithoutExtension(key.GetType().Assembly.Location) + ")";
        }
        private static string GetTypeWithAssembly(Type type)
        {
	        return type.FullName + " (" + Path.GetFileNameWithoutExtension(type.Assembly.Location) + ")";
        }

        /// <summary>
        /// Invokes each public static readable property of OwnerType and takes the first whose
        /// value is the same command instance, giving "Owner.FullName.Property"; if none is found,
        /// or the command is not routed, "&lt;command&gt;".
        /// </summary>
        private static string GetCommandName(PartViewModelCommand command)
        {
	        if (command.Command is RoutedCommand routedCommand)
	        {
		        PropertyInfo foundInfo = null;
		        
		        if (routedCommand.OwnerType != null)
		        {
			        foundInfo = routedCommand.OwnerType.GetProperties(BindingFlags.Static | BindingFlags.Public)
				        .Where(i => i.CanRead && i.GetGetMethod() != null)
				        .FirstOrDefault(i => i.GetGetMethod().Invoke(null, null) == command.Command)
				        ;
		        }

		        if (foundInfo != null)
		        {
			        return routedCommand.OwnerType.FullName + "." + foundInfo.Name;
		        }
	        }
	        
	        return "<command>";
        }

        /// <summary>
        /// Same search as GetCommandName but returns only the property name, falling back to the
        /// routed command's Name.
        /// </summary>
        private static string GetDetailCommandName(RoutedCommand routedCommand)
        {
	        if (routedCommand.OwnerType != null)
	        {
		        PropertyInfo foundInfo = routedCommand.OwnerType.GetProperties(BindingFlags.Static | BindingFlags.Public)
			        .Where(i => i.CanRead && i.GetGetMethod() != null)
			        .FirstOrDefault(i => i.GetGetMethod().Invoke(null, null) == routedCommand)
			        ;

		        if (foundInfo != null)
		        {
			        return foundInfo.Name;
		        }
	        }

	        return routedCommand.Name;
        }

        #endregion

		/// <summary>
		/// State shown for region tree items, read by the Mode property and by the clipboard
		/// export.
		/// </summary>
		public enum ItemMode
		{
			None,
			WaitForCollect,
			Collected
		}
		
		/// <summary>
		/// The region tree; OnActivateRegions sets its ItemsSource and OnDeactivateRegions clears
		/// it.
		/// </summary>
		public ObjectExtensionCollection Regions { get; private set; }

		#region Regions

        /// <summary>
        /// Builds descriptors for regions, region parts and lifetime parts. Selection goes to the
        /// same OnSelectionChanged as the use case tree.
        /// </summary>
        protected void InitRegions()
        {
	        ObjectExtensionDescriptor<Region> regionExtends = new ObjectExtensionDescriptor<Region>();
		    regionExtends.ExtendsWithProperty("Name", GetHeader);
		    regionExtends.ExtendsWithProperty("Mode", GetMode);
		    regionExtends.ExtendsWithProperty("ItemType", i => "Region");
		    // A region's children combine its parts and its lifetime parts in one collection.
		    regionExtends.ExtendsWithChildren("Kids", i => new CompositeCollection<object>(i.RegionsParts, i.LifetimeRegionsParts));
		    regionExtends.ExtendsWithProperty("IsCollected", i => !i.IsAlive);
			regionExtends.ExtendsAsExpandable();
	        
	        ObjectExtensionDescriptor<RegionPart> partExtends = new ObjectExtensionDescriptor<RegionPart>();
	        partExtends.ExtendsWithProperty("Name", GetHeader);
	        partExtends.ExtendsWithProperty("Mode", GetMode);
	        partExtends.ExtendsWithProperty("ItemType", i => "RegionPart");
	        partExtends.ExtendsWithChildren("Kids", i => null);
	        partExtends.ExtendsWithProperty("IsCollected", i => !i.IsAlive);
	        partExtends.ExtendsAsExpandable();
	        
	        ObjectExtensionDescriptor<RegionPartLifetime> partLifetimeExtends = new ObjectExtensionDescriptor<RegionPartLifetime>();
		    partLifetimeExtends.ExtendsWithProperty("Name", GetHeader);
		    partLifetimeExtends.ExtendsWithProperty("Mode", GetMode);
		    partLifetimeExtends.ExtendsWithProperty("ItemType", i => "RegionPartLifetime");
		    partLifetimeExtends.ExtendsWithChildren("Kids", i => null);
		    partLifetimeExtends.ExtendsWithProperty("IsCollected", i => !i.IsAlive);
		    partLifetimeExtends.ExtendsAsExpandable();

	        ObjectExtensionCollection collection = new ObjectExtensionCollection();
	        collection.ExtendsWith(regionExtends);
	        collection.ExtendsWith(partExtends);
	        collection.ExtendsWith(partLifetimeExtends);
			collection.Filter(OnRegionFilter);
			this.regionExpander = collection.ExpandedChanged()
				.WithTree()
				.AutoExpand(i => true)
				.Editor();
			this.regionSelector = collection.SelectionChanged(this.OnSelectionChanged).Editor();

			this.Regions = collection;
        }
        
        /// <summary>
        /// The regions come from the RegionManager resolved through ServiceLocator, combining
        /// regular and lifetime regions.
        /// </summary>
        protected void OnActivateRegions(UseCasePart part)
        {
	        RegionManager regionManager = ServiceLocator.Current.GetInstance<RegionManager>();
	        this.Regions.ItemsSource = new CompositeCollection<object>(regionManager.Regions, regionManager.LifetimeRegions);
        }

        protected void OnDeactivateRegions(UseCasePart part)
        {
			ServiceLocator.Current.GetInstance<RegionManager>();
			this.Regions.ItemsSource = null;
        }

        /// <summary>
        /// Hides the three regions whose keys match the listed names; every other item, parts
        /// included, passes.
        /// </summary>
        private bool OnRegionFilter(IObjectExtension extension, object item)
		{
			if (item is Region region)
			{
				if (region.Key?.ToString() == "DiagnosticsRegion" ||
				    region.Key?.ToString() == "DiagnosticsContentRegion" ||
				    region.Key?.ToString() == "ActivationDiagnosticsRegion")
				{
					return false;
				}
			}
			
			return true;
		}
		#endregion

		#region IRegionManagerEventHandler Interface
		/// <summary>
		/// Re-reads Name, Mode and IsCollected across the whole tree; the region argument is not
		/// used. Each Name read builds a new header, so the counter suffixes change on every
		/// refresh.
		/// </summary>
		void IRegionManagerEventHandler.RegionChanged(Region region)
        {
	        this.Regions.RefreshPropertyDeep("Name");
	        this.Regions.RefreshPropertyDeep("Mode");
	        this.Regions.RefreshPropertyDeep("IsCollected");
        }

        /// <summary>
        /// After a garbage collection, asks the region manager to collect and then refreshes the
        /// tree.
        /// </summary>
        private void OnRefreshRegions()
        {
	        this.CurrentPart?.UseCase?.Manager?.RegionManager?.Collect();
	        ((IRegionManagerEventHandler)this).RegionChanged(null);
        }

        /// <summary>
        /// Writes the region tree as indented text, one line per node, and places it on the
        /// clipboard.
        /// </summary>
        private void OnCopyToClipboardRegions()
        {
	        var text = new StringBuilder();
	        this.OnCopyToClipboardRegions(this.Regions, text);
	        Clipboard.SetText(text.ToString());
        }

        private void OnCopyToClipboardRegions(IEnumerable<IObjectExtension> collection, StringBuilder text)
        {
	        if (collection == null)
	        {
		        return;
	        }
	        
	        foreach (var item in collection)
	        {
		        // Indentation is built as tabs from the item's TreeLevel.
		        string textMode = string.Concat(item.TreeLevel.CollectResult(i => "\t"));
		        text.Append(textMode);
		        // A collected region named Main is written as its indentation followed by
		        // "Collected: Main"; items in state None get no prefix.
		        string textMode2 = item.GetPropertyValue<ItemMode>("Mode") switch
		        {
			        ItemMode.Collected => $"Collected: ",
			        ItemMode.WaitForCollect => $"GCW: ",
			        _ => null,
		        };

		        if (textMode2 != null)
		        {
			        text.Append(textMode2);
		        }

		        text.AppendLine(item.GetPropertyValue<string>("Name") ?? string.Empty);
				this.OnCopyToClipboardRegions(item.GetChildren(), text);
	        }
        }

        /// <summary>
        /// Static counter appended to region headers; it grows with every header built, across all
        /// instances.
        /// </summary>
        private static long id = 1;
        private string GetHeader(Region region)
        {
	        if (region == null)
	        {
		        return "<null>";
	        }

	        var regionKey = region.Key.ToString();
	        if (region.Target == null)
	        {
		        return regionKey;
	        }

	        var userControl = region.Target.GetParent<UserControl>();
	        if (userControl == null)
	        {
		        return regionKey;
	        }

			string contentName = "<none>";
	        if (region.Target is ContentControl cc)
	        {
		        contentName = cc.Content?.GetType()?.Name ?? "<null>";
	        }

	        return $"{regionKey} - {userControl.GetType().Name} - {contentName}" + $" ({id++})";
        }
        
        /// <summary>
        /// Uses the part header (last key segment), adding the view type and a counter when a view
        /// exists.
        /// </summary>
        private string GetHeader(RegionPart part)
        {
	        if (part == null || part.UseCasePart == null)
	        {
		        return "<null>";
	        }

	        var partKey = this.GetHeader(part.UseCasePart);
	        if (part.View == null)
	        {
		        return partKey;
	        }

	        return $"{partKey} - {part.View.GetType().Name}" + $" ({id++})";
        }

        /// <summary>
        /// Collected views and view models are shown as "&lt;view:deleted&gt;" and
        /// "&lt;viewmodel:deleted&gt;".
        /// </summary>
        private string GetHeader(RegionPartLifetime part)
        {
	        if (part == null)
	        {
		        return "<null>";
	        }

	        var viewType = part.View?.GetType()?.Name ?? "<view:deleted>";
	        var viewModelType = part.ViewModel?.GetType()?.Name ?? "<viewmodel:deleted>";

	        return $"{viewType} - {viewModelType}" + $" ({id++})";
        }

        /// <summary>
        /// A dead region is Collected, a live one with IsOnlyWait is WaitForCollect, and anything
        /// else, null included, is None.
        /// </summary>
        private ItemMode GetMode(Region region)
        {
	        if (region != null && !region.IsAlive)
	        {
		        return ItemMode.Collected;
	        }
	        
	        if (region?.IsOnlyWait != true)
	        {
		        return ItemMode.None;
	        }

	        return ItemMode.WaitForCollect;
        }

        /// <summary>
        /// Region parts always report None.
        /// </summary>
        private ItemMode GetMode(RegionPart part)
        {
	        return ItemMode.None;
        }

        /// <summary>
        /// A live lifetime part is WaitForCollect; a dead or null one reports None, not Collected.
        /// </summary>
        private ItemMode GetMode(RegionPartLifetime part)
		{
	        if (part?.IsAlive != true)
	        {
		        return ItemMode.None;
	        }
	        
	        return ItemMode.WaitForCollect;
        }
        #endregion
	}
}
