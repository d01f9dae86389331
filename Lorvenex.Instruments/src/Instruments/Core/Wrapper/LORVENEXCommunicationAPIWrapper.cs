/*
 * Wraps a native instrument communication library in static methods. On each call it picks between
 * two import classes, for 32-bit and 64-bit processes, using Environment.Is64BitProcess, and it
 * turns a return code other than RCI_NO_ERROR_ into a LORVENEXCommunicationException. The methods
 * follow the native calls for initialization, connections, text and binary messaging, synchronous
 * and callback-based event waits, and teardown. A shared, settable BUFFERSIZE sizes most receive
 * buffers, and several reads retry with larger buffers while the driver answers RCI_ERR_MSGBUFFER.
 * The file version of the native DLL found in the application's base directory decides which
 * send/receive path SendReceive and Receive take.
 */
namespace Lorvenex.Instruments.Core.Wrapper
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.IO;
	using System.Linq;
	using System.Net;
	using System.Runtime.InteropServices;
	using System.Text;
	using System.Xml.Linq;
	using Lorvenex.Internal;
	using Lorvenex.Logging;

	/// <summary>
	/// Every public member follows the same pattern: call the matching Methods64 or Methods entry
	/// point for the process bitness, compare the int result with ReturnCodes.RCI_NO_ERROR_.Code,
	/// and throw a LORVENEXCommunicationException carrying the code when they differ. The
	/// exceptions are the members whose native function returns void.
	/// </summary>
	public static class LORVENEXCommunicationAPIWrapper
	{
		#region Fields

		private static ILorvenexLogger logger;
		/// <summary>
		/// One static value shared by every caller. It is the fixed buffer size for
		/// GetConnectionInfo and SendReceiveVersion1, and both the starting size and the growth
		/// step for ListAllInstruments. It is also the starting size for Receive when the
		/// send/receive version is 1. The default is 5 * 1024 * 1024 = 5,242,880 bytes.
		/// </summary>
		private static uint BUFFERSIZE = 5 * 1024 * 1024;
		#endregion

		static LORVENEXCommunicationAPIWrapper()
		{
			logger = LoggerManager.CreateLogger(typeof(LORVENEXCommunicationAPIWrapper));
		}

		#region public methods

		/// <summary>
		/// Only affects buffers allocated after the call. Calling it without an argument restores
		/// the 5,242,880-byte default.
		/// </summary>
		public static void SetBufferSize(uint bufferSize = 5 * 1024 * 1024)
		{
			BUFFERSIZE = bufferSize;
		}

		/// <summary>
		/// The native function returns void, so no error code exists to check or turn into an
		/// exception here.
		/// </summary>
		public static void EnableTCPIPConnections()
		{
			if (Environment.Is64BitProcess)
			{
				Methods64.enableTCPIPConnections();
			}
			else
			{
				Methods.enableTCPIPConnections();
			}
		}

		/// <summary>
		/// Rejects null up front, then sends the single address through the same byte-concatenating
		/// path as SetIPAddressRanges.
		/// </summary>
		public static void SetIPAddressRange(IPAddress address)
		{
			Guard.ThrowArgumentNullException(address);
			SetIPAddressRanges(new[] { address });
		}

		/// <summary>
		/// Flattens all addresses into one byte array and passes its total byte length, so the
		/// native side receives the raw address bytes back to back with no separators or
		/// per-address lengths.
		/// </summary>
		public static void SetIPAddressRanges(IEnumerable<IPAddress> addresses)
		{
			var bytes = addresses != null && addresses.Any()
				? addresses.SelectMany(a => a.GetAddressBytes()).ToArray()
				: new byte[0];

			if (Environment.Is64BitProcess)
			{
				// setIPAddressRangeEx returns void, so this method reports no driver errors.
				Methods64.setIPAddressRangeEx(bytes, (uint)bytes.Length);
			}
			else
			{
				Methods.setIPAddressRangeEx(bytes, (uint)bytes.Length);
			}
		}

		/// <summary>
		/// Initializes the driver with only a user name and password through the native init call,
		/// without the TInitSettingsEx block that Init passes to init2.
		/// </summary>
		internal static void InitVersion1(string user, string password)
		{
			var receiveData = Environment.Is64BitProcess
				? Methods64.init(user, password)
				: Methods.init(user, password);

			if (receiveData != ReturnCodes.RCI_NO_ERROR_.Code)
			{
				throw new LORVENEXCommunicationException(receiveData);
			}
		}

		/// <summary>
		/// Passes the settings struct by value to init2, so changes the driver makes to it are not
		/// copied back into the caller's ref argument. Any code other than RCI_NO_ERROR_ becomes a
		/// LORVENEXCommunicationException carrying that code.
		/// </summary>
		internal static void Init(string user, string password, ref TInitSettingsEx settings)
		{
			Guard.ThrowArgumentNullException(settings);

			var receiveData = Environment.Is64BitProcess
				? Methods64.init2(user, password, settings)
				: Methods.init2(user, password, settings);

			if (receiveData != ReturnCodes.RCI_NO_ERROR_.Code)
			{
				throw new LORVENEXCommunicationException(receiveData);
			}
		}

		/// <summary>
		/// The interface name goes to the driver as an ANSI string. A non-success code, such as one
		/// for an unknown interface, surfaces as a LORVENEXCommunicationException with that code.
		/// </summary>
		public static void InitConnection(string interfaceName)
		{
			var receiveData = Environment.Is64BitProcess
				? Methods64.initConnection(interfaceName)
				: Methods.initConnection(interfaceName);

			if (receiveData != ReturnCodes.RCI_NO_ERROR_.Code)
			{
				throw new LORVENEXCommunicationException(receiveData);
			}
		}

		/// <summary>
		/// Counterpart of InitConnection for the same interface name string. It throws on any
		/// non-success code just like the other wrappers.
		/// </summary>
		public static void DeInitConnection(string interfaceName)
		{
			var receiveData = Environment.Is64BitProcess
				? Methods64.deinitConnection(interfaceName)
				: Methods.deinitConnection(interfaceName);

			if (receiveData != ReturnCodes.RCI_NO_ERROR_.Code)
			{
				throw new LORVENEXCommunicationException(receiveData);
			}
		}

		/// <summary>
		/// Shuts down the driver as a whole, as opposed to DeInitConnection, which takes a single
		/// interface name.
		/// </summary>
		public static void DeInit()
		{
			var receiveData = Environment.Is64BitProcess
				? Methods64.deInit()
				: Methods.deInit();

			if (receiveData != ReturnCodes.RCI_NO_ERROR_.Code)
			{
				throw new LORVENEXCommunicationException(receiveData);
			}
		}

		/// <summary>
		/// The buffer is allocated at the current BUFFERSIZE. Because the native getConnectionInfo
		/// returns void, there is no status to check, and the whole buffer, not a reported length,
		/// is decoded as UTF-8.
		/// </summary>
		public static string GetConnectionInfo(string interfaceIdentifier)
		{
			var bytes = new byte[BUFFERSIZE];
			if (Environment.Is64BitProcess)
			{
				Methods64.getConnectionInfo(interfaceIdentifier, bytes, (uint)bytes.Length);
			}
			else
			{
				Methods.getConnectionInfo(interfaceIdentifier, bytes, (uint)bytes.Length);
			}

			return Encoding.UTF8.GetString(bytes);
		}

		/// <summary>
		/// Calls listAllInstruments with ever larger buffers until the driver stops answering
		/// RCI_ERR_MSGBUFFER. It then parses the returned bytes as an XML document.
		/// </summary>
		public static XDocument ListAllInstruments()
		{
			var size = BUFFERSIZE;
			byte[] buffer;
			int length;
			int receivedData;
			do
			{
				// A fresh zeroed buffer is allocated on each attempt. With the default BUFFERSIZE
				// the attempts use 5,242,880, then 10,485,760, then 15,728,640 bytes, and so on.
				buffer = new byte[size];
				// length is reset before each call because it is passed by ref, so a value left
				// over from a failed attempt cannot leak into the next one.
				length = 0;
				receivedData = Environment.Is64BitProcess
					? Methods64.listAllInstruments(buffer, (uint) buffer.Length, ref length)
					: Methods.listAllInstruments(buffer, (uint) buffer.Length, ref length);
				// size is advanced after every call, including the successful one. The value is
				// only read again if the loop repeats.
				size += BUFFERSIZE;
			} while (receivedData == ReturnCodes.RCI_ERR_MSGBUFFER.Code);

			if (receivedData != ReturnCodes.RCI_NO_ERROR_.Code)
			{
				throw new LORVENEXCommunicationException(receivedData);
			}

			// Only the first length bytes reported by the driver are decoded, so unused buffer
			// space is not part of the XML text. XDocument.Parse throws if that text is not
			// well-formed XML.
			var str = Encoding.UTF8.GetString(buffer, 0, length);
			return XDocument.Parse(str);
		}

		/// <summary>
		/// Passes the identifier together with its character count. It returns the event code and
		/// parameter that the driver writes into the two ref values, both of which start at 0.
		/// </summary>
		public static WaitForEventExResult WaitForEventEx(uint waitEvent, string identifier)
		{
			Guard.ThrowArgumentNullException(identifier);
			uint receivedEvent = 0;
			uint param = 0;

			var receiveData = Environment.Is64BitProcess
				? Methods64.waitForEventEx(waitEvent, ref receivedEvent, identifier, (uint)identifier?.Length, ref param)
				: Methods.waitForEventEx(waitEvent, ref receivedEvent, identifier, (uint)identifier?.Length, ref param);

			if (receiveData != ReturnCodes.RCI_NO_ERROR_.Code)
			{
				throw new LORVENEXCommunicationException(receiveData);
			}

			return new WaitForEventExResult(receivedEvent, param);
		}

		/// <summary>
		/// Waits for an event that can carry a binary payload and an identifier string filled in by
		/// the driver. It starts with a 1 MiB data buffer and allows one resize when the payload
		/// does not fit.
		/// </summary>
		public static WaitForEventExResult WaitForEventDataEx(uint waitEvent)
		{
			uint receivedEvent = 0;
			uint param = 0;
			int receivedDataLength = 0;
			uint bufferDataLength = 1024*1024; // 1MB
			var retry = false;
			byte[] buffer;
			StringBuilder identifier;
			int receiveData;
			do
			{
				// Both the data buffer and the 256-character identifier builder are recreated on
				// the retry, so neither carries anything over from the failed attempt.
				buffer = new byte[bufferDataLength];
				identifier = new StringBuilder(256);

				receiveData = Environment.Is64BitProcess
					? Methods64.waitForEventDataEx(waitEvent, ref receivedEvent, identifier, (uint)identifier.Capacity,
						ref param, buffer, (uint)buffer.Length,
						ref receivedDataLength)
					: Methods.waitForEventDataEx(waitEvent, ref receivedEvent, identifier, (uint)identifier.Capacity, ref param,
						buffer, (uint)buffer.Length,
						ref receivedDataLength);

				// The loop exits in three cases: after the single retry has run, whenever the
				// result is anything other than RCI_ERR_MSGBUFFER, or when the driver reports no
				// usable length. The code after the loop decides between success and exception.
				if (retry || receiveData != ReturnCodes.RCI_ERR_MSGBUFFER.Code || receivedDataLength <= 0)
				{
					break;
				}

				// Sizes the retry buffer from the length the driver reported, plus one byte. For
				// example, a reported 3,000,000 bytes gives a 3,000,001-byte buffer on the second
				// call.
				bufferDataLength = (uint)(receivedDataLength + 1);
				retry = true;
			} while (true);

			if (receiveData != ReturnCodes.RCI_NO_ERROR_.Code)
			{
				throw new LORVENEXCommunicationException(receiveData);
			}

			// Copies exactly receivedDataLength bytes, so the returned payload does not include
			// the unused tail of the larger buffer.
			var data = new byte[receivedDataLength];
			Array.Copy(buffer, data, data.Length);

			return new WaitForEventExResult(receivedEvent, param, data, identifier.ToString());
		}
		
		/// <summary>
		/// Registers a managed callback with the native driver. The native side receives a function
		/// pointer to the private StartWaitForEventAsyncHandler, which forwards each event to the
		/// action stored in Handler.
		/// </summary>
		public static void StartWaitForEventAsync(Action<uint, string, uint> action)
		{
			Guard.ThrowArgumentNullException(action);

			// The delegate is held in a local variable so that the same instance whose pointer
			// goes to native code can later be stored in Handler.StartWaitForEventAsyncDelegate. A
			// delegate turned into a function pointer must stay referenced for as long as native
			// code may call it.
			Handler.AsyncCommunicationEventHandler handler = StartWaitForEventAsyncHandler;
			var handlerPointer = Marshal.GetFunctionPointerForDelegate(handler);

			var data = Environment.Is64BitProcess
				? Methods64.startWaitForEventAsync(handlerPointer)
				: Methods.startWaitForEventAsync(handlerPointer);

			// If registration fails, the exception is thrown before Handler is updated, so any
			// previously stored action and delegate are left as they were.
			if (data != ReturnCodes.RCI_NO_ERROR_.Code)
			{
				throw new LORVENEXCommunicationException(data);
			}

			// The action and delegate are stored only after the native call succeeds. Until then,
			// a callback that arrives early finds a null handler and is ignored by the
			// null-conditional invoke.
			Handler.StartWaitForEventAsyncHandler = action;
			Handler.StartWaitForEventAsyncDelegate = handler;
		}

		/// <summary>
		/// Native entry point for asynchronous events. The null-conditional call makes events
		/// arriving while no action is stored, such as after StopWaitForEventAsync cleared it, do
		/// nothing.
		/// </summary>
		private static void StartWaitForEventAsyncHandler(uint receivedEvent, string identifier, uint parameter)
		{
			Handler.StartWaitForEventAsyncHandler?.Invoke(receivedEvent, identifier, parameter);
		}

		/// <summary>
		/// Clears the stored action and delegate before asking the driver to stop. From that point
		/// on, callbacks still delivered are dropped by the null check in the forwarding handler.
		/// </summary>
		public static void StopWaitForEventAsync()
		{
			Handler.StartWaitForEventAsyncHandler = null;
			Handler.StartWaitForEventAsyncDelegate = null;

			var receiveData = Environment.Is64BitProcess
				? Methods64.stopWaitForEventAsync()
				: Methods.stopWaitForEventAsync();

			if (receiveData != ReturnCodes.RCI_NO_ERROR_.Code)
			{
				throw new LORVENEXCommunicationException(receiveData);
			}
		}

		/// <summary>
		/// Encodes the text as UTF-8 and passes the byte count, not the character count, to the
		/// driver. For example, "é" is one character but two bytes.
		/// </summary>
		public static void Send(string identifier, string data)
		{
			Guard.ThrowArgumentNullException(identifier);
			Guard.ThrowArgumentNullException(data);

			var bytes = Encoding.UTF8.GetBytes(data);

			var receiveData = Environment.Is64BitProcess
				? Methods64.Send(identifier, bytes, (uint)bytes.Length)
				: Methods.Send(identifier, bytes, (uint)bytes.Length);

			if (receiveData != ReturnCodes.RCI_NO_ERROR_.Code)
			{
				throw new LORVENEXCommunicationException(receiveData);
			}
		}

		/// <summary>
		/// Chooses how large the first receive buffer is from the DLL's send/receive version, then
		/// decodes only the received byte count as UTF-8.
		/// </summary>
		public static string Receive(string identifier)
		{
			byte[] receivedData;
			int length;

			// Version 1 DLLs start at the fixed BUFFERSIZE. Later versions ask the driver for the
			// pending message size first through the one-argument ReceiveBin.
			if (GetSendReceiveVersion() <= 1)
			{
				(receivedData, length) = ReceiveBin(identifier, (int)BUFFERSIZE);
			}
			else
			{
				(receivedData, length) = ReceiveBin(identifier);
			}

			return Encoding.UTF8.GetString(receivedData, 0, length);
		}

		/// <summary>
		/// Queries the size of the pending message with ReceiveBufferSize and uses it as the
		/// starting buffer size for the two-argument ReceiveBin. A failing size query throws before
		/// any receive is attempted.
		/// </summary>
		private static (byte[], int) ReceiveBin(string identifier)
		{
			Guard.ThrowArgumentNullException(identifier);

			var dataSize = 0;
			var receiveData = Environment.Is64BitProcess
				? Methods64.ReceiveBufferSize(identifier, ref dataSize)
				: Methods.ReceiveBufferSize(identifier, ref dataSize);

			if (receiveData != ReturnCodes.RCI_NO_ERROR_.Code)
			{
				throw new LORVENEXCommunicationException(receiveData);
			}

			return ReceiveBin(identifier, dataSize);
		}
	
		/// <summary>
		/// Calls the native Receive in a loop, adding 65,535 bytes to the buffer size each time the
		/// driver answers RCI_ERR_MSGBUFFER. It returns the last buffer together with the length
		/// the driver reported.
		/// </summary>
		private static (byte[], int) ReceiveBin(string identifier, int dataSize)
		{
			Guard.ThrowArgumentNullException(identifier);

			var size = dataSize;
			byte[] buffer;
			int length;
			int receiveData;
			do
			{
				buffer = new byte[size];
				length = 0;

				receiveData = Environment.Is64BitProcess
					? Methods64.Receive(identifier, buffer, (uint) buffer.Length, ref length)
					: Methods.Receive(identifier, buffer, (uint) buffer.Length, ref length);

				// Example: a starting size of 100,000 bytes is followed by attempts with 165,535
				// and then 231,070 bytes, until the message fits.
				size += 65535;
			} while (receiveData == ReturnCodes.RCI_ERR_MSGBUFFER.Code);

			if (receiveData != ReturnCodes.RCI_NO_ERROR_.Code)
			{
				throw new LORVENEXCommunicationException(receiveData);
			}

			// The returned buffer may be longer than length, so callers use only its first length
			// bytes.
			return (buffer, length);
		}

		/// <summary>
		/// Sends a binary command and returns the binary reply. sourceId defaults to 1 and
		/// destinationId to 11, so the import declarations' own defaults are never used from here.
		/// </summary>
		public static byte[] SendReceive(string identifier, uint commandId, byte[] input, uint sourceId = 1, uint destinationId = 11)
		{
			var version = GetSendReceiveVersion();

			// Command ids 22 and 12 use the separate version threshold from
			// GetCommand22_12Version. For example, with DLL file version 4.3,
			// GetSendReceiveVersion returns 2 but GetCommand22_12Version returns 1, so only these
			// two commands take the version 1 path.
			if (commandId == 22 || commandId == 12)
			{
				version = GetCommand22_12Version();
			}

			if (version == 1)
			{
				return SendReceiveVersion1(identifier, commandId, input, sourceId, destinationId);
			}

			return SendReceiveVersion2(identifier, commandId, input, sourceId, destinationId);
		}

		/// <summary>
		/// Sends and receives in one native call, with a reply buffer fixed at BUFFERSIZE. Unlike
		/// the receive paths, it does not retry with a larger buffer on RCI_ERR_MSGBUFFER; any
		/// non-success code throws.
		/// </summary>
		private static byte[] SendReceiveVersion1(string identifier, uint commandId, byte[] input, uint sourceId = 1, uint destinationId = 11)
		{
			Guard.ThrowArgumentNullException(identifier);

			var receivedData = new byte[BUFFERSIZE];
			var receivedDataLength = 0;
			// A null input is passed through with length 0.
			var inputLength = (uint)(input?.Length ?? 0);

			var data = Environment.Is64BitProcess
				? Methods64.SendReceiveBin(identifier, input, inputLength, receivedData, (uint) receivedData.Length,
					ref receivedDataLength, commandId, sourceId, destinationId)
				: Methods.SendReceiveBin(identifier, input, inputLength, receivedData, (uint) receivedData.Length,
					ref receivedDataLength, commandId, sourceId, destinationId);

			if (data != ReturnCodes.RCI_NO_ERROR_.Code)
			{
				throw new LORVENEXCommunicationException(data);
			}

			// Copies exactly the reported number of reply bytes into a new array, so the result is
			// not padded to BUFFERSIZE.
			var receivedRawData = new byte[receivedDataLength];

			for (var i = 0; i < receivedDataLength; i++)
			{
				receivedRawData[i] = receivedData[i];
			}

			return receivedRawData;
		}

		/// <summary>
		/// Splits the exchange into SendBin followed by a size-aware ReceiveBin on the same
		/// identifier. The reply is therefore read only after the send has returned success.
		/// </summary>
		private static byte[] SendReceiveVersion2(string identifier, uint commandId, byte[] input, uint sourceId = 1, uint destinationId = 11)
		{
			Guard.ThrowArgumentNullException(identifier);

			var data = Environment.Is64BitProcess
				? Methods64.SendBin(identifier, input, (uint)(input?.Length ?? 0), commandId, sourceId, destinationId)
				: Methods.SendBin(identifier, input, (uint)(input?.Length ?? 0), commandId, sourceId, destinationId);

			if (data != ReturnCodes.RCI_NO_ERROR_.Code)
			{
				throw new LORVENEXCommunicationException(data);
			}

			(byte[] receivedData, int length) = ReceiveBin(identifier);

			// The buffer was sized from ReceiveBufferSize, but grows when the driver reports
			// RCI_ERR_MSGBUFFER, so only the received length is returned.
			Array.Resize(ref receivedData, length);
			return receivedData;
		}

		public static void RegisterEventMessage(uint commandId)
		{
			var receiveData = Environment.Is64BitProcess
				? Methods64.registerEventMessage(commandId)
				: Methods.registerEventMessage(commandId);

			if (receiveData != ReturnCodes.RCI_NO_ERROR_.Code)
			{
				throw new LORVENEXCommunicationException(receiveData);
			}
		}

		public static void UnregisterEventMessage(uint commandId)
		{
			var receiveData = Environment.Is64BitProcess
				? Methods64.unregisterEventMessage(commandId)
				: Methods.unregisterEventMessage(commandId);

			if (receiveData != ReturnCodes.RCI_NO_ERROR_.Code)
			{
				throw new LORVENEXCommunicationException(receiveData);
			}
		}

		public static void CancelWaitForEvent()
		{
			var receiveData = Environment.Is64BitProcess
				? Methods64.cancelWaitForEvent()
				: Methods.cancelWaitForEvent();

			if (receiveData != ReturnCodes.RCI_NO_ERROR_.Code)
			{
				throw new LORVENEXCommunicationException(receiveData);
			}
		}

		/// <summary>
		/// Returns the import file name for the current process bitness, which GetFileVersion uses
		/// to find the file on disk.
		/// </summary>
		public static string GetDllName()
		{
			return Environment.Is64BitProcess ? Methods64.DllName : Methods.DllName;
		}

		/// <summary>
		/// Looks only in the application's base directory and returns null when the file is not
		/// there. The version helpers treat a null result as the newer version 2.
		/// </summary>
		public static FileVersionInfo GetFileVersion()
		{
			var dllPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, GetDllName());
			if (File.Exists(dllPath))
			{
				return FileVersionInfo.GetVersionInfo(dllPath);
			}

			return null;
		}

		/// <summary>
		/// Example: DLL file version 4.2 gives 1, while 4.3, 5.0 or a DLL not found in the base
		/// directory give 2.
		/// </summary>
		public static int GetSendReceiveVersion()
		{
			var version = 2;
			var fileVersion = GetFileVersion();
			if (fileVersion != null && fileVersion.FileMajorPart <= 4 && fileVersion.FileMinorPart < 3)
			{
				version = 1;
			}

			return version;
		}

		/// <summary>
		/// Same test as GetSendReceiveVersion but with a minor-part limit of 4. Example: file
		/// version 4.3 gives 1, while 4.4 gives 2.
		/// </summary>
		public static int GetCommand22_12Version()
		{
			var version = 2;
			var fileVersion = GetFileVersion();
			if (fileVersion != null && fileVersion.FileMajorPart <= 4 && fileVersion.FileMinorPart < 4)
			{
				version = 1;
			}

			return version;
		}

		/// <summary>
		/// Uses the same major and minor thresholds as GetSendReceiveVersion. Example: 4.2 gives 1,
		/// while 4.3 gives 2.
		/// </summary>
		public static int GetInitVersion()
		{
			var version = 2;
			var fileVersion = GetFileVersion();
			if (fileVersion != null && fileVersion.FileMajorPart <= 4 && fileVersion.FileMinorPart < 3)
			{
				version = 1;
			}

			return version;
		}

		#endregion

		#region structs

		/// <summary>
		/// Settings block passed by value to init2. Sequential layout keeps the fields in
		/// declaration order for the native side.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		internal struct TInitSettingsEx
		{
			/// <summary>
			/// ByValArray with SizeConst = 4 makes the marshaler embed exactly four bytes inline in
			/// the struct, rather than passing a pointer to the array.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
			public byte[] IPAddressRange;

			/// <summary>
			/// I1 marshals each bool as one byte, instead of the default four-byte Win32 BOOL,
			/// which keeps the native layout at one byte per flag.
			/// </summary>
			[MarshalAs(UnmanagedType.I1)]
			public bool EnableTCPIPConnections;
			[MarshalAs(UnmanagedType.I1)]
			public bool EnableUSB;
			[MarshalAs(UnmanagedType.I1)]
			public bool USBAutoConnect;

			/// <summary>
			/// Fills IPAddressRange with a four-byte array to match SizeConst. A plain
			/// default(TInitSettingsEx) would leave that field null.
			/// </summary>
			public static TInitSettingsEx Create()
			{
				return new TInitSettingsEx
				{
					IPAddressRange = new byte[4]
				};
			}
		}

		#endregion

		#region Methods V4

		/// <summary>
		/// Import declarations for the 32-bit DLL. The public wrappers call these only when
		/// Environment.Is64BitProcess is false. P/Invoke binds each function on its first call, so
		/// this DLL is only loaded if one of its members is actually called.
		/// </summary>
		private static class Methods
		{
			public const string DllName = "LORVENEXCommunication.dll";
			#region init & deIinit

			/// <summary>
			/// The caller passes the buffer and its capacity. The driver writes the bytes used into
			/// pReceivedDataLength and answers RCI_ERR_MSGBUFFER when the capacity is too small,
			/// which the wrapper's retry loop relies on.
			/// </summary>
			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern int listAllInstruments(
				[Out][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1)]
				byte[] pDataDestination,
				[In][MarshalAs(UnmanagedType.U4)] uint vDataDestinationLength,
				[In, Out][MarshalAs(UnmanagedType.U4)] ref int pReceivedDataLength);

			/// <summary>
			/// LPStr marshals both strings as null-terminated ANSI strings.
			/// </summary>
			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern int init(
				[In][MarshalAs(UnmanagedType.LPStr)] string userName,
				[In][MarshalAs(UnmanagedType.LPStr)] string password);

			/// <summary>
			/// The struct parameter carries no ref or Out marker, so it is marshaled by value as an
			/// input only. Any changes the driver makes to it do not reach managed code.
			/// </summary>
			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern int init2(
				[In][MarshalAs(UnmanagedType.LPStr)] string userName,
				[In][MarshalAs(UnmanagedType.LPStr)] string password,
				TInitSettingsEx settings);

			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern int initConnection(
				[In][MarshalAs(UnmanagedType.LPStr)] string pInterface);

			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern int deinitConnection(
				[In][MarshalAs(UnmanagedType.LPStr)] string pInterface);

			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern int deInit();

			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern void enableTCPIPConnections();

			#endregion

			#region send

			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern int Send(
				[In][MarshalAs(UnmanagedType.LPStr)] string pInterface,
				[In][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1)] byte[] pDataSource,
				[In][MarshalAs(UnmanagedType.U4)] uint vDataSourceLength);

			#endregion

			#region receive

			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern int Receive(
				[In][MarshalAs(UnmanagedType.LPStr)] string pInterface,
				[Out][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1)] byte[] pDataDestination,
				[In][MarshalAs(UnmanagedType.U4)] uint vDataDestinationLength,
				[In, Out][MarshalAs(UnmanagedType.U4)] ref int pReceivedDataLength);

			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern int SendReceive(
				[In][MarshalAs(UnmanagedType.LPStr)] string pInterface,
				[In][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1)]
				byte[] pDataSource,
				[In][MarshalAs(UnmanagedType.U4)] uint vDataSourceLength,
				[Out][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1)]
				byte[] pDataDestination,
				[In][MarshalAs(UnmanagedType.U4)] uint vDataDestinationLength,
				[In, Out][MarshalAs(UnmanagedType.U4)] ref int pReceivedDataLength);

			/// <summary>
			/// The optional parameter defaults here, vSourceId 0 and vDestinationId 11, only apply
			/// to direct calls. SendReceiveVersion1 always passes its own values.
			/// </summary>
			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern int SendReceiveBin(
				[In][MarshalAs(UnmanagedType.LPStr)] string pInterface,
				[In][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1)]
				byte[] pDataSource,
				[In][MarshalAs(UnmanagedType.U4)] uint vDataSourceLength,
				[Out][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1)]
				byte[] pDataDestination,
				[In][MarshalAs(UnmanagedType.U4)] uint vDataDestinationLength,
				[In, Out][MarshalAs(UnmanagedType.U4)] ref int pReceivedDataLength,
				[In][MarshalAs(UnmanagedType.U4)] uint vCommandId,
				[In][MarshalAs(UnmanagedType.U4)] uint vSourceId = 0,
				[In][MarshalAs(UnmanagedType.U4)] uint vDestinationId = 11);

			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern int SendBin(
				[In][MarshalAs(UnmanagedType.LPStr)] string pInterface,
				[In][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1)]
				byte[] pDataSource,
				[In][MarshalAs(UnmanagedType.U4)] uint vDataSourceLength,
				[In][MarshalAs(UnmanagedType.U4)] uint vCommandId,
				[In][MarshalAs(UnmanagedType.U4)] uint vSourceId = 0,
				[In][MarshalAs(UnmanagedType.U4)] uint vDestinationId = 11);

			/// <summary>
			/// Writes the size of the pending message for the interface into the ref argument.
			/// ReceiveBin uses it as its first buffer size.
			/// </summary>
			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern int ReceiveBufferSize(
				[In][MarshalAs(UnmanagedType.LPStr)] string pInterface,
				[In, Out][MarshalAs(UnmanagedType.U4)] ref int pReceivedDataLength);

			#endregion

			#region events

			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern int waitForEvent(
				[In][MarshalAs(UnmanagedType.U4)] uint waitEvent,
				[In, Out][MarshalAs(UnmanagedType.U4)] ref uint receivedEvent);

			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern int cancelWaitForEvent();

			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern int waitForEventEx(
				[In][MarshalAs(UnmanagedType.U4)] uint waitEvent, 
				[In, Out][MarshalAs(UnmanagedType.U4)] ref uint receivedEvent,
				[In][MarshalAs(UnmanagedType.LPStr)] string identifier, 
				[In][MarshalAs(UnmanagedType.U4)] uint identifierLength, 
				[In, Out][MarshalAs(UnmanagedType.U4)] ref uint param);

			/// <summary>
			/// The StringBuilder is marshaled in and out as an ANSI buffer whose capacity goes in
			/// identifierLength, so the driver can write the event's identifier into it.
			/// </summary>
			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern int waitForEventDataEx(
				[In][MarshalAs(UnmanagedType.U4)] uint waitEvent, 
				[In, Out][MarshalAs(UnmanagedType.U4)] ref uint receivedEvent,
				[In][Out][MarshalAs(UnmanagedType.LPStr)] StringBuilder identifier, 
				[In][MarshalAs(UnmanagedType.U4)] uint identifierLength,
				[In, Out][MarshalAs(UnmanagedType.U4)] ref uint param, 
				[Out][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1)]
				byte[] pBufferData,
				[In][MarshalAs(UnmanagedType.U4)] uint BufferDataLength, 
				[In, Out][MarshalAs(UnmanagedType.U4)] ref int pReceivedDataLength);

			/// <summary>
			/// Takes a raw function pointer, so the managed delegate behind it has to be kept
			/// referenced by the caller, as StartWaitForEventAsync does through Handler.
			/// </summary>
			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern int startWaitForEventAsync(IntPtr callback);

			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern int stopWaitForEventAsync();

			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern int registerEventMessage(uint commandID);

			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern int unregisterEventMessage(uint commandID);

			#endregion

			#region network
			
			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern void setIPAddressRange(
				[In][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1)]
				byte[] bytes);

			/// <summary>
			/// Receives the concatenated address bytes and their total length as built by
			/// SetIPAddressRanges.
			/// </summary>
			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern void setIPAddressRangeEx(
				[In][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1)] byte[] ipAddressRange,
				[In][MarshalAs(UnmanagedType.U4)] uint dataLength);

			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern void reset(
				[In][MarshalAs(UnmanagedType.LPStr)] string pInterface, 
				[In][MarshalAs(UnmanagedType.U4)] uint resetFlags);
			#endregion

			#region not used

			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern int sicSendCommand(
				[In][MarshalAs(UnmanagedType.I4)] int SicHandle,
				[Out][MarshalAs(UnmanagedType.LPStr)] byte[] pcmd,
				[In][MarshalAs(UnmanagedType.I4)] int CmdLen, 
				[In][MarshalAs(UnmanagedType.I4)] int SendOnly);

			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern int sicRawCommand(
				[In][MarshalAs(UnmanagedType.I4)] int SicHandle,
				[Out][MarshalAs(UnmanagedType.LPStr)] byte[] pcmd,
				[In][MarshalAs(UnmanagedType.I4)] int CmdLen,
				[Out][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1)] byte[] pDataDestination,
				[In][MarshalAs(UnmanagedType.U4)] uint vDataDestinationLength,
				[In, Out][MarshalAs(UnmanagedType.U4)] ref int pReceivedDataLength);

			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern int sicFmtCommand(
				[In][MarshalAs(UnmanagedType.I4)] int SicHandle,
				[Out][MarshalAs(UnmanagedType.LPStr)] byte[] pcmd,
				[In][MarshalAs(UnmanagedType.I4)] int CmdLen,
				[Out][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1)] byte[] pDataDestination,
				[In][MarshalAs(UnmanagedType.U4)] uint vDataDestinationLength,
				[In, Out][MarshalAs(UnmanagedType.U4)] ref int pReceivedDataLength);

			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern int sicOpen(
				[In][MarshalAs(UnmanagedType.I4)] int Com,
				[In][MarshalAs(UnmanagedType.I4)] int InStrum,
				[In, Out][MarshalAs(UnmanagedType.U4)] ref int SicHandle);

			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern int sicClose(
				[In][MarshalAs(UnmanagedType.I4)] int SicHandle);

			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern void getConnectionInfo(
				[In][MarshalAs(UnmanagedType.LPStr)] string Interface,
				[Out][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1)]
				byte[] bytes, [In][MarshalAs(UnmanagedType.U4)] uint dataLength);

			#endregion
		}
		#endregion

		#region Methods V64
		/// <summary>
		/// Import declarations for the 64-bit DLL, with the same entry points and signatures as
		/// Methods. The wrappers call these when Environment.Is64BitProcess is true, because a
		/// process can only load a native DLL that matches its own bitness.
		/// </summary>
		private static class Methods64
		{
			public const string DllName = "LORVENEXCommunicationX64.dll";
			#region init & deIinit

			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern int listAllInstruments(
				[Out][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1)]
				byte[] pDataDestination,
				[In][MarshalAs(UnmanagedType.U4)] uint vDataDestinationLength,
				[In, Out][MarshalAs(UnmanagedType.U4)] ref int pReceivedDataLength);

			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern int init(
				[In][MarshalAs(UnmanagedType.LPStr)] string userName,
				[In][MarshalAs(UnmanagedType.LPStr)] string password);

			/// <summary>
			/// Takes the settings struct by value, exactly as the 32-bit init2 does.
			/// </summary>
			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern int init2(
				[In][MarshalAs(UnmanagedType.LPStr)] string userName,
				[In][MarshalAs(UnmanagedType.LPStr)] string password,
				TInitSettingsEx settings);

			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern int initConnection(
				[In][MarshalAs(UnmanagedType.LPStr)] string pInterface);

			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern int deinitConnection(
				[In][MarshalAs(UnmanagedType.LPStr)] string pInterface);


			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern int deInit();

			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern void enableTCPIPConnections();

			#endregion

			#region send

			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern int Send(
				[In][MarshalAs(UnmanagedType.LPStr)] string pInterface,
				[In][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1)] byte[] pDataSource,
				[In][MarshalAs(UnmanagedType.U4)] uint vDataSourceLength);

			#endregion

			#region receive

			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern int Receive(
				[In][MarshalAs(UnmanagedType.LPStr)] string pInterface,
				[Out][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1)] byte[] pDataDestination,
				[In][MarshalAs(UnmanagedType.U4)] uint vDataDestinationLength,
				[In, Out][MarshalAs(UnmanagedType.U4)] ref int pReceivedDataLength);

			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern int SendReceive(
				[In][MarshalAs(UnmanagedType.LPStr)] string pInterface,
				[In][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1)]
				byte[] pDataSource,
				[In][MarshalAs(UnmanagedType.U4)] uint vDataSourceLength,
				[Out][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1)]
				byte[] pDataDestination,
				[In][MarshalAs(UnmanagedType.U4)] uint vDataDestinationLength,
				[In, Out][MarshalAs(UnmanagedType.U4)] ref int pReceivedDataLength);


			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern int SendReceiveBin(
				[In][MarshalAs(UnmanagedType.LPStr)] string pInterface,
				[In][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1)]
				byte[] pDataSource,
				[In][MarshalAs(UnmanagedType.U4)] uint vDataSourceLength,
				[Out][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1)]
				byte[] pDataDestination,
				[In][MarshalAs(UnmanagedType.U4)] uint vDataDestinationLength,
				[In, Out][MarshalAs(UnmanagedType.U4)] ref int pReceivedDataLength,
				[In][MarshalAs(UnmanagedType.U4)] uint vCommandId,
				[In][MarshalAs(UnmanagedType.U4)] uint vSourceId = 0,
				[In][MarshalAs(UnmanagedType.U4)] uint vDestinationId = 11);

			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern int SendBin(
				[In][MarshalAs(UnmanagedType.LPStr)] string pInterface,
				[In][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1)]
				byte[] pDataSource,
				[In][MarshalAs(UnmanagedType.U4)] uint vDataSourceLength,
				[In][MarshalAs(UnmanagedType.U4)] uint vCommandId,
				[In][MarshalAs(UnmanagedType.U4)] uint vSourceId = 0,
				[In][MarshalAs(UnmanagedType.U4)] uint vDestinationId = 11);

			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern int ReceiveBufferSize(
				[In][MarshalAs(UnmanagedType.LPStr)] string pInterface,
				[In, Out][MarshalAs(UnmanagedType.U4)] ref int pReceivedDataLength);

			#endregion

			#region events

			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern int waitForEvent(
				[In][MarshalAs(UnmanagedType.U4)] uint waitEvent,
				[In, Out][MarshalAs(UnmanagedType.U4)] ref uint receivedEvent);

			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern int cancelWaitForEvent();

			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern int waitForEventEx(
				[In][MarshalAs(UnmanagedType.U4)] uint waitEvent, 
				[In, Out][MarshalAs(UnmanagedType.U4)] ref uint receivedEvent,
				[In][MarshalAs(UnmanagedType.LPStr)] string identifier, 
				[In][MarshalAs(UnmanagedType.U4)] uint identifierLength, 
				[In, Out][MarshalAs(UnmanagedType.U4)] ref uint param);

			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern int waitForEventDataEx(
				[In][MarshalAs(UnmanagedType.U4)] uint waitEvent, 
				[In, Out][MarshalAs(UnmanagedType.U4)] ref uint receivedEvent,
				[In][Out][MarshalAs(UnmanagedType.LPStr)] StringBuilder identifier, 
				[In][MarshalAs(UnmanagedType.U4)] uint identifierLength,
				[In, Out][MarshalAs(UnmanagedType.U4)] ref uint param, 
				[Out][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1)]
				byte[] pBufferData,
				[In][MarshalAs(UnmanagedType.U4)] uint BufferDataLength, 
				[In, Out][MarshalAs(UnmanagedType.U4)] ref int pReceivedDataLength);

			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern int startWaitForEventAsync(IntPtr callback);

			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern int stopWaitForEventAsync();

			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern int registerEventMessage(uint commandID);

			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern int unregisterEventMessage(uint commandID);

			#endregion

			#region network

			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern void setIPAddressRange(
				[In][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1)]
				byte[] bytes);

			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern void setIPAddressRangeEx(
				[In][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1)] byte[] ipAddressRange,
				[In][MarshalAs(UnmanagedType.U4)] uint dataLength);

			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern void reset(
				[In][MarshalAs(UnmanagedType.LPStr)] string pInterface,
				[In][MarshalAs(UnmanagedType.U4)] uint resetFlags);
			#endregion

			#region not used

			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern int sicSendCommand(
				[In][MarshalAs(UnmanagedType.I4)] int SicHandle,
				[Out][MarshalAs(UnmanagedType.LPStr)] byte[] pcmd,
				[In][MarshalAs(UnmanagedType.I4)] int CmdLen,
				[In][MarshalAs(UnmanagedType.I4)] int SendOnly);

			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern int sicRawCommand(
				[In][MarshalAs(UnmanagedType.I4)] int SicHandle,
				[Out][MarshalAs(UnmanagedType.LPStr)] byte[] pcmd,
				[In][MarshalAs(UnmanagedType.I4)] int CmdLen,
				[Out][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1)] byte[] pDataDestination,
				[In][MarshalAs(UnmanagedType.U4)] uint vDataDestinationLength,
				[In, Out][MarshalAs(UnmanagedType.U4)] ref int pReceivedDataLength);

			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern int sicFmtCommand(
				[In][MarshalAs(UnmanagedType.I4)] int SicHandle,
				[Out][MarshalAs(UnmanagedType.LPStr)] byte[] pcmd,
				[In][MarshalAs(UnmanagedType.I4)] int CmdLen,
				[Out][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1)] byte[] pDataDestination,
				[In][MarshalAs(UnmanagedType.U4)] uint vDataDestinationLength,
				[In, Out][MarshalAs(UnmanagedType.U4)] ref int pReceivedDataLength);

			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern int sicOpen(
				[In][MarshalAs(UnmanagedType.I4)] int Com,
				[In][MarshalAs(UnmanagedType.I4)] int InStrum,
				[In, Out][MarshalAs(UnmanagedType.U4)] ref int SicHandle);

			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern int sicClose(
				[In][MarshalAs(UnmanagedType.I4)] int SicHandle);

			[DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
			public static extern void getConnectionInfo(
				[In][MarshalAs(UnmanagedType.LPStr)] string Interface,
				[Out][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1)]
				byte[] bytes, [In][MarshalAs(UnmanagedType.U4)] uint dataLength);

			#endregion
		}
		#endregion
	}
}
