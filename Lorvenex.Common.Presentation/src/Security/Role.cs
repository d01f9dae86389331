using System.Collections.Generic;
using System.Linq;
using This.Internal;

namespace Lorvenex.Security
{
    /// <summary>
    /// A named role with an ordered list of capability names.
    /// </summary>
    public class Role
    {
        private List<string> capabilities;

        /// <summary>
        /// Initializes a new instance of the <see cref="Role"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="capabilities">The capabilities.</param>
        public Role(string name, IEnumerable<string> capabilities)
        {
            Guard.ThrowArgumentNullException(capabilities);
            Guard.ThrowArgumentNullException(name);
            if (string.IsNullOrEmpty(name))
                throw new System.ArgumentNullException("name");
            Name = name;
            // Copied, so later changes to the caller's sequence don't affect the role.
            this.capabilities = capabilities.ToList();
        }
        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>The password.</value>
        public string? Password { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this role is the default role.
        /// </summary>
        public bool IsDefault { get; set; }
        /// <summary>
        /// Name der Rolle
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }
        /// <summary>
        /// Capabilities dieser Rolle
        /// </summary>
        /// <value>The capabilities.</value>
        public IEnumerable<string> Capabilities
        {
            get { return capabilities; }
        }

        public bool IsAdmin { get; set; }

        /// <summary>
        /// Entfernt Capabilities aus der Rolle.
        /// </summary>
        /// <param name="capabilities">Capabilities.</param>
        public void RemoveCapabilities(IEnumerable<string> capabilities)
        {
            if (capabilities == null) return;
            // Remove drops only the first occurrence. Duplicates added through SetCapabilities
            // survive one removal.
            foreach (var param in capabilities.ToList())
                this.capabilities.Remove(param);
        }

        public Role Clone()
        {
            // IsAdmin is not carried over. The capability list is copied by the constructor.
            return new Role(Name, capabilities)
            {
                IsDefault = this.IsDefault,
                Password = this.Password,
            };
        }

        /// <summary>
        /// Fügt Capabilities hinzu
        /// </summary>
        /// <param name="capabilities">Capabilities.</param>
        public void AddCapabilities(IEnumerable<string> capabilities)
        {
            if (capabilities == null) return;
            // Adds skip names already present, so this path never creates duplicates.
            foreach (var param in capabilities.ToList())
                if (!this.capabilities.Contains(param))
                    this.capabilities.Add(param);
        }

        public void AddCapability(string capability)
        {
            if (string.IsNullOrWhiteSpace(capability))
            {
                return;
            }
            AddCapabilities(new[] { capability });
        }

        public void SetCapabilities(IEnumerable<string>? capabilities)
        {
            this.capabilities.Clear();

            if (capabilities == null)
            {
                return;
            }

            // Unlike AddCapabilities, this takes the names as given, including duplicates and
            // blanks.
            this.capabilities.AddRange(capabilities);
        }

        public bool HasCapability(string capability)
        {
            if (string.IsNullOrEmpty(capability)) return false;

            return capabilities.Contains(capability);
        }
    }
}
