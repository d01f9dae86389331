using System;
using System.Linq;
using System.Collections.Generic;

namespace Lorvenex.Data {

	/// <summary>
	/// Extension functions to support access to the generic data model.
	/// </summary>
	public static class MeasureSeriesExtensions {

		/// <summary>
		/// Read access for "ill/Obs" value of a MeasureSeries.
		/// </summary>
		/// <param name="series">MeasureSeries to access at.</param>
		/// <returns>Value of given MeasureSeries. Default is UserTypeValue.Empty.</returns>
		public static UserTypeValue GetIllObs(this MeasureSeries series) {
			CheckThis(series);
			return series.GetValueEnum(NumberRange.Id_MeasureIllObs.Id);
		}

		/// <summary>
		/// Write access for "ill/Obs" value of a MeasureSeries.
		/// </summary>
		/// <param name="series">MeasureSeries to access at.</param>
		/// <param name="value">Value to be set.</param>
		public static void SetIllObs(this MeasureSeries series, UserTypeValue value) {
			CheckThis(series);
			// The value is stored together with the IllObsEnum type under the ill/obs id. A
			// property-changed notice follows every setter in this group.
			series.SetValueEnum(NumberRange.Id_MeasureIllObs.Id, IllObsEnum.Instance, value);
			series.RaisePropertyChanged();
		}

		/// <summary>
		/// Read access for "device serial number" value of a MeasureSeries.
		/// </summary>
		/// <param name="series">MeasureSeries to access at.</param>
		/// <returns>Value of given MeasureSeries. Default is null.</returns>
		public static string GetDeviceSerialNumber(this MeasureSeries series) {
			CheckThis(series);
			return series.GetValueString(NumberRange.Id_MeasureDeviceSerialNumber.Id);
		}

		/// <summary>
		/// Write access for "device serial number" value of a MeasureSeries.
		/// </summary>
		/// <param name="series">MeasureSeries to access at.</param>
		/// <param name="value">Value to be set.</param>
		public static void SetDeviceSerialNumber(this MeasureSeries series, string value) {
			CheckThis(series);
			series.SetValueString(NumberRange.Id_MeasureDeviceSerialNumber.Id, value);
			series.RaisePropertyChanged();
		}

		/// <summary>
		/// Read access for "SMC" value of a MeasureSeries.
		/// </summary>
		/// <param name="series">MeasureSeries to access at.</param>
		/// <returns>Value of given MeasureSeries. Default is null.</returns>
		public static bool? GetSMC(this MeasureSeries series) {
			CheckThis(series);
			return series.GetValueBool(NumberRange.Id_MeasureSMC.Id);
		}

		/// <summary>
		/// Write access for "SMC" value of a MeasureSeries.
		/// </summary>
		/// <param name="series">MeasureSeries to access at.</param>
		/// <param name="value">Value to be set.</param>
		public static void SetSMC(this MeasureSeries series, bool? value) {
			CheckThis(series);
			series.SetValueBool(NumberRange.Id_MeasureSMC.Id, value);
			series.RaisePropertyChanged();
		}

		/// <summary>
		/// Read access for "temperature control" value of a MeasureSeries.
		/// </summary>
		/// <param name="series">MeasureSeries to access at.</param>
		/// <returns>Value of given MeasureSeries. Default is null.</returns>
		public static bool? GetTemperatureControl(this MeasureSeries series) {
			CheckThis(series);
			return series.GetValueBool(NumberRange.Id_MeasureTemperatureControl.Id);
		}

		/// <summary>
		/// Write access for "temperature control" value of a MeasureSeries.
		/// </summary>
		/// <param name="series">MeasureSeries to access at.</param>
		/// <param name="value">Value to be set.</param>
		public static void SetTemperatureControl(this MeasureSeries series, bool? value) {
			CheckThis(series);
			series.SetValueBool(NumberRange.Id_MeasureTemperatureControl.Id, value);
			series.RaisePropertyChanged();
		}

