/*
 * COM-visible measure targets numbered 0 to 4. The two angle members use underscore strings such
 * as "Effect_15".
 */
using System;
using Lorvenex.Data.Annotations;
using System.Runtime.InteropServices;

namespace Lorvenex.Data
{
	[ComVisible(true)]
	[Guid("54B1C80D-2E5A-4B08-B3F4-7A95BF9C7459")]
	[EnumUserType("MeasureTarget")]
	public enum MiniEFXMeasureTarget
	{
		[EnumUserTypeValue("All")]
		All = 0,
		[EnumUserTypeValue("Color")]
		Color,
		[EnumUserTypeValue("Effect")]
		Effect,
		[EnumUserTypeValue("Effect_15")]
		Effect15,
		[EnumUserTypeValue("Effect_45")]
		Effect45
	}
}
