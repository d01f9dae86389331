/*
 * Looks up, filters and orders solid-color device scales taken from an IPhysicalDeviceDictionary.
 * An instance builds a lookup once at construction, keyed by angle, method, value and a flag, and
 * GetDeviceScale answers from that lookup. The static members query the dictionary again on every
 * call. GetMatchingAbsolutScale maps a delta scale to its absolute partner at the same angle and
 * method. GetColorScalesForMethod lazily yields the scales for a method, a delta mode and an angle
 * set. The SortScalesInDisplayOrder overloads order scales with SpectroGuideDisplayScaleComparer.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace Lorvenex.Data.Common
{
	public class SolidColorScaleValueHelper
	{
		#region Member Funktion

		/// <summary>
		/// Keeps only scales at solid-color angles, including Fl and zero, and drops SpectroGuide
		/// values. ToDictionary throws ArgumentException if two kept scales produce the same key
		/// tuple. The fourth key element is IsToleranceOne, and GetDeviceScale fills that slot from
		/// its weighted argument.
		/// </summary>
		public SolidColorScaleValueHelper (IPhysicalDeviceDictionary deviceDictionary)
		{
			// The angle helper is called inside the predicate, so it runs once per scale.
			scaleValueDictionary = deviceDictionary.GetAllDeviceScales ()
				.Where (
							s =>
							ScaleAngleHelper.GetAllSolidColorAnglesIncludingFlAndZero ().Contains (s.Angle) &&
							s.Value != ScaleMeasureValue.SpectroGuide)
				.ToDictionary (s =>
							   new Tuple<ScaleAngle, SolidColorMeasureMethod, ScaleMeasureValue, bool> (s.Angle,
										 s.SolidColorMethod,
										 s.Value,
										 s.IsToleranceOne),
							   s => s);
		}

		/// <summary>
		/// Maps each id to its parameter, sorts, then maps back to ids. The result is deferred and
		/// runs only when enumerated. OrderBy is stable, so scales the comparer ranks equal keep
		/// their input order.
		/// </summary>
		public static IEnumerable<int> SortScalesInDisplayOrder (
	IPhysicalDeviceDictionary physicalDeviceDictionary,
	IEnumerable<int> scales)
		{
			return scales.Select (physicalDeviceDictionary.GetDeviceScale)
				.OrderBy (s => s, new SpectroGuideDisplayScaleComparer (physicalDeviceDictionary)).Select (d => d.Id);
		}

		/// <summary>
		/// Deferred like the id overload: sorting happens on enumeration.
		/// </summary>
		public static IEnumerable<DeviceScaleParameter> SortScalesInDisplayOrder (
			IPhysicalDeviceDictionary physicalDeviceDictionary,
			IEnumerable<DeviceScaleParameter> scales)
		{
			return scales.OrderBy (s => s, new SpectroGuideDisplayScaleComparer (physicalDeviceDictionary));
		}

		/// <summary>
		/// Example: a DA scale at some angle and method returns the A scale with that same angle
		/// and method. SingleOrDefault returns null when nothing matches and throws
		/// InvalidOperationException when two scales match.
		/// </summary>
		public static DeviceScaleParameter GetMatchingAbsolutScale (
			IPhysicalDeviceDictionary physicalDeviceDictionary,
			DeviceScaleParameter scale)
		{
			// Fl-angle scales come back unchanged, whatever their value.
			if (ScaleAngleHelper.IsFlAngle (scale.Angle))
				return scale;

			switch (scale.Value)
			{
				case ScaleMeasureValue.DL:
					return physicalDeviceDictionary.GetAllDeviceScales ()
						.SingleOrDefault (
										  s =>
										  s.Angle == scale.Angle && s.SolidColorMethod == scale.SolidColorMethod &&
										  s.Value == ScaleMeasureValue.L);

				case ScaleMeasureValue.DA:
					return physicalDeviceDictionary.GetAllDeviceScales ()
						.SingleOrDefault (
										  s =>
										  s.Angle == scale.Angle && s.SolidColorMethod == scale.SolidColorMethod &&
										  s.Value == ScaleMeasureValue.A);

				case ScaleMeasureValue.DB:
					return physicalDeviceDictionary.GetAllDeviceScales ()
						.SingleOrDefault (
										  s =>
										  s.Angle == scale.Angle && s.SolidColorMethod == scale.SolidColorMethod &&
										  s.Value == ScaleMeasureValue.B);

				case ScaleMeasureValue.DC:
					return physicalDeviceDictionary.GetAllDeviceScales ()
						.SingleOrDefault (
										  s =>
										  s.Angle == scale.Angle && s.SolidColorMethod == scale.SolidColorMethod &&
										  s.Value == ScaleMeasureValue.C);

				case ScaleMeasureValue.DH:
					return physicalDeviceDictionary.GetAllDeviceScales ()
						.SingleOrDefault (
										  s =>
										  s.Angle == scale.Angle && s.SolidColorMethod == scale.SolidColorMethod &&
										  s.Value == ScaleMeasureValue.H);

				// Already absolute values, so the input is its own match.
				case ScaleMeasureValue.L:
				case ScaleMeasureValue.A:
				case ScaleMeasureValue.B:
				case ScaleMeasureValue.C:
				case ScaleMeasureValue.H:
				case ScaleMeasureValue.X:
				case ScaleMeasureValue.Y:
				case ScaleMeasureValue.Z:
				case ScaleMeasureValue.x:
				case ScaleMeasureValue.y:
				case ScaleMeasureValue.z:
					return scale;
				case ScaleMeasureValue.DX:
					return physicalDeviceDictionary.GetAllDeviceScales ()
						.SingleOrDefault (
										  s =>
										  s.Angle == scale.Angle && s.SolidColorMethod == scale.SolidColorMethod &&
										  s.Value == ScaleMeasureValue.X);

				case ScaleMeasureValue.DY:
					return physicalDeviceDictionary.GetAllDeviceScales ()
						.SingleOrDefault (
										  s =>
										  s.Angle == scale.Angle && s.SolidColorMethod == scale.SolidColorMethod &&
										  s.Value == ScaleMeasureValue.Y);

				case ScaleMeasureValue.DZ:
					return physicalDeviceDictionary.GetAllDeviceScales ()
						.SingleOrDefault (
										  s =>
										  s.Angle == scale.Angle && s.SolidColorMethod == scale.SolidColorMethod &&
										  s.Value == ScaleMeasureValue.Z);

				case ScaleMeasureValue.Dx:
					return physicalDeviceDictionary.GetAllDeviceScales ()
						.SingleOrDefault (
										  s =>
										  s.Angle == scale.Angle && s.SolidColorMethod == scale.SolidColorMethod &&
										  s.Value == ScaleMeasureValue.x);

				case ScaleMeasureValue.Dy:
					return physicalDeviceDictionary.GetAllDeviceScales ()
						.SingleOrDefault (
										  s =>
										  s.Angle == scale.Angle && s.SolidColorMethod == scale.SolidColorMethod &&
										  s.Value == ScaleMeasureValue.y);

				case ScaleMeasureValue.Dz:
					return physicalDeviceDictionary.GetAllDeviceScales ()
						.SingleOrDefault (
										  s =>
										  s.Angle == scale.Angle && s.SolidColorMethod == scale.SolidColorMethod &&
										  s.Value == ScaleMeasureValue.z);

				// Any value not listed above has no absolute partner and gives null.
				default:
					return null;
			}
		}

		/// <summary>
		/// This is an iterator, so nothing runs until enumeration. An unknown method throws
		/// ArgumentOutOfRangeException only on the first MoveNext, not at the call. If both useFl
		/// and useZero are set, useFl wins.
		/// </summary>
		public static IEnumerable<DeviceScaleParameter> GetColorScalesForMethod (
			IPhysicalDeviceDictionary physicalDeviceDictionary,
			SolidColorMeasureMethod method,
			bool delta,
			bool useFl = false,
			bool useZero = false)
		{
			// ToList materializes the angles once, so the Contains checks below don't re-run the
			// helper.
			IEnumerable<ScaleAngle> spectroGuideAngles;
			if (useFl)
				spectroGuideAngles = ScaleAngleHelper.GetAllSolidColorFlAngles ().ToList ();
			else if (useZero)
				spectroGuideAngles = ScaleAngleHelper.GetAllSolidColorZeroAngles ().ToList ();
			else
				spectroGuideAngles = ScaleAngleHelper.GetAllSolidColorAngles ().ToList ();

			switch (method)
			{
				case SolidColorMeasureMethod.dEStar:
				case SolidColorMeasureMethod.de94:
				case SolidColorMeasureMethod.dE2000:
				case SolidColorMeasureMethod.deCMC:
				case SolidColorMeasureMethod.Xyz:

					// For these methods useFl forces delta scales even when delta is false. Scales
					// whose method is Unknown count as shared and are yielded for every method
					// here.
					if (delta || useFl)
					{
						foreach (
							var scale in
							physicalDeviceDictionary.GetAllDeviceScales ()
								 .Where (
											s =>
											spectroGuideAngles.Contains (s.Angle) &&
											ScaleMeasureValueHelper.IsDelta (s.Value) &&
											(s.SolidColorMethod == SolidColorMeasureMethod.Unknown ||
											 s.SolidColorMethod == method)))
							yield return scale;
					}
					else
					{
						// Absolute mode keeps only these color values, so other non-delta values
						// are never returned here.
						var colorScales = new HashSet<ScaleMeasureValue>
										  {
											  ScaleMeasureValue.L,
											  ScaleMeasureValue.A,
											  ScaleMeasureValue.B,
											  ScaleMeasureValue.C,
											  ScaleMeasureValue.H,
											  ScaleMeasureValue.x,
											  ScaleMeasureValue.y,
											  ScaleMeasureValue.z,
											  ScaleMeasureValue.X,
											  ScaleMeasureValue.Y,
											  ScaleMeasureValue.Z,
										  };

						// Non-delta scales are yielded only if their value is in colorScales and
						// their method is Unknown or the requested one.
						foreach (
							var scale in
							physicalDeviceDictionary.GetAllDeviceScales ()
								 .Where (
											s =>
											spectroGuideAngles.Contains (s.Angle) &&
											!ScaleMeasureValueHelper.IsDelta (s.Value) && colorScales.Contains (s.Value) &&
											(s.SolidColorMethod == SolidColorMeasureMethod.Unknown ||
											 s.SolidColorMethod == method)))
							yield return scale;
					}
					break;

				// These methods require an exact method match with no Unknown fallback. Delta or
				// absolute scales are chosen through IsScaleRelevant.
				case SolidColorMeasureMethod.dE99:
				case SolidColorMeasureMethod.dE99o:
				case SolidColorMeasureMethod.dEh:
					foreach (
						var scale in
						physicalDeviceDictionary.GetAllDeviceScales ()
							.Where (
										  s =>
										  IsScaleRelevant (method, delta, spectroGuideAngles, s)))
						yield return scale;
					break;

				default:
					throw new ArgumentOutOfRangeException (nameof (method), method, null);
			}
		}

		/// <summary>
		/// True when the angle is in the set, the scale's delta-ness equals the delta argument, and
		/// its method equals the given one.
		/// </summary>
		private static bool IsScaleRelevant (
			SolidColorMeasureMethod method,
			bool delta,
			IEnumerable<ScaleAngle> spectroGuideAngles,
			DeviceScaleParameter scale)
		{
			return spectroGuideAngles.Contains (
				scale.Angle)
				   && ScaleMeasureValueHelper.IsDelta (
					   scale.Value) == delta && scale.SolidColorMethod == method;
		}

		/// <summary>
		/// Tries the exact key first, then the same key with method Unknown, and returns null if
		/// neither exists. Example: when (angle, dE2000, L, false) is absent but (angle, Unknown,
		/// L, false) is present, the second is returned.
		/// </summary>
		public DeviceScaleParameter GetDeviceScale (
			ScaleAngle angle,
			SolidColorMeasureMethod method,
			ScaleMeasureValue value, bool weighted = false)
		{
			DeviceScaleParameter scale;
			if (!scaleValueDictionary.TryGetValue (
				Tuple.Create (angle, method, value, weighted),
				out scale))
				scaleValueDictionary.TryGetValue (
											Tuple.Create (angle,
											SolidColorMeasureMethod.Unknown,
											   value, weighted),
				out scale);
			return scale;
		}

		#endregion

		#region Member Variablen

		/// <summary>
		/// Key order is angle, method, value, then the flag taken from IsToleranceOne.
		/// </summary>
		private readonly
			Dictionary<Tuple<ScaleAngle, SolidColorMeasureMethod, ScaleMeasureValue, bool>, DeviceScaleParameter>
			scaleValueDictionary;

		#endregion Member Variablen
	}
}
