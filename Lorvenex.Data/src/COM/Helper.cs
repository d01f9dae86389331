using System;
using System.Runtime.InteropServices;

namespace Lorvenex.Data.COM
{
    /// <summary>
    /// Helper class to convert typed objects of derived classes to untyped Objects.
    /// This is helpfull when using this classes as interfaces within dynamic COM objects.
    /// </summary>
    [Guid("B885B5D7-4BD5-4A53-B479-D89054A8A554")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ProgId("Lorvenex.Data.Helper")]
    public class Helper
    {
        // Define interface methods for automation use.
        [DispId(1)]
        public object ToObject(object item)
        {
            // Returns the argument unchanged; the call through the automation interface hands a
            // typed object back as a plain object.
            return item;
        }
    }
}
