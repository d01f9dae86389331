using System;
using System.Windows;
using This.Internal;

namespace Lorvenex.Security
{
    public class Capability
    {
        #region ctor
        /// <summary>
        /// Name must be non-empty, because it is the dictionary key in Capabilities.
        /// </summary>
        public Capability(string name, bool enabled, Visibility visibility)
        {
            Guard.ThrowArgumentNullException(name);
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");

            Name = name;
            Enabled = enabled;
            Visibility = visibility;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Funktion mit Status
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; }
        #endregion

        /// <summary>
        /// Funktion aktiv
        /// </summary>
        /// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
        public bool Enabled { get; }
        /// <summary>
        /// Die Sichtbarkeit der Funktion.
        /// </summary>
        /// <value>The visibility.</value>
        public Visibility Visibility { get; }
    }
}
