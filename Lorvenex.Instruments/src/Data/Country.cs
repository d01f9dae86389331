/*
 * Named country value on CustomEnumBase. Its type name is "Countries", the class holding the
 * predefined instances.
 */
using System;
using System.Runtime.InteropServices;

#pragma warning disable 1591

namespace Lorvenex.Data
{
	[ComVisible (true)]
	[Guid("A5BF71AB-7E62-4969-861F-79C29DEE019F")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class Country : CustomEnumBase
	{
		public Country(string name) : 
			base (name) 
		{
		}

		internal override string TypeName { get { return "Countries"; } }
	}
}
