using System.IO.Ports;

namespace Lorvenex.Instruments.Diagnostics.Common.Model
{
    /// <summary>
    /// The stored settings of one serial port of the UART logger. Name is the port (e.g. COM3),
    /// PortName the header the user gave it.
    /// </summary>
    public class PortConfigData
    {
        public string Name { get; set; }
        public string PortName { get; set; }
        public int Baud { get; set; }
        public int DataBits { get; set; }
        public Parity Parity { get; set; }
        public StopBits StopBits { get; set; }
        public bool LineByLine { get; set; }
        public bool ZoomOut { get; set; }
        public bool IsLogging { get; set; }
    }
}
