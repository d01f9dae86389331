/*
 * COM-visible subset of measure targets with only All and Color, sharing the MeasureTarget user
 * type.
 */
using System;
using Lorvenex.Data.Annotations;
using System.Runtime.InteropServices;

namespace Lorvenex.Data
{
	[ComVisible(true)]
	[Guid("66F516CF-C4CD-4B92-9982-0C5CDECF7225")]
	[EnumUserType("MeasureTarget")]
	public enum MiniEFXMeasureTargetBasic
	{
		[EnumUserTypeValue("All")]
		All = 0,
		[EnumUserTypeValue("Color")]
		Color,
	}
}
