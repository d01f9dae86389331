/*
 * A named geometry value for COM clients. It adds nothing to its base except reporting its own
 * class name as the internal type name.
 */
using System.Runtime.InteropServices;

namespace Lorvenex.Data
{
    [ComVisible(true)]
    [Guid("8CF44306-C4CC-44BF-93B8-A62E1973E0DF")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class Geometry : CustomEnumBase
    {
        #region Methods
        internal override string TypeName { get { return nameof(Geometry); } }
        #endregion Methods

        #region Constructors
        public Geometry(string name) : base(name) { }
        #endregion Constructors
    }
}
