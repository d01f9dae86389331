/*
 * Lists the outcome states of a measurement, exposed to COM, with implicit values from None = 0 to
 * Warning = 12. Inserting a member shifts the numbers of every member after it.
 */
using System.Runtime.InteropServices;

namespace Lorvenex.Data
{
    [ComVisible(true)]
    [Guid("656ED056-5C45-42EE-AD83-8174BA0CF2A0")]
    public enum MeasureState
    {
        None,
        Green,
        Yellow,
        Red,
        Error,
        Failed,
        InVal,
        NotDefined,
        NotMeasured,
        Pass,
        SingleMeasValPLoFailure,
        TestFailed,
        Warning,
    }
}
