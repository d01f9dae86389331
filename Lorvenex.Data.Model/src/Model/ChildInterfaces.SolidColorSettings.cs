/*
 * Declares read-only contracts for solid colour settings, exposing inheritable tolerance,
 * measurement-count, IllObs, fluorescence-limit and gloss values. Gloss settings resolve
 * tolerances per tolerance group, and one gloss setting adds its own pass/fail flag on top of that
 * lookup.
 */
namespace Lorvenex.Data.Model
{
	using System.Collections.Generic;
	using Lorvenex.Data.Util;
	using Lorvenex.Data.Common;

	/// <summary>
	/// Is implemented by LorvenexMac.ScaleSettingsFascade and SpectroGuide.ScaleSettingsFacase
	/// </summary>
	public interface ISolidColorSettings
	{
		InheritancePropertyEnum ToleranceMethode { get; }
		InheritancePropertyInt32 CountMeasureStandard { get; }
		InheritancePropertyInt32 CountMeasure { get; }
		/// <summary>
		/// There are three fixed IllObs slots, and the second and third each have a matching
		/// pass/fail flag further down.
		/// </summary>
		InheritancePropertyEnum IllObs1 { get; }
		InheritancePropertyEnum IllObs2 { get; }
		InheritancePropertyEnum IllObs3 { get; }
		ISolidColorDeltaEColorSettings ToleranceSettings { get; }
		IValueSettingsFascade ValueSettings { get; }
		
		InheritancePropertyFloat DeWithoutFluoroLimit { get; }
		InheritancePropertyFloat FluoroLimit { get; }
		bool Is45To0Standard { get; }
		bool DeWithoutFluoroLimitEnabled { get; }
		UserTypeValue SpinSpexSelection { get; }
		InheritancePropertyBool IsOvermeasureAllowed { get; }

		/// <summary>
		/// The nullable result type allows no index at all, so callers must handle null.
		/// </summary>
		int? GetIllObsIndex(UserTypeValue illObs);
		IEnumerable<UserTypeValue> GetAllIllObs();
		InheritancePropertyEnum GetIllObs(int i);


		DeviceFamily DeviceFamily { get; }
		
		IEnumerable<ToleranceScaleSettingsFascade> ScaleSettings { get;  }
		InheritancePropertyBool FluoroLimitPassFail { get; }
		InheritancePropertyBool DeWithoutFluoroLimitPassFail { get; }
		InheritancePropertyBool IllObs2PassFail { get; }
		InheritancePropertyBool IllObs3PassFail { get; }

		IEnumerable<IToleranceGroupedScaleSettings> GetGlossScaleSettings();
		/// <summary>
		/// Returns a single gloss setting, kept apart from the grouped list above, that also
		/// carries its own pass/fail flag.
		/// </summary>
		IToleranceGroupedScaleSettingsWithPassFailFlag GetGlossAbsoluteSetting();
	}

	/// <summary>
	/// Scale settings whose tolerances depend on the tolerance group
	/// </summary>
	public interface IToleranceGroupedScaleSettings
	{
		InheritancePropertyScaleTolerance GetTolerance(ToleranceGroup toleranceGroup);
	}

	/// <summary>
	/// Tolerance grouped scale settings with a pass fail flag
	/// </summary>
	public interface IToleranceGroupedScaleSettingsWithPassFailFlag : IToleranceGroupedScaleSettings
	{
		InheritancePropertyBool PassFail { get; }
	}
}
