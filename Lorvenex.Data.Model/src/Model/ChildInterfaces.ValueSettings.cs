namespace Lorvenex.Data.Model
{
	using System.Collections.Generic;
	using Lorvenex.Data.Util;
	using Lorvenex.Data.Math.SpectroGuide;

	/// <summary>
	/// Use this interface when you need no write and newly manage the tolerances
	/// </summary>
	public interface IValueSettingsFascade
	{
		/// <summary>
		/// This is the only group exposed here. All value tolerance access goes through it.
		/// </summary>
		IValueToleranceGroupFascade DefaultToleranceGroup { get; }
	}

	public interface IValueToleranceGroupFascade
	{
		/// <summary>
		/// Reads return MeasureValueFascade, while changes take MeasureValue.
		/// </summary>
		IEnumerable<MeasureValueFascade>MeasureValues { get; }
		void RemoveMeasureValue(MeasureValue value);
		void AddMeasureValue(MeasureValue value);
		/// <summary>
		/// This overload reports through sFactorsChanged whether the add altered the s-factors.
		/// </summary>
		void AddMeasureValue(MeasureValue value, out bool sFactorsChanged);
		
		ValueToleranceGroup Data { get; }
		/// <summary>
		/// This returns a single MeasureValue, so it suits callers that expect one source value.
		/// </summary>
		MeasureValue GetSingleOrTrafoSource();
		void ClearAllMeasureValues();
	}

	
	/// <summary>
	/// A child ScaleSettingsLimit calls this parent callback after its limit changes.
	/// </summary>
	internal interface IScaleSettingsLimitParent
	{
		void OnLimitChanged(ScaleSettingsLimit limit);
	}

	/// <summary>
	/// Interface for a SF-Factors-Setting-Model-Wrapper
	/// </summary>
	internal interface ISFactorsSettings
	{
		
		/// <summary>
		/// Is called by child when flag IAutoCalcSFactorFlag is set to true
		/// </summary>
		void OnAutoCalcSFactorsChanged();
	}
}
