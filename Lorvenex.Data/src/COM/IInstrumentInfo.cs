/*
 * Describes instruments to COM clients. An entry pairs an instrument's details with a provider
 * identifier string, and the info interface exposes names, numbers, link type, firmware version
 * and family codes.
 */
using System;
using System.Runtime.InteropServices;

namespace Lorvenex.Data.COM
{
	[Guid("145A6EB1-2D96-490D-A6E2-D74D672C2205"), ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IInstrumentEntry
	{
		[DispId(1)]
		IInstrumentInfo InstrumentInfo { get; }
		[DispId(2)]
		String ProviderIdentifier { get; }
	}

	[Guid("5B6A888F-163E-4256-8072-080172DF8CA4"), ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IInstrumentInfo
	{
		[DispId(1)]
		String Name { get; }
		[DispId(2)]
		String Identifier { get; }
		[DispId(3)]
		String SerialNumber { get; }
		[DispId(4)]
		int InternalNumber { get; }
		[DispId(5)]
		LinkType LinkType { get; }
		[DispId(6)]
		Version FirmwareVersion { get; }
		[DispId(7)]
		int FamilyType { get; }
		[DispId(8)]
		int SubfamilyType { get; }
		/// <summary>
		/// IPAddress is the only property of this interface with a setter; every other member is
		/// read-only.
		/// </summary>
		[DispId(9)]
		String IPAddress { get; set; }
		[DispId(10)]
		String InstrumentName { get; }
	}
}
