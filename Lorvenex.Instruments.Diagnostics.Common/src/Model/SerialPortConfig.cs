using System;
using System.IO.Ports;
using This.ViewModels;

namespace Lorvenex.Instruments.Diagnostics.Common.Model
{
    /// <summary>
    /// The settings of one serial port shown in the UART logger. Each change is raised, so the
    /// logger reopens the port with the new settings.
    /// </summary>
    public class SerialPortConfig : NotificationObject
    {
        private string header;
        private int baud = 115200;
        private int dataBits = 8;
        private Parity parity = Parity.None;
        private StopBits stopBits = StopBits.One;
        private bool lineByLine = true;
        private bool isActive;
        private bool zoomOut;
        private bool isLogging;

        public SerialPortConfig(string name)
        {
            Name = name;
            header = name;
        }

        /// <summary>
        /// The port name, e.g. COM3.
        /// </summary>
        public string Name { get; private set; }

        public string Header { get => header; set => SetProperty(value, ref header, () => Header); }
        public int Baud { get => baud; set => SetProperty(value, ref baud, () => Baud); }
        public int DataBits { get => dataBits; set => SetProperty(value, ref dataBits, () => DataBits); }
        public Parity Parity { get => parity; set => SetProperty(value, ref parity, () => Parity); }
        public StopBits StopBits { get => stopBits; set => SetProperty(value, ref stopBits, () => StopBits); }
        public bool LineByLine { get => lineByLine; set => SetProperty(value, ref lineByLine, () => LineByLine); }
        public bool IsActive { get => isActive; set => SetProperty(value, ref isActive, () => IsActive); }
        public bool ZoomOut { get => zoomOut; set => SetProperty(value, ref zoomOut, () => ZoomOut); }
        public bool IsLogging { get => isLogging; set => SetProperty(value, ref isLogging, () => IsLogging); }

        /// <summary>
        /// A config equals another config of the same port, and also the port's name itself (the
        /// logger looks new port names up in its configs this way); case is ignored.
        /// </summary>
        public override bool Equals(object obj)
        {
            var name = obj is SerialPortConfig config ? config.Name : obj as string;
            return name != null && string.Equals(Name, name, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return Name?.ToUpperInvariant().GetHashCode() ?? 0;
        }
    }
}
