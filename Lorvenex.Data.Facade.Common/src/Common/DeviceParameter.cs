/*
 * Holds settable data for one device parameter. The constructor sets only TagProp to empty and
 * MeasureMethod to Unknown; the other strings and ValueList start null.
 */
using System;
using System.Collections.Generic;

namespace Lorvenex.Data.Common
{
	public class DeviceParameter
	{
		public DeviceParameter ()
		{
			TagProp = string.Empty;
			MeasureMethod = MeasureMethod.Unknown;
		}
		public string TagProp { get; set; }
		public string Description { get; set; }
		public Type TypName { get; set; }
		public int Id { get; set; }
		public string Name { get; set; }
		public string PropName { get; set; }

		public MeasureMethod MeasureMethod { get; set; }

		public IList<DeviceParameter> ValueList { get; set; }
	}
}