		/// <summary>
		/// Read access for "temperature alarm max" value of a MeasureSeries.
		/// </summary>
		/// <param name="series">MeasureSeries to access at.</param>
		/// <returns>Value of given MeasureSeries. Default is UserTypeValue.Empty.</returns>
		public static UserTypeValue GetTempAlarmMax(this MeasureSeries series) {
			CheckThis(series);
			return series.GetValueEnum(NumberRange.Id_MeasureTempAlarmMax.Id);
		}
		
		/// <summary>
		/// Write access for "temperature alarm max" value of a MeasureSeries.
		/// </summary>
		/// <param name="series">MeasureSeries to access at.</param>
		/// <param name="value">Value to be set.</param>
		public static void SetTempAlarmMax(this MeasureSeries series, UserTypeValue value) {
			CheckThis(series);
			// The temperature alarm value is stored with IllObsEnum as its type, the same type
			// used for ill/obs.
			series.SetValueEnum(NumberRange.Id_MeasureTempAlarmMax.Id, IllObsEnum.Instance, value);
			series.RaisePropertyChanged();
		}

		/// <summary>
		/// Read access for "temperature alarm min" value of a MeasureSeries.
		/// </summary>
		/// <param name="series">MeasureSeries to access at.</param>
		/// <returns>Value of given MeasureSeries. Default is UserTypeValue.Empty.</returns>
		public static UserTypeValue GetTempAlarmMin(this MeasureSeries series) {
			CheckThis(series);
			return series.GetValueEnum(NumberRange.Id_MeasureTempAlarmMin.Id);
		}
		
		/// <summary>
		/// Write access for "temperature alarm min" value of a MeasureSeries.
		/// </summary>
		/// <param name="series">MeasureSeries to access at.</param>
		/// <param name="value">Value to be set.</param>
		public static void SetTempAlarmMin(this MeasureSeries series, UserTypeValue value) {
			CheckThis(series);
			// Like the max alarm, the min alarm is stored with IllObsEnum as its type.
			series.SetValueEnum(NumberRange.Id_MeasureTempAlarmMin.Id, IllObsEnum.Instance, value);
			series.RaisePropertyChanged();
		}

		/// <summary>
		/// Read access for "Fluoro limit" value of a MeasureSeries.
		/// </summary>
		/// <param name="series">MeasureSeries to access at.</param>
		/// <returns>Value of given MeasureSeries. Default is null.</returns>
		public static float? GetFluoroLimit(this MeasureSeries series) {
			CheckThis(series);
			return series.GetValueFloat(NumberRange.Id_MeasureFluoroLimit.Id);
		}

		/// <summary>
		/// Write access for "Fluoro limit " value of a MeasureSeries.
		/// </summary>
		/// <param name="series">MeasureSeries to access at.</param>
		/// <param name="value">Value to be set.</param>
		public static void SetFluoroLimit(this MeasureSeries series, float? value) {
			CheckThis(series);
			series.SetValueFloat(NumberRange.Id_MeasureFluoroLimit.Id, value);
			series.RaisePropertyChanged();
		}

		/// <summary>
		/// Read access for "Fluoro limit control" value of a MeasureSeries.
		/// </summary>
		/// <param name="series">MeasureSeries to access at.</param>
		/// <returns>Value of given MeasureSeries. Default is null.</returns>
		public static bool? GetFluoroLimitControl(this MeasureSeries series) {
			CheckThis(series);
			return series.GetValueBool(NumberRange.Id_MeasureFluoroLimitControl.Id);
		}

		/// <summary>
		/// Write access for "Fluoro limit control" value of a MeasureSeries.
		/// </summary>
		/// <param name="series">MeasureSeries to access at.</param>
		/// <param name="value">Value to be set.</param>
		public static void SetFluoroLimitControl(this MeasureSeries series, bool? value) {
			CheckThis(series);
			series.SetValueBool(NumberRange.Id_MeasureFluoroLimitControl.Id, value);
			series.RaisePropertyChanged();
		}

