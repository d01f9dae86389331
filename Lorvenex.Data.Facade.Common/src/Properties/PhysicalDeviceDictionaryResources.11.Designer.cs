namespace Lorvenex.Data.Properties {
    public partial class PhysicalDeviceDictionaryResources {
        
        public static string DeviceScaleParameter_992 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_992", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_993 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_993", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_994 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_994", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_995 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_995", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_996 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_996", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_997 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_997", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_998 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_998", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_999 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_999", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameterWS_87 {
            get {
                return ResourceManager.GetString("DeviceScaleParameterWS_87", resourceCulture);
            }
        }
    }
}
