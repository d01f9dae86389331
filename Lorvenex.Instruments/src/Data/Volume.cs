/*
 * A named value built on CustomEnumBase; its TypeName reports "VolumeName".
 */
using System;
using System.Runtime.InteropServices;

namespace Lorvenex.Data
{
    [ComVisible(true)]
    [Guid("7D480413-2960-40EC-958B-0F7C9B8D88A8")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class Volume : CustomEnumBase
    {
        public Volume(string name)
            : base(name)
        {

        }

        /// <summary>
        /// The reported type name differs from the class name Volume, so anything that matches on
        /// TypeName must use "VolumeName".
        /// </summary>
        internal override string TypeName
        {
            get
            {
                return "VolumeName";
            }
        }
    }
}
