/*
 * COM-visible power-save setting whose user-type names match the member names; WiFiState holds it
 * as nullable, so the setting can be absent.
 */
using System;
using System.Runtime.InteropServices;
using Lorvenex.Data.Annotations;

namespace Lorvenex.Data
{
    [ComVisible(true)]
    [Guid("2AB6D8D6-3016-4386-AE44-AF51E96D390D")]
    [EnumUserType("PowerSaveModes")]
    public enum PowerSaveModes
    {
        [EnumUserTypeValue("Disabled")]
        Disabled = 0,
        [EnumUserTypeValue("Normal")]
        Normal = 1,
        [EnumUserTypeValue("Maximum")]
        Maximum = 2
    }
}
