#pragma warning disable 1591

namespace Lorvenex.Data.Properties {
    
    
    public partial class PhysicalDeviceDictionaryResources {
        
        public static string DeviceScaleParameter_2943 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2943", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2944 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2944", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2945 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2945", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2946 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2946", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2947 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2947", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2948 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2948", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2949 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2949", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2950 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2950", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2951 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2951", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2952 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2952", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2953 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2953", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2954 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2954", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2955 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2955", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2956 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2956", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2957 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2957", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2958 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2958", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2959 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2959", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2960 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2960", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2961 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2961", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2962 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2962", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2963 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2963", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2964 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2964", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2965 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2965", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2966 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2966", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2967 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2967", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2968 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2968", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2969 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2969", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2970 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2970", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2971 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2971", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2972 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2972", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2973 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2973", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2974 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2974", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2975 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2975", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2976 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2976", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2977 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2977", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2978 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2978", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2979 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2979", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2980 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2980", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2981 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2981", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2982 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2982", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2983 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2983", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2984 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2984", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2985 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2985", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2986 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2986", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2987 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2987", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2988 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2988", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2989 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2989", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2990 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2990", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2991 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2991", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2992 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2992", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2993 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2993", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2994 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2994", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2995 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2995", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2996 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2996", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2997 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2997", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2998 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2998", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2999 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2999", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_3 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_3", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_30 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_30", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_3000 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_3000", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_3001 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_3001", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_3002 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_3002", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_3003 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_3003", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_3004 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_3004", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_3005 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_3005", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_3006 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_3006", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_3007 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_3007", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_3008 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_3008", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_3009 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_3009", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_3010 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_3010", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_3011 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_3011", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_3012 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_3012", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_3013 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_3013", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_3014 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_3014", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_3015 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_3015", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_3016 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_3016", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_31 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_31", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_32 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_32", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_33 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_33", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_34 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_34", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_37 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_37", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_38 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_38", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_39 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_39", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_4 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_4", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_40 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_40", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_41 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_41", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_42 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_42", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_43 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_43", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_44 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_44", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_45 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_45", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_46 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_46", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_47 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_47", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_48 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_48", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_49 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_49", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_5 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_5", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_50 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_50", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_51 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_51", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_52 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_52", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_53 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_53", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_54 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_54", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_55 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_55", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_56 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_56", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_57 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_57", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_6 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_6", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_60 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_60", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_61 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_61", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_62 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_62", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_63 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_63", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_64 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_64", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_65 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_65", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_66 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_66", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_7 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_7", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_7019 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_7019", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_7020 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_7020", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_7021 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_7021", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_7022 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_7022", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_7023 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_7023", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_7024 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_7024", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_7025 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_7025", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_7026 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_7026", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_7027 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_7027", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_7028 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_7028", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_7029 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_7029", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_7030 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_7030", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_7031 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_7031", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_7032 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_7032", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_7033 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_7033", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_7034 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_7034", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_7035 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_7035", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_7036 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_7036", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_7037 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_7037", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_7038 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_7038", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_7039 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_7039", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_7040 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_7040", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_7041 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_7041", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_7042 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_7042", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_7519 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_7519", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_7520 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_7520", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_7521 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_7521", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_7522 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_7522", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_7523 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_7523", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_7524 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_7524", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_7525 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_7525", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_7526 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_7526", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_7527 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_7527", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_7528 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_7528", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_7529 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_7529", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_7530 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_7530", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_7531 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_7531", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_7532 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_7532", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_7533 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_7533", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_7534 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_7534", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_7535 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_7535", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_7536 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_7536", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_7537 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_7537", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_7538 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_7538", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_7539 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_7539", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_7540 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_7540", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_7541 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_7541", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_7542 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_7542", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_8 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_8", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_80 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_80", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_8019 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_8019", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_8020 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_8020", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_8021 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_8021", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_8022 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_8022", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_8023 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_8023", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_8024 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_8024", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_8025 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_8025", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_8026 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_8026", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_8027 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_8027", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_8028 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_8028", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_8029 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_8029", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_8030 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_8030", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_8031 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_8031", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_8032 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_8032", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_8033 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_8033", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_8034 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_8034", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_8035 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_8035", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_8036 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_8036", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_8037 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_8037", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_8038 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_8038", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_8039 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_8039", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_8040 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_8040", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_8041 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_8041", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_8042 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_8042", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_81 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_81", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_82 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_82", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_83 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_83", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_84 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_84", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_85 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_85", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_86 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_86", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_87 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_87", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_88 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_88", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_89 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_89", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_9 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_9", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_90 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_90", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_91 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_91", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_92 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_92", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_93 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_93", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_94 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_94", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_989 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_989", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_990 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_990", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_991 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_991", resourceCulture);
            }
        }
    }
}
#pragma warning restore 1591
