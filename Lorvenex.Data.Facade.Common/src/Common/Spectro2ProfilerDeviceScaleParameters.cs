/*
 * Creates the appearance scales for the profiler and keeps lookups from type to absolute scale,
 * type to delta scale, and scale back to type. AddAllSpectro2ProfilerScales must run before
 * GetIndex or GetAppearanceType, because it creates the dictionaries; until then they are null and
 * those calls throw NullReferenceException. Each of the sixteen appearance types gets an absolute
 * scale numbered from 13000 upward and a delta scale at that id plus 1000.
 * Spectro2ProfilerDisplayScaleComparer only passes the dictionary to its base class.
 */
using System;
using System.Collections.Generic;

namespace Lorvenex.Data.Common
{
	public class Spectro2ProfilerDeviceScaleParameters
	{
		/// <summary>
		/// Each call replaces all three dictionaries, but it appends to the given list, so calling
		/// twice with one list adds every id twice. Absolute ids run 13000 to 13015 and delta ids
		/// 14000 to 14015, fixed by the order of the calls below. Reordering the calls renumbers
		/// the scales.
		/// </summary>
		internal void AddAllSpectro2ProfilerScales(List<DeviceScaleParameter> scales)
		{
			appearanceAbsoluteDictionary = new Dictionary<Spectro2ProfilerAppearanceScaleType, DeviceScaleParameter>();
			appearanceDeltaDictionary = new Dictionary<Spectro2ProfilerAppearanceScaleType, DeviceScaleParameter>();
			appearanceTypeDictionary = new Dictionary<DeviceScaleParameter, Spectro2ProfilerAppearanceScaleType>();

			//Appearance
			var index = 13000;
			// NumberOfCells takes 13000. Each later call gets the next id.
			AddSpectro2ProfilerScale(scales, Spectro2ProfilerAppearanceScaleType.NumberOfCells, index++);
			AddSpectro2ProfilerScale(scales, Spectro2ProfilerAppearanceScaleType.MeanCellSize, index++);
			AddSpectro2ProfilerScale(scales, Spectro2ProfilerAppearanceScaleType.MeanCellAmplitude, index++);
			AddSpectro2ProfilerScale(scales, Spectro2ProfilerAppearanceScaleType.MeanReflectivity, index++);
			AddSpectro2ProfilerScale(scales, Spectro2ProfilerAppearanceScaleType.ReflectivityContrast, index++);
			AddSpectro2ProfilerScale(scales, Spectro2ProfilerAppearanceScaleType.ReflectivityHills, index++);
			AddSpectro2ProfilerScale(scales, Spectro2ProfilerAppearanceScaleType.ReflectivityValleys, index++);
			AddSpectro2ProfilerScale(scales, Spectro2ProfilerAppearanceScaleType.MeanHillSize, index++);
			AddSpectro2ProfilerScale(scales, Spectro2ProfilerAppearanceScaleType.FillFactor, index++);
			AddSpectro2ProfilerScale(scales, Spectro2ProfilerAppearanceScaleType.MicroMeanPeakDistance, index++);
			AddSpectro2ProfilerScale(scales, Spectro2ProfilerAppearanceScaleType.MicroMeanLocalAmplitude, index++);
			AddSpectro2ProfilerScale(scales, Spectro2ProfilerAppearanceScaleType.MicroReflectivityContrast, index++);
			AddSpectro2ProfilerScale(scales, Spectro2ProfilerAppearanceScaleType.IndicatrixContrast, index++);
			AddSpectro2ProfilerScale(scales, Spectro2ProfilerAppearanceScaleType.LargestCellSize, index++);
			AddSpectro2ProfilerScale(scales, Spectro2ProfilerAppearanceScaleType.SmallestCellSize, index++);
			AddSpectro2ProfilerScale(scales, Spectro2ProfilerAppearanceScaleType.CellSizeDispersion, index++);

		}

		/// <summary>
		/// Adds the absolute scale, then the delta scale, and maps both back to the same type.
		/// Dictionary.Add throws ArgumentException if a type is registered twice.
		/// </summary>
		private void AddSpectro2ProfilerScale(List<DeviceScaleParameter> scales, Spectro2ProfilerAppearanceScaleType type, int id)
		{
			var (longName, shortName, unit) = GetName(type, false);
			var scale = new DeviceScaleParameter(id)
			{
				ShortName = shortName, LongName = longName, NeedsReference = false, Value = ScaleMeasureValue.Appearance, Unit = unit
			};
			scales.Add(scale);
			appearanceAbsoluteDictionary.Add(type, scale);
			appearanceTypeDictionary.Add(scale, type);

			(longName, shortName, unit) = GetName(type, true);
			// Example: MeanCellSize has absolute id 13001 and delta id 14001. Only the delta scale
			// needs a reference.
			scale = new DeviceScaleParameter(id + 1000)
			{
				ShortName = shortName, LongName = longName, Unit = unit, NeedsReference = true, Value = ScaleMeasureValue.Appearance
			};
			scales.Add(scale);
			appearanceDeltaDictionary.Add(type, scale);
			appearanceTypeDictionary.Add(scale, type);
		}

