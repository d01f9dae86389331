/*
 * Collects serial port names from recently used port configs and from the ports the system
 * reports. It builds SerialPortConfig objects, restoring saved settings for ports seen before.
 * Recent configs are read once, in the constructor. portNames stays null until Refresh runs:
 * before that, IsPortAvailable gives false and GetAllPortNames gives null, while GetAllPortConfigs
 * refreshes on its first call.
 */
using Lorvenex.Internal;
using Lorvenex.Instruments.Diagnostics.Common.Configuration;
using Lorvenex.Instruments.Diagnostics.Common.Model;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;

namespace Lorvenex.Instruments.Diagnostics.Common.Services
{
    public class UartLoggerService
    {
        List<PortConfigData> recentConfigs;
        List<string> portNames;
        public UartLoggerService()
        {
            recentConfigs = RecentPortsOperations.GetRecentPorts();            
        }

        public bool IsPortAvailable(SerialPortConfig arg) 
        { 
            if(arg is null) return false;
            if(portNames is null)
                return false;
            // Stored names are uppercase, so this check ignores case.
            return portNames.Contains(arg.Name.ToUpper());
        }

        public void Refresh()
        {
            // Recent names come first, then system names. All are uppercased with empties dropped,
            // then deduplicated; recent "com3" plus system "COM3" and "COM4" gives ["COM3",
            // "COM4"].
            portNames = recentConfigs.Where(r => !string.IsNullOrEmpty(r?.Name)).Select(r => r.Name.ToUpper()).ToList();
            portNames.AddRange(SerialPort.GetPortNames()?.Select(s=>s?.ToUpper()).Where(s=>!string.IsNullOrEmpty(s)).Distinct().ToList()??new List<string>());
            portNames = portNames.Distinct().ToList();
            
        }

        public List<string> GetAllPortNames()
        {
            return portNames;
        }

        public List<SerialPortConfig> GetAllPortConfigs()
        {
            if(portNames is null)
            {
                Refresh();
            }

            return portNames?.Select(GetPortConfig)?.ToList();
        }

        public SerialPortConfig GetPortConfig(string name)
        {
            
            // Names match ignoring case, entries with a null Name are skipped, and the first match
            // wins.
            var config = recentConfigs.FirstOrDefault(p => p.Name?.Equals(name,StringComparison.InvariantCultureIgnoreCase) ?? false);
            if (config != null)
            {
                // Saved settings are copied and marked active. The saved PortName becomes the
                // Header, the reverse of the mapping in SaveRecentPorts.
                return new SerialPortConfig(name)
                {
                    Baud = config.Baud,
                    DataBits = config.DataBits,
                    Header = config.PortName,
                    Parity = config.Parity,
                    StopBits = config.StopBits,
                    LineByLine = config.LineByLine,
                    IsActive = true,
                    ZoomOut = config.ZoomOut,
                    IsLogging = config.IsLogging
                };
            }

            // A port with no saved entry gets SerialPortConfig's own defaults.
            return new SerialPortConfig(name);
        }

        public void SaveRecentPorts(List<SerialPortConfig> ports)
        {
            if (ports == null)
                return;

            // This writes the given list as the recent-port data. Configs cached in recentConfigs
            // stay as they were until a new service is created.
            RecentPortsOperations.SetRecentPorts(ports.Select(p => new PortConfigData
            {
                Baud = p.Baud,
                DataBits = p.DataBits,
                LineByLine = p.LineByLine,
                Name = p.Name,
                PortName = p.Header,
                Parity = p.Parity,
                StopBits = p.StopBits,
                ZoomOut = p.ZoomOut,
                IsLogging = p.IsLogging
            }).ToList());
        }
    }
}
