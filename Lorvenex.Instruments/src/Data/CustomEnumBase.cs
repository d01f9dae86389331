/*
 * Base for enum-like values exposed to COM that are identified by a string name. The constructor
 * stores the name, derived classes may replace it, and each subclass supplies its own internal
 * type name.
 */
using System;
using System.Runtime.InteropServices;

namespace Lorvenex.Data
{
    [ComVisible(true)]
    [Guid("F049474E-4DA6-4E5A-A09D-BE55B9C30FE2")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public abstract class CustomEnumBase
    {
        #region Properties
        [DispId(1)]public string Name { get; protected set; }
        #endregion Properties

        public CustomEnumBase(string name)
        {
            this.Name = name;
        }

        internal abstract string TypeName { get; }
    }
}
