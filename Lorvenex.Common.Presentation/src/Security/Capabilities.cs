/*
 * Holds Capability objects keyed by name and answers lookups by name. An unknown name yields a
 * disabled, collapsed Capability, which is stored so later lookups of that name return the same
 * object. The nested DefaultCapabilities variant ignores the name and returns one fixed Capability
 * for every key.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Lorvenex.Security
{
    public class Capabilities
    {
        public Capabilities(IEnumerable<Capability>? defaultCapabilities)
        {
            // ToDictionary throws if two capabilities share a Name. A null argument gives an empty
            // dictionary.
            items = defaultCapabilities?.ToDictionary(c => c.Name) ?? new Dictionary<string, Capability>();
        }
        #region public members

        public virtual Capability this[string index]
        {
            get
            {
                // Null or empty names return null and add no entry to the dictionary.
                if (string.IsNullOrEmpty(index))
                    return null!;

                Capability retVal = null;

                items.TryGetValue(index, out retVal);

                if (retVal == null)
                {
                    // An unknown name becomes disabled and collapsed, so UI bound to it is
                    // inactive and hidden.
                    retVal = new Capability(index, false, Visibility.Collapsed);
                    items[index] = retVal;
                }

                return retVal;
            }
        }
                

        public int Count => items.Count;

        #endregion
        #region private members

        private Dictionary<string, Capability> items;
        #endregion

        internal class DefaultCapabilities : Capabilities
        {
            private Capability defaultCapability;

            public DefaultCapabilities(Capability defaultCapability)
                : base(new Capability[0])
            {
                this.defaultCapability = defaultCapability;
            }

            public override Capability this[string index]
            {
                get { return defaultCapability; }
            }
        }
    }
}