		/// <summary>
		/// Attempts to get DeviceFamily from catalog numbers.
		/// Traverses across all MeasureValues, parses catalog 
		/// numbers and makes sure they are all equal.
		/// </summary>
		/// <param name="series">Series to read from.</param>
		/// <returns>Device Family.</returns>
		/// <exception cref="FormatException">thrown if there are different families</exception>
		public static DeviceFamily GetDeviceFamily(this MeasureSeries series) {
			CheckThis(series);
			// Catalog numbers that yield no family are skipped before Distinct, so unknown devices
			// neither count as a second family nor cause the throw.
			var ret = series.MeasureValues.Select(m => new {
				m, family = DeviceFamily.GetFamilyFromCatalogNumber(m.CatalogNumber) })
					.Where(t => t.family != null)
					.Select(t => t.family)
					.Distinct()
					.ToList();
			// Two or more distinct families throw. No measure values, or none with a known family,
			// gives a count of 0.
			if (ret.Count() > 1) {
				throw new FormatException("MeasureSeries only supports one DeviceFamily.");
			}
			// Returns null when no family was found, and the single family otherwise.
			return ret.FirstOrDefault();
		}

		/// <summary>
		/// Attempts to get collection of DeviceGroup from catalog numbers.
		/// Traverses across all MeasureValues and parses catalog numbers.
		/// </summary>
		/// <param name="series">Series to read from.</param>
		/// <returns>Device Groups.</returns>
		public static List<DeviceGroup> GetDeviceGroups(this MeasureSeries series) {
			CheckThis(series);
			// Unknown catalog numbers are dropped and duplicates collapse. The result is empty
			// when no group is recognised and is never null.
			return series.MeasureValues
				.Select(m => DeviceGroup.FromCatalogNumber(m.CatalogNumber))
				.Where(t => t != null)
				.Distinct()
				.ToList();
		}

		/// <summary>
		/// Read access for "parameter" value of a MeasureSeries.
		/// </summary>
		/// <param name="series">MeasureSeries to access at.</param>
		/// <param name="index">Index of parameter [1..5].</param>
		/// <returns>Whole parameter</returns>
		public static DataTagValue GetParameter(this MeasureSeries series, int index) {
			CheckThis(series);
			// An index outside 1..5 throws ArgumentOutOfRangeException before the series is read.
			return series.GetItem<DataTagValue>(TranslateParameterIndex(index));
		}

		/// <summary>
		/// Read access for "parameter" value of a MeasureSeries.
		/// </summary>
		/// <param name="series">MeasureSeries to access at.</param>
		/// <param name="index">Index of parameter [1..5].</param>
		/// <returns>Whole parameter. If it does not exist in the MeasureSeries, one will be created</returns>
		public static DataTagValue GetOrCreateParameter(this MeasureSeries series, int index) {
			CheckThis(series);
			DataTagValue ret = series.GetItem<DataTagValue>(TranslateParameterIndex(index));
			// The new parameter is added to Items here, so even a read through this method changes
			// the series. No property-changed notice is raised.
			if (ret == null) {
				ret = new DataTagValue(TranslateParameterIndex(index));
				series.Items.Add(ret);
			}
			return ret;
		}

		/// <summary>
		/// Write access for "parameter" value of a MeasureSeries.
		/// </summary>
		/// <param name="series">MeasureSeries to access at.</param>
		/// <param name="index">Index of parameter [1..5].</param>
		/// <param name="catalog">Catalog of the parameter. Settiong it to null or empty string will remove the parameter information.</param>
		/// <param name="value">Value for the parameter. May not be null or empty string.</param>
		public static void SetParameter(this MeasureSeries series, int index, string catalog, string value) {
			CheckThis(series);
			// Unlike the typed setters above, the parameter setters raise no property-changed
			// notice.
			series.SetValueTag(TranslateParameterIndex(index), catalog, value);
		}

