/*
 * Lists the command codes and component ids used when talking to an instrument's controller, split
 * by area: core commands, network settings and WiFi.
 */
namespace Lorvenex.Data.Communication
{
	#region common enums

	public enum Components
	{
		PC = 0x0001,
		SCE = 0x000B,
		SlaveSCE = 0x0015,
	}

	public enum SCECommands : uint
	{
		/// <summary>
		/// Unknown and Any share 0x7FFFFFFF, so they are one enum value and can be used
		/// interchangeably.
		/// </summary>
		Unknown = 0x7FFFFFFF,
		Any = 0x7FFFFFFF,

		/// <summary>
		/// EventMask is the top bit of the uint. Event codes carry it, for example
		/// WiFiStateChangedEvent is 0x80000000 | 0x2D7.
		/// </summary>
		EventMask = 0x80000000,

		GetCommandList = 0x0001,
		GetCommandDescription = 0x0002,
		GetInstrumentInfo = 0x0004,
		SetInstrumentInfo = 0x0005,
		GetTypeList = 0x0006,
		SetInstrumentNumber = 0x0007,
		GetFirmwareVersion = 0x0008,
		GetVersionInfo = 0x0011,
		GetBoards = 0x0014,
		GetLogFiles = 0x0021,
	}

	public enum NetworkCommands : uint
	{
		GetMACAddress = 0x2BC,
		SetMACAddress = 0x2BD,

		GetDHCPConfig = 0x2BE,
		SetDHCPConfig = 0x2BF,
	}

	public enum WiFiCommands : uint
	{
		EnableWiFi = 0x2D0,
		DisableWiFi = 0x2D1,
		ScanNetworks = 0x2D2,
		GetConfiguration = 0x2D3,
		SetNetwork = 0x2D4,
		GetState = 0x2D5,
		SetPowerSave = 0x2D6,

		WiFiStateChangedEvent = 0x800002D7,
	}
	#endregion
}
