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
	}

}