		/// <summary>
		/// Write access for the value of a "parameter" of a MeasureSeries.
		/// </summary>
		/// <param name="series">MeasureSeries to access at.</param>
		/// <param name="index">Index of parameter [1..5].</param>
		/// <param name="value">Parameter value.</param>
		public static void SetParameterValue(this MeasureSeries series, int index, string value) {
			// The cast assumes the parameter is a DataValueString. If it is not, the cast throws
			// InvalidCastException.
			CheckThis(series);
			((DataValueString)series.GetOrCreateParameter(index)).Value = value;
		}

		/// <summary>
		/// Write access for the catalog of a "parameter" of a MeasureSeries.
		/// </summary>
		/// <param name="series">MeasureSeries to access at.</param>
		/// <param name="index">Index of parameter [1..5].</param>
		/// <param name="catalog">New catalog.</param>
		public static void SetParameterCatalog(this MeasureSeries series, int index, string catalog) {
			CheckThis(series);
			series.GetOrCreateParameter(index).Catalog = catalog;
		}

		/// <summary>
		/// Write access for "parameter" value of a MeasureSeries.
		/// </summary>
		/// <param name="series">MeasureSeries to access at.</param>
		/// <param name="index">Index of parameter [1..5].</param>
		/// <param name="value">Value to replace the current parameter.</param>
		public static void SetParameter(this MeasureSeries series, int index, DataTagValue value) {
			CheckThis(series);
			// Replaces the whole item under the translated id with the given value.
			series.Replace<DataTagValue>(TranslateParameterIndex(index), value);
		}

		/// <summary>
		/// Read access for "parameter" value of a MeasureSeries.
		/// </summary>
		/// <param name="series">MeasureSeries to access at.</param>
		/// <param name="index">Index of parameter [1..5].</param>
		/// <param name="defaultValue">the value that will be returned when the parameter has no value</param>
		/// <returns>Value of given MeasureSeries. Default is null or the given paramter</returns>
		public static string GetParameterValue(this MeasureSeries series, int index, string defaultValue = null) {
			CheckThis(series);
			string res = series.GetValueTag(TranslateParameterIndex(index));
			// defaultValue is used only when the stored value is null. An empty string is returned
			// as it is.
			return res ?? defaultValue;
		}

		/// <summary>
		/// Read access for "parameter catalog" value of a MeasureSeries.
		/// </summary>
		/// <param name="series">MeasureSeries to access at.</param>
		/// <param name="index">Index of parameter [1..5].</param>
		/// <returns>Catalog of the parameter. Can be null.</returns>
		public static string GetParameter1Catalog(this MeasureSeries series, int index) {
			CheckThis(series);
			// The method name has a 1 in it, but the catalog is read for any index from 1 to 5.
			return series.GetValueTagCatalog(TranslateParameterIndex(index));
		}

		/// <summary>
		/// Convert parameter index (1..5) into item index.
		/// </summary>
		/// <param name="i">Paramter index.</param>
		/// <returns>DataValueCollection item index.</returns>
		internal static int TranslateParameterIndex(this int i) {
			// Maps parameter numbers 1..5 to their item ids, for example 3 to
			// Id_MeasureParameter3.Id. Any other number throws, 0 included.
			switch (i) {
			case 1:
				return NumberRange.Id_MeasureParameter1.Id;
			case 2:
				return NumberRange.Id_MeasureParameter2.Id;
			case 3:
				return NumberRange.Id_MeasureParameter3.Id;
			case 4:
				return NumberRange.Id_MeasureParameter4.Id;
			case 5:
				return NumberRange.Id_MeasureParameter5.Id;
			default:
				throw new ArgumentOutOfRangeException("i", "Only parameters 1, 2, 3, 4 and 5 are available.");
			}
		}

		private static void CheckThis(MeasureSeries value) {
			if (value == null) {
				// The text is passed as the parameter name, not as the message.
				throw new ArgumentNullException("MeasureSeries is null.");
			}
		}
	}
}
