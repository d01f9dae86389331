/*
 * Lists measure value kinds for COM, and the zero default is MeasureValue, not None.
 */
using System.Runtime.InteropServices;

namespace Lorvenex.Data
{
    [ComVisible(true)]
    [Guid("2B197835-DBB5-4A4F-8DE8-8F60F98E2268")]
    public enum MeasureValueType
    {
        MeasureValue,
        PanelMatch,
        Group,
        None,
        Normal,
        Standard,
        Sample,
        CalculatedGroup,
    }
}
