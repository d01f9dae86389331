using System;
using System.Runtime.InteropServices;
using Lorvenex.Data.Annotations;

namespace Lorvenex.Data
{
    /// <summary>
    /// Values 0 to 5 are fixed by position; adding a member belongs at the end, because changing
    /// existing numbers alters what goes to and from the instrument.
    /// </summary>
    [ComVisible(true)]
    [Guid("5176C51F-31B9-4C0E-97BB-8A35B61AE46E")]
    [EnumUserType("SystemSubstate")]
    public enum SystemSubstate
    {
        [EnumUserTypeValue("Measurement")]
        Measurement = 0,
        [EnumUserTypeValue("Idle")]
        Idle = 1,
        [EnumUserTypeValue("Sleep")]
        Sleep = 2,
        [EnumUserTypeValue("Error")]
        Error = 3,
        [EnumUserTypeValue("Edit")]
        Edit = 4,
        [EnumUserTypeValue("Sync")]
        Sync = 5,
        // Reported by instruments that have no substate to tell, such as the PELT gauges.
        [EnumUserTypeValue("Unknown")]
        Unknown = 6
    }
}
