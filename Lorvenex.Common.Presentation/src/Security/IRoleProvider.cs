namespace Lorvenex.Security
{
	/// <summary>
	/// Provides the ability to load and save roles of a role manager.
	/// </summary>
	public interface IRoleProvider
	{
		#region METHODS

		/// <summary>
		/// Loads the roles.
		/// </summary>
		/// <param name="roleManager">The role manager.</param>
		void LoadRoles(RoleManager roleManager);

		/// <summary>
		/// Saves the roles.
		/// </summary>
		/// <param name="roleManager">The role manager.</param>
		void SaveRoles(RoleManager roleManager);

		/// <summary>
		/// Changes the current role.
		/// </summary>
		/// <param name="currentRole">The current role.</param>
		/// <param name="password">The user's password.</param>
		/// <returns>Indicates if the password is correct.</returns>
		bool Authenticate(Role currentRole, string password);

		#endregion
	}
}
