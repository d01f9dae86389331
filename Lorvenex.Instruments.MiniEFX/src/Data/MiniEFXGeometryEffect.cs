/*
 * COM-visible enum of two effect geometries, whose user-type values are "15" and "45", numbered 0
 * and 1.
 */
using System;
using System.Runtime.InteropServices;
using Lorvenex.Data.Annotations;

namespace Lorvenex.Data
{
	[ComVisible(true)]
	[Guid("47DA213C-DC93-427D-84A5-1D73CC92D663")]
	[EnumUserType("Geometry_Effect")]
	public enum MiniEFXGeometryEffect
	{
		[EnumUserTypeValue("15")]
		GeometryEffect15 = 0,
		[EnumUserTypeValue("45")]
		GeometryEffect45
	}
}
