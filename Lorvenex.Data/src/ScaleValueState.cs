/*
 * Defines a COM-visible enum of result states for a scale value, covering colour states,
 * pass/fail/warning outcomes, limit violations and measurement conditions.
 */
using System.Runtime.InteropServices;

namespace Lorvenex.Data
{
	/// <summary>
	/// The numeric values cross the COM boundary, so existing members must keep their numbers;
	/// 0x007 and 0x008 are unused.
	/// </summary>
	[Guid("9148A0F2-71A7-4734-A85A-47F59BDD966E"), ComVisible(true)]
	public enum ScaleValueState
	{
		NotRelevant = 0x000,
		Ok = 0x001,
		NotOk = 0x002,
		Blue = 0x003,
		Green = 0x004,
		Red = 0x005,
		Yellow = 0x006,
		Warning = 0x009,
		Failed = 0x00A,
		BlueWarning = 0x00B,
		GreenWarning = 0x00C,
		RedWarning = 0x00D,
		YellowWarning = 0x00E,
		NotOkWarning = 0x00F,
		/// <summary>
		/// None is an alias for NotRelevant, so both hold 0 and cannot be told apart at run time,
		/// and Enum.ToString on 0 may return either name.
		/// </summary>
		None = NotRelevant,
		/// <summary>
		/// From here on the values run without gaps from 0x010 to 0x027.
		/// </summary>
		NotDefined = 0x010,
		NotMeasured = 0x011,
		Pass = 0x012,
		FailedInVal = 0x013,
		WarningInVal = 0x014,
		OutOfTolerance = 0x015,
		WarningOutOfTolerance = 0x016,
		GreaterMax1Failed = 0x017,
		GreaterMax1Warning = 0x018,
		GreaterMax2Failed = 0x019,
		GreaterMax2Warning = 0x01A,
		SmallerMin1Failed = 0x01B,
		SmallerMin1Warning = 0x01C,
		SmallerMin2Failed = 0x01D,
		SmallerMin2Warning = 0x01E,
		TooBlue = 0x01F,
		TooGreen = 0x020,
		TooRed = 0x021,
		TooYellow = 0x022,
		WarningTooBlue = 0x023,
		WarningTooGreen = 0x024,
		WarningTooRed = 0x025,
		WarningTooYellow = 0x026,
		UnexpectedMeasureResult = 0x027,
	}

}
