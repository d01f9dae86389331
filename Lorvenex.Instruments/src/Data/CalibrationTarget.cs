/*
 * Defines a named value built on CustomEnumBase that reports "CalibrationTarget" as its type name.
 */
using System;
using System.Runtime.InteropServices;

#pragma warning disable 1591

namespace Lorvenex.Data
{
	[ComVisible (true)]
	[Guid("36AC55D6-1EBC-4748-85CD-326A1D484F42")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class CalibrationTarget : CustomEnumBase
	{
		public CalibrationTarget(string name) : 
			base (name) 
		{
		}

		internal override string TypeName { get { return "CalibrationTarget"; } }
	}
}
