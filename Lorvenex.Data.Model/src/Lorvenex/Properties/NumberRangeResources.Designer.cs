namespace Lorvenex.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class NumberRangeResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal NumberRangeResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Lorvenex.Properties.NumberRangeResources", typeof(NumberRangeResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string NumberRange_Description_0 {
            get {
                return ResourceManager.GetString("NumberRange_Description_0", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_1 {
            get {
                return ResourceManager.GetString("NumberRange_Description_1", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_10 {
            get {
                return ResourceManager.GetString("NumberRange_Description_10", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_10000 {
            get {
                return ResourceManager.GetString("NumberRange_Description_10000", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_10001 {
            get {
                return ResourceManager.GetString("NumberRange_Description_10001", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_1001 {
            get {
                return ResourceManager.GetString("NumberRange_Description_1001", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_1002 {
            get {
                return ResourceManager.GetString("NumberRange_Description_1002", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_10020 {
            get {
                return ResourceManager.GetString("NumberRange_Description_10020", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_1003 {
            get {
                return ResourceManager.GetString("NumberRange_Description_1003", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_10030 {
            get {
                return ResourceManager.GetString("NumberRange_Description_10030", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_10031 {
            get {
                return ResourceManager.GetString("NumberRange_Description_10031", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_10032 {
            get {
                return ResourceManager.GetString("NumberRange_Description_10032", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_10033 {
            get {
                return ResourceManager.GetString("NumberRange_Description_10033", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_10034 {
            get {
                return ResourceManager.GetString("NumberRange_Description_10034", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_10035 {
            get {
                return ResourceManager.GetString("NumberRange_Description_10035", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_10036 {
            get {
                return ResourceManager.GetString("NumberRange_Description_10036", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_10037 {
            get {
                return ResourceManager.GetString("NumberRange_Description_10037", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_10038 {
            get {
                return ResourceManager.GetString("NumberRange_Description_10038", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_10039 {
            get {
                return ResourceManager.GetString("NumberRange_Description_10039", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_1004 {
            get {
                return ResourceManager.GetString("NumberRange_Description_1004", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_10050 {
            get {
                return ResourceManager.GetString("NumberRange_Description_10050", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_10051 {
            get {
                return ResourceManager.GetString("NumberRange_Description_10051", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_1007 {
            get {
                return ResourceManager.GetString("NumberRange_Description_1007", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_10070 {
            get {
                return ResourceManager.GetString("NumberRange_Description_10070", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_10071 {
            get {
                return ResourceManager.GetString("NumberRange_Description_10071", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_10072 {
            get {
                return ResourceManager.GetString("NumberRange_Description_10072", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_10073 {
            get {
                return ResourceManager.GetString("NumberRange_Description_10073", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_1008 {
            get {
                return ResourceManager.GetString("NumberRange_Description_1008", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_10080 {
            get {
                return ResourceManager.GetString("NumberRange_Description_10080", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_1009 {
            get {
                return ResourceManager.GetString("NumberRange_Description_1009", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_1019 {
            get {
                return ResourceManager.GetString("NumberRange_Description_1019", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_1020 {
            get {
                return ResourceManager.GetString("NumberRange_Description_1020", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_1021 {
            get {
                return ResourceManager.GetString("NumberRange_Description_1021", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_1022 {
            get {
                return ResourceManager.GetString("NumberRange_Description_1022", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_1023 {
            get {
                return ResourceManager.GetString("NumberRange_Description_1023", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_1024 {
            get {
                return ResourceManager.GetString("NumberRange_Description_1024", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_1025 {
            get {
                return ResourceManager.GetString("NumberRange_Description_1025", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_1026 {
            get {
                return ResourceManager.GetString("NumberRange_Description_1026", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_1027 {
            get {
                return ResourceManager.GetString("NumberRange_Description_1027", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_1028 {
            get {
                return ResourceManager.GetString("NumberRange_Description_1028", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_1029 {
            get {
                return ResourceManager.GetString("NumberRange_Description_1029", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_1031 {
            get {
                return ResourceManager.GetString("NumberRange_Description_1031", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_1034 {
            get {
                return ResourceManager.GetString("NumberRange_Description_1034", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_1038 {
            get {
                return ResourceManager.GetString("NumberRange_Description_1038", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_1039 {
            get {
                return ResourceManager.GetString("NumberRange_Description_1039", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_1040 {
            get {
                return ResourceManager.GetString("NumberRange_Description_1040", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_1041 {
            get {
                return ResourceManager.GetString("NumberRange_Description_1041", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_1042 {
            get {
                return ResourceManager.GetString("NumberRange_Description_1042", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_1050 {
            get {
                return ResourceManager.GetString("NumberRange_Description_1050", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_1051 {
            get {
                return ResourceManager.GetString("NumberRange_Description_1051", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_1056 {
            get {
                return ResourceManager.GetString("NumberRange_Description_1056", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_1064 {
            get {
                return ResourceManager.GetString("NumberRange_Description_1064", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_1065 {
            get {
                return ResourceManager.GetString("NumberRange_Description_1065", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_1066 {
            get {
                return ResourceManager.GetString("NumberRange_Description_1066", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_11 {
            get {
                return ResourceManager.GetString("NumberRange_Description_11", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_115 {
            get {
                return ResourceManager.GetString("NumberRange_Description_115", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_12 {
            get {
                return ResourceManager.GetString("NumberRange_Description_12", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_1210 {
            get {
                return ResourceManager.GetString("NumberRange_Description_1210", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_1211 {
            get {
                return ResourceManager.GetString("NumberRange_Description_1211", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_1212 {
            get {
                return ResourceManager.GetString("NumberRange_Description_1212", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_1213 {
            get {
                return ResourceManager.GetString("NumberRange_Description_1213", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_1214 {
            get {
                return ResourceManager.GetString("NumberRange_Description_1214", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_1215 {
            get {
                return ResourceManager.GetString("NumberRange_Description_1215", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_1216 {
            get {
                return ResourceManager.GetString("NumberRange_Description_1216", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_1217 {
            get {
                return ResourceManager.GetString("NumberRange_Description_1217", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_1218 {
            get {
                return ResourceManager.GetString("NumberRange_Description_1218", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_125 {
            get {
                return ResourceManager.GetString("NumberRange_Description_125", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_13 {
            get {
                return ResourceManager.GetString("NumberRange_Description_13", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_14 {
            get {
                return ResourceManager.GetString("NumberRange_Description_14", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_145 {
            get {
                return ResourceManager.GetString("NumberRange_Description_145", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_15 {
            get {
                return ResourceManager.GetString("NumberRange_Description_15", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_15000 {
            get {
                return ResourceManager.GetString("NumberRange_Description_15000", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_15001 {
            get {
                return ResourceManager.GetString("NumberRange_Description_15001", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_15002 {
            get {
                return ResourceManager.GetString("NumberRange_Description_15002", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_15003 {
            get {
                return ResourceManager.GetString("NumberRange_Description_15003", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_15004 {
            get {
                return ResourceManager.GetString("NumberRange_Description_15004", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_15005 {
            get {
                return ResourceManager.GetString("NumberRange_Description_15005", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_15006 {
            get {
                return ResourceManager.GetString("NumberRange_Description_15006", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_16 {
            get {
                return ResourceManager.GetString("NumberRange_Description_16", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_17 {
            get {
                return ResourceManager.GetString("NumberRange_Description_17", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_175 {
            get {
                return ResourceManager.GetString("NumberRange_Description_175", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_18 {
            get {
                return ResourceManager.GetString("NumberRange_Description_18", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_19 {
            get {
                return ResourceManager.GetString("NumberRange_Description_19", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_2 {
            get {
                return ResourceManager.GetString("NumberRange_Description_2", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_210 {
            get {
                return ResourceManager.GetString("NumberRange_Description_210", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_27 {
            get {
                return ResourceManager.GetString("NumberRange_Description_27", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_28 {
            get {
                return ResourceManager.GetString("NumberRange_Description_28", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_3 {
            get {
                return ResourceManager.GetString("NumberRange_Description_3", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_30 {
            get {
                return ResourceManager.GetString("NumberRange_Description_30", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_31 {
            get {
                return ResourceManager.GetString("NumberRange_Description_31", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_4 {
            get {
                return ResourceManager.GetString("NumberRange_Description_4", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_45 {
            get {
                return ResourceManager.GetString("NumberRange_Description_45", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_5 {
            get {
                return ResourceManager.GetString("NumberRange_Description_5", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_6 {
            get {
                return ResourceManager.GetString("NumberRange_Description_6", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_60 {
            get {
                return ResourceManager.GetString("NumberRange_Description_60", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_7 {
            get {
                return ResourceManager.GetString("NumberRange_Description_7", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_8 {
            get {
                return ResourceManager.GetString("NumberRange_Description_8", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_800 {
            get {
                return ResourceManager.GetString("NumberRange_Description_800", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_815 {
            get {
                return ResourceManager.GetString("NumberRange_Description_815", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_845 {
            get {
                return ResourceManager.GetString("NumberRange_Description_845", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_85 {
            get {
                return ResourceManager.GetString("NumberRange_Description_85", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_875 {
            get {
                return ResourceManager.GetString("NumberRange_Description_875", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_9 {
            get {
                return ResourceManager.GetString("NumberRange_Description_9", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_948 {
            get {
                return ResourceManager.GetString("NumberRange_Description_948", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_949 {
            get {
                return ResourceManager.GetString("NumberRange_Description_949", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_950 {
            get {
                return ResourceManager.GetString("NumberRange_Description_950", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_959 {
            get {
                return ResourceManager.GetString("NumberRange_Description_959", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_960 {
            get {
                return ResourceManager.GetString("NumberRange_Description_960", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_961 {
            get {
                return ResourceManager.GetString("NumberRange_Description_961", resourceCulture);
            }
        }
        
        internal static string NumberRange_Description_962 {
            get {
                return ResourceManager.GetString("NumberRange_Description_962", resourceCulture);
            }
        }
        
        internal static string OrganizerBYKmacDeviceFamilyStandard_Description {
            get {
                return ResourceManager.GetString("OrganizerBYKmacDeviceFamilyStandard_Description", resourceCulture);
            }
        }
        
        internal static string OrganizerCheckZoneSettings_Description {
            get {
                return ResourceManager.GetString("OrganizerCheckZoneSettings_Description", resourceCulture);
            }
        }
        
        internal static string OrganizerCheckZoneStandard_Description {
            get {
                return ResourceManager.GetString("OrganizerCheckZoneStandard_Description", resourceCulture);
            }
        }
        
        internal static string OrganizerCloudRunnerDeviceFamilyStandard_Description {
            get {
                return ResourceManager.GetString("OrganizerCloudRunnerDeviceFamilyStandard_Description", resourceCulture);
            }
        }
        
        internal static string OrganizerDeviceFamilySettings_Description {
            get {
                return ResourceManager.GetString("OrganizerDeviceFamilySettings_Description", resourceCulture);
            }
        }
        
        internal static string OrganizerDeviceSettings_Description {
            get {
                return ResourceManager.GetString("OrganizerDeviceSettings_Description", resourceCulture);
            }
        }
        
        internal static string OrganizerWaveScanDeviceFamilyStandard_Description {
            get {
                return ResourceManager.GetString("OrganizerWaveScanDeviceFamilyStandard_Description", resourceCulture);
            }
        }
        
        internal static string ScaleToleranceGroup_Description {
            get {
                return ResourceManager.GetString("ScaleToleranceGroup_Description", resourceCulture);
            }
        }
        
        internal static string StandardExportRoot_Description {
            get {
                return ResourceManager.GetString("StandardExportRoot_Description", resourceCulture);
            }
        }
        
        internal static string ValueSettings_Description {
            get {
                return ResourceManager.GetString("ValueSettings_Description", resourceCulture);
            }
        }
        
        internal static string ValueToleranceGroup_Description {
            get {
                return ResourceManager.GetString("ValueToleranceGroup_Description", resourceCulture);
            }
        }
    }
}
