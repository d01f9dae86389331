/*
 * Lists the kinds of link used to reach an instrument, exposed to COM. Values are implicit, from
 * Unknown = 0 up to DCL = 8.
 */
using System.Runtime.InteropServices;

namespace Lorvenex.Data
{
    [ComVisible(true)]
    [Guid("7AE44AD5-B862-4375-847B-2DF45A8FDC51")]
    public enum LinkType
    {
        Unknown,
        Internal,
        UART,
        USB,
        TCPIP,
        SPI,
        HTTP,
        WebSocket,
        DCL
    }
}
