/*
 * One difference value: HasValue is an int presence flag, ScaleId identifies the scale.
 */
using System;
using Lorvenex.Data;

namespace Lorvenex.Data.Math
{
	public struct TDifferenceScaleValue
	{
		public int HasValue;
		public float Value;
		public int ScaleId;
	}
}
