/*
 * A named language value for COM clients. It adds nothing to its base except reporting its own
 * class name as the internal type name.
 */
using System.Runtime.InteropServices;

namespace Lorvenex.Data
{
    [ComVisible(true)]
    [Guid("1049CDD8-8304-49F5-8681-D2CE480E4D88")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class Language : CustomEnumBase
    {
        #region Methods
        internal override string TypeName { get { return nameof(Language); } }
        #endregion Methods

        #region Constructors
        public Language(string name) : base(name) { }
        #endregion Constructors
    }
}
