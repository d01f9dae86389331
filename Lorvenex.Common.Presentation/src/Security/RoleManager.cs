/*
 * Keeps the defined roles and the names of the currently active roles, and derives from them the
 * Capabilities set that the binding extensions read. Each change that can affect that set ends in
 * RefreshCapabilities: adding or deleting a current role, deleting all roles, or setting the
 * current roles. RefreshCapabilities rebuilds the set and raises CurrentChanged. With no current
 * roles the set falls back to DefaultCapability when one is given; otherwise every capability of
 * every current role is enabled and visible.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Lorvenex.Logging;
using This.Internal;
using This.ViewModels;
using Microsoft.Extensions.Logging;

namespace Lorvenex.Security
{
    public class RoleManager : NotificationObject
    {
        private readonly ILogger logger;
        private Capability defaultCapability;
        private List<string> currentRoles;
        private Capabilities capabilities;

        public List<Role> Roles { get; private set; }
        public event EventHandler? CurrentChanged;

        public RoleManager()
            : base()
        {
            this.logger = LoggerManager.CreateLogger(this.GetType());
            Roles = new List<Role>();
            capabilities = new Lorvenex.Security.Capabilities(null);
            currentRoles = new List<string>();
        }

        public Capability DefaultCapability
        {
            get { return defaultCapability; }
            set
            {
                defaultCapability = value;
                // The default replaces the live set only while no roles are defined. Otherwise it
                // takes effect at the next refresh that finds no current roles.
                if (!Roles.Any())
                {
                    capabilities = value != null ? new Capabilities.DefaultCapabilities(value) : new Capabilities(null);
                }
            }
        }

        public Capabilities Capabilities
        {
            get { return capabilities; }
            private set { SetProperty(value, ref capabilities, () => Capabilities); }
        }

        public List<string>? CurrentRoles
        {
            get { return currentRoles; }
            private set { SetProperty(value, ref currentRoles, () => CurrentRoles); }
        }

        /// <summary>
        /// Fügt eine Rolle hinzu, wenn dafür capabilities fehlen bzw. diese bereits existiert 
        /// werden die capabilities dabei überschrieben.
        /// </summary>
        /// <param name="roles">Roles</param>
        public void AddRoles(params Role[] roles)
        {
            Guard.ThrowArgumentNullException(roles);

            foreach (var role in roles)
                AddRole(role);
        }

        public void AddRoles(IEnumerable<Role> roles)
        {
            Guard.ThrowArgumentNullException(roles);

            foreach (var role in roles)
                AddRole(role);
        }

        /// <summary>
        /// Fügt eine Rolle hinzu, wenn dafür capabilities fehlen bzw. diese bereits existiert 
        /// werden die capabilities dabei überschrieben.
        /// </summary>
        /// <param name="role"></param>
        public void AddRole(Role role)
        {
            Guard.ThrowArgumentNullException(role);
            Guard.ThrowArgumentNullException(role.Name, "role.Name");

            // Deleting without a refresh first makes a role with the same name get replaced rather
            // than duplicated. The single refresh then happens below, only if the role is current.
            DeleteRole(role.Name, false);
            Roles.Add(role);

            if (CurrentRoles!.Contains(role.Name))
            {
                RefreshCapabilities();
            }

            logger.LogDebug($"Added role '{role}' with capabilties '{string.Join(", ", role.Capabilities)}'");
        }

        public void DeleteRole(string role)
        {
            DeleteRole(role, true);
        }

        public void DeleteAllRoles()
        {
            // Current role names are kept, so after this call they match no role. With current
            // roles set, the refresh builds an empty set, and every lookup gives a disabled,
            // collapsed capability.
            Roles.Clear();
            logger.LogDebug("Deleted all roles");
            RefreshCapabilities();
        }


        public void SetCurrentRoles(params string[] roles)
        {
            Guard.ThrowArgumentNullException(roles);

            logger.LogDebug($"Current roles set to: {string.Join(", ", roles)}");
            // The array is copied to a list, so later changes to the caller's array do not affect
            // the current roles.
            CurrentRoles = roles.ToList();
            RefreshCapabilities();
        }

        private void RefreshCapabilities()
        {
            // No current roles with a default set means every lookup returns that default
            // capability. Without a default, every name resolves to a disabled, collapsed
            // capability.
            if (!CurrentRoles!.Any())
            {
                Capabilities = DefaultCapability != null ? new Capabilities.DefaultCapabilities(DefaultCapability) : new Capabilities(null);
                this.CurrentChanged?.Invoke(this, EventArgs.Empty);

                logger.LogDebug("Updated active capabilities, no current roles are set");
                return;
            }

            // Example: current roles A {x, y} and B {y, z} give x, y, z once each, all enabled and
            // visible. Distinct keeps the dictionary build from failing on the shared y. Current
            // names with no defined role contribute nothing.
            var activeCapabilities = Roles.Where(r => CurrentRoles.Contains(r.Name))
                                          .SelectMany(r => r.Capabilities)
                                          .Distinct()
                                          .Select(c => new Capability(c, true, Visibility.Visible));

            Capabilities = new Capabilities(activeCapabilities);

            this.CurrentChanged?.Invoke(this, EventArgs.Empty);

            logger.LogDebug($"Updated active capabilities {Capabilities}");

            // Only used for logging: current role names with no matching defined role.
            var delta = this.currentRoles.Where(r => !this.Roles.Any(o => o.Name == r));
            if (delta.Any())
            {
                logger.LogDebug($"Roles '{string.Join(", ", delta)}' were not found");
            }
        }

        private void DeleteRole(string role, bool refresh)
        {
            Guard.ThrowArgumentNullException(role);

            // Names are compared ordinally and case-sensitively, and only the first match is
            // removed.
            var existingRole = Roles.FirstOrDefault(r => r.Name == role);
            if (existingRole != null)
            {
                Roles.Remove(existingRole);
                logger.LogDebug($"Deleted role '{role}' with capabilties '{string.Join(", ", existingRole.Capabilities)}'");
                // The refresh runs only if the removed role was one of the current roles.
                if (refresh && CurrentRoles!.Contains(existingRole.Name))
                {
                    RefreshCapabilities();
                }
            }
        }

        public static bool IsAdminRole(string name)
        {
            if (string.IsNullOrEmpty(name)) return false;
            // Matches admin in any letter case. Role.IsAdmin is not consulted.
            return "admin".Equals(name, System.StringComparison.InvariantCultureIgnoreCase);
        }

        public static bool IsAdminRole(Role? role)
        {
            return IsAdminRole(role?.Name);
        }
    }
}
