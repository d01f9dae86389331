using System;
using System.Linq;
using Lorvenex.Instruments;
using Lorvenex.Instruments.Hardware;
using Lorvenex.Instruments.InstrumentCommands;
using Lorvenex.Internal;
using System.Runtime.InteropServices;

#pragma warning disable 1591

namespace Lorvenex.Data
{
	/// <summary>
	/// Represent Lorvenex application informations.
	/// </summary>
	[ComVisible (true)]
	[Guid("9C205722-F570-41ED-9020-29141D388C37")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class AppInfo
	{
		[DispId (1)]
		public AppInfoBlock Bootloader { get; private set; }

		[DispId (2)]
		public AppInfoBlock MainApp { get; private set; }

		[DispId (3)]
		public ExtendedInfoBlock BootloaderExtended { get; private set; }

		[DispId (4)]
		public ExtendedInfoBlock MainAppExtended { get; private set; }

		public AppInfo (byte[] data) :
			this (null, data)
		{
		}

		internal AppInfo (InstrumentCommand command, byte [] data)
		{
			Guard.ThrowArgumentNullException (data);
			// An odd length is rejected before the size check, so it raises the "n x 2" message
			// instead of the size message.
			if ((data.Length % 2) != 0)
				throw new InstrumentBinaryDataCommandException (command, data, "n x 2");
				
			// 144 bytes is two 72-byte blocks; 464 adds two 160-byte extended blocks (144 + 2 x
			// 160). No other length is accepted.
			if ((data.Length == 144) || (data.Length == 464))
			{
				// First block is bootloader info.
				var index = 0;
				// Layout: bootloader at offset 0, main app at 72, bootloader extended at 144, main
				// app extended at 304.
				Bootloader = new AppInfoBlock (data.Take (72).ToArray ());
				
				// Second block is main application info.
				index += 72;
				MainApp = new AppInfoBlock (data.Skip (index).Take (72).ToArray ());

				// Extended info: we assume that both are avaible or none.
				if (data.Length == 464)
				{
					// For a 144-byte reply the extended properties stay null, so callers must
					// check them.
					index += 72;
					BootloaderExtended = new ExtendedInfoBlock (data.Skip (index).Take (160).ToArray ());
					index += 160;
					MainAppExtended = new ExtendedInfoBlock (data.Skip (index).Take (160).ToArray ());
				}
			}
			else
				throw new InstrumentBinaryDataCommandException (command, data, "144 or 384 bytes");
		}
	}

	/// <summary>
	/// Represent Lorvenex application informations.
	/// </summary>
	[ComVisible (true)]
	[Guid("476A8282-1BB2-4544-827E-C8121C7D0F83")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class AppInfoBlock
	{
		/// <summary>
		/// Component type of the application.
		/// </summary>
		[DispId (1)]
		public ComponentType AppType { get; private set; }

		/// <summary>
		/// Release or Debug build type.
		/// </summary>
		[DispId (2)]
		public BuildType BuildType { get; private set; }

		/// <summary>
		/// Instrument family type.
		/// </summary>
		[DispId (3)]
		public FamilyType FamilyType { get; private set; }

		/// <summary>
		/// Subfamily type, if this exists.
		/// </summary>
		[DispId (4)]
		public SubfamilyType SubfamilyType { get; private set; }

		/// <summary>
		/// Version of the application.
		/// </summary>
		[DispId (5)]
		public Version Version { get; private set; }

		/// <summary>
		/// The magic bytes of the application.
		/// </summary>
		[DispId (6)]
		public UInt32 VersionMagicBytes { get; private set; }

		/// <summary>
		/// The length of the application firmware.
		/// </summary>
		[DispId (7)]
		public UInt32 FirmwareLen { get; private set; }
		
		/// <summary>
		/// Firmware CRC16.
		/// </summary>
		[DispId (8)]
		public UInt16 Crc16 { get; private set; }
		
		/// <summary>
		/// Build date, in ASCII.
		/// </summary>
		[DispId (9)]
		public string BuildDate { get; private set; }

		/// <summary>
		/// Build time, in ASCII.
		/// </summary>
		[DispId (10)]
		public string BuildTime { get; private set; }

		/// <summary>
		/// The firmware start address.
		/// </summary>
		[DispId (11)]
		public UInt32 StartAddress { get; private set; }

		/// <summary>
		/// The destination address on the flash memory.
		/// </summary>
		[DispId (12)]
		public UInt32 FlashDestAddress { get; private set; }

		/// <summary>
		/// Reserved.
		/// </summary>
		[DispId (13)]
		public string Reserved { get; private set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="AppInfoBlock"/> class.
		/// </summary>
		/// <param name='data'>
		/// The raw data frame, that it is coming from a comunication request to get Lorvenex Application Informations. Each data block must be an ASCII.
		/// </param>
		public AppInfoBlock(byte[] data)
		{
			// The reads below need at least 72 bytes; a shorter array makes BitConverter throw,
			// although the LINQ string reads would only come back shorter.
			Guard.ThrowArgumentNullException (data);
			
			var index = 0;
			AppType = ComponentTypes.GetComponentType(data[index++]);
			BuildType = BuildTypes.GetBuildType (data[index++]);
			var family = FamilyTypes.GetFamily(data[index++]);
			FamilyType = family;
			var subfamily = data[index++];
			// An unknown family leaves both FamilyType and SubfamilyType null instead of throwing.
			SubfamilyType = family?.GetSubfamily (subfamily);

			// Load version as a standard Version.
			var major = BitConverter.ToUInt16(data, index);
			index += 2;
			var minor = BitConverter.ToUInt16(data, index);
			index += 2;
			var build = BitConverter.ToUInt16(data, index);
			index += 2;
			var revision = BitConverter.ToUInt16(data, index);
			// Each part is a UInt16 read with the host byte order, so each ranges from 0 to 65535
			// and the cast to int cannot go negative.
			Version = new Version ((int)major, (int)minor, (int)build, (int)revision);
			index += 2;

			// Magic bytes.
			VersionMagicBytes = BitConverter.ToUInt32(data, index);
			index += 4;

			// Firmware length.
			FirmwareLen = BitConverter.ToUInt32(data, index);
			index += 4;

			// Crc16.
			Crc16 = BitConverter.ToUInt16 (data, index);
			index += 2;

			// Build Date.
			BuildDate = ToString(data
			                     .Skip(index)
			                     .Take(16)
			                     .ToArray ());
			// The two 16-byte text fields end at offset 56 (index 24 + 32).
			index += 16;

			// Build time.
			BuildTime = ToString(data
			                     .Skip(index)
			                     .Take(16)
			                     .ToArray ());
			index += 16;

			// Start address.
			StartAddress = BitConverter.ToUInt32 (data, index);
			// Offsets 56 and 60 hold the two addresses, and the reserved text starts at 64.
			index += 4;

			// Dest address.
			FlashDestAddress = BitConverter.ToUInt32(data, index);
			index += 4;

			// Reserved.
			Reserved = ToString (data
			                     .Skip (index)
			                     .Take(10)
			                     .ToArray());
		}

		/// <summary>
		/// NUL bytes are dropped wherever they appear, not only as padding, and each other byte
		/// maps straight to the char with the same code, so only ASCII text round-trips.
		/// </summary>
		private string ToString (byte[] data)
		{
			return new string(data
			       .Where (b => b != 0)
			       .Select (b => (char)b)
			       .ToArray ());
		}
	}
}
