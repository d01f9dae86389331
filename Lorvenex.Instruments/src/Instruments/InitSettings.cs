/*
 * Holds the startup options for instrument discovery: which transports are enabled, the IP
 * addresses to search, cloud devices and names for certificates, a test server and logging. TCP/IP
 * and USB are enabled by default and cloud connections are not. The two lists are created empty in
 * the constructor and can only be replaced from inside the class, so callers add to them.
 */
using System.Net;
using System.Collections.Generic;

#pragma warning disable 1591

namespace Lorvenex.Instruments
{
	public class InitSettings
	{
		#region PROPERTIES

		public List<IPAddress> IPAddressRanges { get; private set; }

		public bool USBAutoConnect { get; set; }

		public bool EnableTCPIP { get; set; } = true;

		public bool EnableUSB { get; set; } = true;

		public bool EnableCloudConnections { get; set; }

		public List<string> CloudDeviceList { get; private set; }

		public string CertificateName { get; set; }

		public string DclTestServerAddress { get; set; }

		public string LogName { get; set; }

		#endregion
		#region CONSTRUCTORS

		public InitSettings()
		{
			IPAddressRanges = new List<IPAddress>();
			CloudDeviceList = new List<string>();
		}

		#endregion
		#region METHODS

		/// <summary>
		/// Resolves the text through LocalInstrumentProvider.GetHosts and appends every resulting
		/// address; a null result adds nothing.
		/// </summary>
		public void AddIPAddress(string address)
		{
			var addressRange = LocalInstrumentProvider.GetHosts(address);
			if (addressRange != null)
				IPAddressRanges.AddRange(addressRange);
		}

		#endregion
	}
}
