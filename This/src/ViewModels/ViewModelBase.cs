/*
 * Base view model that holds a command list, command bindings and a TaskState, and takes part in
 * activation through the explicitly implemented IViewModelActivation. Activate stores the part,
 * marks the model active, calls OnActivate, then increments ActivateToken. Deactivate clears
 * IsActive, calls OnDeactivate, and clears CurrentPart in a finally block even if the hook throws.
 * Derived classes override the On* hooks instead of the interface members.
 */
using System.Windows.Input;

namespace This.ViewModels
{
	public class ViewModelBase : NotificationObject, Modularity.IViewModelActivation, Regions.ICommandBindingSource, Regions.ICommandBindingSourceInternal
	{
		private Modularity.UseCaseManager manager;
		private Modularity.UseCasePart currentPart;

		#region Properties

		public ViewModelBase()
		{
			Commands = new List<ICommand>();
			State = new Tasks.TaskState();
			// Both TaskStatePolicy callbacks call OnRefreshCommands, so commands re-query
			// CanExecute whenever the policy invokes either one.
			State.TaskPolicy = new Tasks.TaskStatePolicy(s =>
			{
				OnRefreshCommands();
			}, (s, r) =>
			{
				OnRefreshCommands();
			});
			CommandBindings = new List<System.Windows.Input.CommandBinding>();
		}

		public List<ICommand> Commands { get; private set; }

		public Tasks.TaskState State { get; private set; }

		public Modularity.UseCaseManager Manager
		{
			get => manager;
			set => this.SetProperty(value, ref manager, () => Manager);
		}

		public Modularity.UseCasePart CurrentPart
		{
			get => currentPart;
			private set
			{
				this.SetProperty(value, ref currentPart, () => CurrentPart);
				// Manager follows the part's use case and becomes null when the part or its
				// UseCase is null, as on deactivation.
				Manager = value != null && value.UseCase != null ? value.UseCase.Manager : null;
			}
		}

		public List<System.Windows.Input.CommandBinding> CommandBindings { get; private set; }

		public bool IsActive { get; private set; }

		public long ActivateToken { get; set; }

		#endregion

		#region Method

		protected virtual void OnActivate(Modularity.UseCasePart part)
		{

		}

		protected virtual void OnDeactivate(Modularity.UseCasePart part)
		{

		}

		protected virtual bool OnCanDeactivate(Modularity.UseCasePart part)
		{
			return true;
		}

		void Modularity.IViewModelActivation.Activate(Modularity.UseCasePart part)
		{
			CurrentPart = part;
			IsActive = true;
			OnActivate(part);
			// Incremented after OnActivate, so the hook still sees the previous token.
			ActivateToken++;
		}

		void Modularity.IViewModelActivation.Deactivate(Modularity.UseCasePart part)
		{
			try
			{
				IsActive = false;
				OnDeactivate(part);
			}
			finally
			{
				CurrentPart = null;
			}
		}

		bool Modularity.IViewModelActivation.CanDeactivate(Modularity.UseCasePart part)
		{
			return OnCanDeactivate(part);
		}

		protected virtual void OnRefreshCommands()
		{
			Commands?.OfType<This.Commands.HeaderedCommand>().ForEach(c =>
			{
				c.RaiseCanExecuteChanged();
			});
		}

		List<CommandBinding> Regions.ICommandBindingSourceInternal.GetAllCommandBindings()
		{
			var result = OnGetComandBindings();
			// A List from OnGetComandBindings is returned itself and shared with the caller; other
			// sequences are copied.
			if (result is List<CommandBinding> list)
				return list;
			return result.ToList();
		}

		/// <summary>
		/// 取得資料源的命領綁定
		/// </summary>
		/// <returns></returns>
		protected virtual IEnumerable<CommandBinding> OnGetComandBindings()
		{
			return this.CommandBindings;
		}
		#endregion
	}
}
