namespace Lorvenex.Security.Diagnostics
{
	using System.Linq;
	using This.Data;
	using This.ViewModels;

	/// <summary>
	/// The view model for security diagnostics visualization.
	/// </summary>
	public class SecurityDiagnosticsViewModel : ViewModelBase
	{
		#region FIELDS

		/// <summary>
		/// The application's role manager.
		/// </summary>
		private RoleManager manager;

		#endregion

		#region PROPERTIES

		/// <summary>
		/// Gets the collection of roles.
		/// </summary>       
		public ObjectExtensionCollection Roles { get; private set; }

		#endregion

		#region CONSTRUCTORS

		/// <summary>
		/// Initializes a new instance of the <see cref="SecurityDiagnosticsViewModel"/> class.
		/// </summary>
		/// <param name="manager">The role manager.</param>
		public SecurityDiagnosticsViewModel(RoleManager manager)
		{
			this.manager = manager;

			// Setup collections
			this.Roles = new ObjectExtensionCollection();
			// Every node expands automatically, so all capabilities of every role are shown
			// without user action.
			this.Roles.ExpandedChanged().WithTree().AutoExpand(i => true);
			// AutoSelect uses IsRoleSelected, so roles that are already current in the manager
			// start out selected in the tree.
			this.Roles.SelectionChanged((SelectionArgs<object> selection) => this.OnRoleSelected(selection)).AutoSelect(this.IsRoleSelected);
            
			// Setup hierarchy
			var roleDescriptor = this.Roles.ForType<Role>();
			roleDescriptor.ExtendsAsExpandable();
			// The default role gets a suffix, for example "Administrator (Default)".
			roleDescriptor.ExtendsWithProperty<Role, string>("Header", p => p.IsDefault ? p.Name + " (Default)" : p.Name);
			roleDescriptor.ExtendsWithChildren<Role, System.Collections.Generic.IEnumerable<string>>("Children", i => i.Capabilities);
			// Capability children are plain strings, so each one serves as its own header.
			this.Roles.ForType<string>().ExtendsWithProperty<string, string>("Header", p => p);

			// Fill view-model
			this.Roles.ItemsSource = this.manager.Roles;
		}

		#endregion

		#region METHODS

		/// <summary>
		/// Invoked when a role is selected.
		/// </summary>
		/// <param name="selection">The selection.</param>
		private void OnRoleSelected(SelectionArgs<object> selection)
		{
			// A selection change made while CurrentPart is null leaves the current roles
			// unchanged.
			if (this.CurrentPart == null)
			{
				return;
			}

			var roles = selection.SelectedItems.OfType<Role>();
			// Capability strings in the selection are filtered out. The current roles are replaced
			// by the names of all selected roles, and an empty array is passed when none are
			// selected.
			this.manager.SetCurrentRoles(roles.Select(r => r.Name).ToArray());
		}

		/// <summary>
		/// Determines whether the role is selected or not. A role is selected when it is one of the current roles.
		/// </summary>
		/// <param name="item">The item.</param>
		/// <returns>Determines whether the role is selected or not.</returns>
		private bool IsRoleSelected(object item)
		{
			if (!(item is Role) || this.manager.CurrentRoles == null || !this.manager.CurrentRoles.Any())
			{
				return false;
			}

			// Names are compared with ordinal, case-sensitive string equality.
			return this.manager.CurrentRoles.FirstOrDefault(r => r == ((Role)item).Name) != null;
		}

		#endregion
	}
}