		/// <summary>
		/// Returns the tuple as (longName, shortName, unit). Unit stays null for the types that set
		/// none.
		/// </summary>
		private (string, string, string) GetName(Spectro2ProfilerAppearanceScaleType type, bool delta)
		{
			string unit = null;
			string longName;
			string shortName;
			switch (type)
			{
				case Spectro2ProfilerAppearanceScaleType.NumberOfCells:
					longName = "Cn Number of Cells";
					shortName = "Cn";
					break;
				case Spectro2ProfilerAppearanceScaleType.MeanCellSize:
					longName = "Cs Mean Cell Size";
					shortName = "Cs";
					unit = "mm²";
					break;
				case Spectro2ProfilerAppearanceScaleType.MeanCellAmplitude:
					longName = "Ca Mean Cell Amplitude";
					shortName = "Ca";
					unit = "P-µm";
					break;
				case Spectro2ProfilerAppearanceScaleType.MeanReflectivity:
					longName = "R Mean reflectivity";
					shortName = "R";
					break;
				case Spectro2ProfilerAppearanceScaleType.ReflectivityContrast:
					longName = "Rc Reflectivity Contrast";
					shortName = "Rc";
					break;
				case Spectro2ProfilerAppearanceScaleType.ReflectivityHills:
					longName = "Rh Reflectivity Hills";
					shortName = "Rh";
					break;
				case Spectro2ProfilerAppearanceScaleType.ReflectivityValleys:
					longName = "Rv Reflectivity Valleys";
					shortName = "Rv";
					break;
				case Spectro2ProfilerAppearanceScaleType.MeanHillSize:
					longName = "Hs Mean Hill Size";
					shortName = "Hs";
					unit = "mm²";
					break;
				case Spectro2ProfilerAppearanceScaleType.FillFactor:
					longName = "F% Fill Factor";
					shortName = "F%";
					break;
				case Spectro2ProfilerAppearanceScaleType.MicroMeanPeakDistance:
					longName = "µPd Micro Mean Peak Distance";
					shortName = "µPd";
					unit = "µm";
					break;
				case Spectro2ProfilerAppearanceScaleType.MicroMeanLocalAmplitude:
					longName = "µA Micro Mean Local Amplitude";
					shortName = "µA";
					unit = "P-µm";
					break;
				case Spectro2ProfilerAppearanceScaleType.MicroReflectivityContrast:
					longName = "µRc Micro Reflectivity Contrast";
					shortName = "µRc";
					break;
				case Spectro2ProfilerAppearanceScaleType.IndicatrixContrast:
					longName = "Ic Indicatrix Contrast";
					shortName = "Ic";
					break;
				case Spectro2ProfilerAppearanceScaleType.LargestCellSize:
					longName = "CsMax Cell Size Maximum";
					shortName = "CsMax";
					unit = "mm²";
					break;
				case Spectro2ProfilerAppearanceScaleType.SmallestCellSize:
					longName = "CsMin Cell Size Minimum";
					shortName = "CsMin";
					unit = "mm²";
					break;
				case Spectro2ProfilerAppearanceScaleType.CellSizeDispersion:
					longName = "CsDev Cell Size Deviation";
					shortName = "CsDev";
					break;
				default:
					throw new ArgumentOutOfRangeException(nameof(type), type, null);
			}

			// Delta prefixes "d" to both names and leaves the unit as it is: "Cs" becomes "dCs",
			// still in mm².
			if (delta)
			{
				longName = "d" + longName;
				shortName = "d" + shortName;
			}
			return (longName, shortName, unit);
		}

		/// <summary>
		/// Returns the scale object itself, not a number. The indexer throws KeyNotFoundException
		/// for a type that was not registered.
		/// </summary>
		public DeviceScaleParameter GetIndex(Spectro2ProfilerAppearanceScaleType scaleType, bool delta)
		{
			if(delta)
				return appearanceDeltaDictionary[scaleType];
			return appearanceAbsoluteDictionary[scaleType];
		}

		/// <summary>
		/// Returns null for scales not created by this class.
		/// </summary>
		public Spectro2ProfilerAppearanceScaleType? GetAppearanceType(DeviceScaleParameter scale)
		{
			if (appearanceTypeDictionary.TryGetValue(scale, out var type))
				return type;
			return null;
		}

		/// <summary>
		/// Filled only by AddSpectro2ProfilerScale; null before the first
		/// AddAllSpectro2ProfilerScales.
		/// </summary>
		private Dictionary<Spectro2ProfilerAppearanceScaleType, DeviceScaleParameter> appearanceAbsoluteDictionary;
		private Dictionary<Spectro2ProfilerAppearanceScaleType, DeviceScaleParameter> appearanceDeltaDictionary;
		/// <summary>
		/// Holds both the absolute and the delta scale of each type, so it has twice as many
		/// entries as each of the other two dictionaries.
		/// </summary>
		private Dictionary<DeviceScaleParameter, Spectro2ProfilerAppearanceScaleType> appearanceTypeDictionary;
	}

	/// <summary>
	/// Adds no behavior of its own, so the ordering is exactly the base comparer's.
	/// </summary>
	public class Spectro2ProfilerDisplayScaleComparer : SpectroGuideDisplayScaleComparer
	{
		public Spectro2ProfilerDisplayScaleComparer(IPhysicalDeviceDictionary physicalDeviceDictionary) : base(
			physicalDeviceDictionary)
		{
		}
	}
}
