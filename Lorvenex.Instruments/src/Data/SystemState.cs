/*
 * COM-visible system state whose user-type names match each member.
 * IDeveloperInstrument.SetSystemState takes one of these values, numbered 0 to 4 from Customer to
 * Sterilize.
 */
using System;
using System.Runtime.InteropServices;
using Lorvenex.Data.Annotations;

namespace Lorvenex.Data
{
    [ComVisible(true)]
    [Guid("5F0D3AA3-BE53-43FC-B2C1-C713B6F8D674")]
    [EnumUserType("SystemState")]
    public enum SystemState
    {
        [EnumUserTypeValue("Customer")]
        Customer = 0,
        [EnumUserTypeValue("Service")]
        Service = 1,
        [EnumUserTypeValue("Developer")]
        Developer = 2,
        [EnumUserTypeValue("Idle")]
        Idle = 3,
        [EnumUserTypeValue("Sterilize")]
        Sterilize = 4
    }
}
