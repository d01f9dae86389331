/*
 * COM-visible Wi-Fi security types. Where a member name uses an underscore, the display name
 * differs from it: for example, WEP_Shared shows as "WEP (Shared)" and WPA2_AES as "WPA2 (AES)".
 */
using System;
using System.Runtime.InteropServices;
using Lorvenex.Data.Annotations;

namespace Lorvenex.Data
{
    [ComVisible(true)]
    [Guid("77358F59-4082-4697-8DC0-6C865EF1B81C")]
    [EnumUserType("WiFiSecurity")]
    public enum WiFiSecurity
    {
        [EnumUserTypeValue("Open")]
        Open = 0,
        [EnumUserTypeValue("WEP (Open)")]
        WEP_Open = 1,
        [EnumUserTypeValue("WEP (Shared)")]
        WEP_Shared = 2,
        [EnumUserTypeValue("WPA (TKIP)")]
        WPA_TKIP = 3,
        [EnumUserTypeValue("WPA (AES)")]
        WPA_AES = 4,
        [EnumUserTypeValue("WPA2 (AES)")]
        WPA2_AES = 5
    }
}
