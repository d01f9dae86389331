/*
 * Describes a standard: settings, parameter, name, timestamp, identifier and two measure counts.
 */
using System;
using Lorvenex.Data;

namespace Lorvenex.Data.Math
{
	public struct TStandard
	{
		public TSettings Settings;
		public TParameter Parameter;
		public string Name;
		public DateTimeOffset Timestamp;
		public Guid Guid;
		public int CountMeasure;
		public int CountMeasureStd;
	}
}
