/*
 * One remembered network entry, surfaced through IWiFiSettings.WiFiHistories. The setters are
 * internal, so only this assembly fills entries, and the class is not marked COM-visible.
 */
using System;
namespace Lorvenex.Data
{
	public class WiFiHistory
	{
        public int SSID_Entry_Id { get; internal set; }

        public DateTimeOffset LastConnected { get; internal set; }

        public String SSID { get; internal set; }

        public String Password { get; internal set; }

        public WiFiSecurity Security { get; internal set; }

        public Int32 Channel { get; internal set; }
	}
}
