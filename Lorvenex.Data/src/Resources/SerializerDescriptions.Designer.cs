namespace Lorvenex.Data.Resources {
    
    /// <summary>
    ///   Descriptions the serializers add to the elements they write in the fully documented
    ///   format (FormatOption.FullDocumented). Keys looked up by name (ScaleSettings_Description_,
    ///   ScaleTolerance_Description_, Spectrum_Description_ followed by an id) that the resource
    ///   does not hold give null.
    /// </summary>
    public class SerializerDescriptions {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal SerializerDescriptions() {
        }
        
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Lorvenex.Data.Resources.SerializerDescriptions", typeof(SerializerDescriptions).Assembly);
                }
                return resourceMan;
            }
        }
        
        public static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }
        
        public static string MeasureValue_Description {
            get { return ResourceManager.GetString("MeasureValue_Description", resourceCulture); }
        }
        
        public static string Standard_Description {
            get { return ResourceManager.GetString("Standard_Description", resourceCulture); }
        }
        
        public static string StandardGroup_Description {
            get { return ResourceManager.GetString("StandardGroup_Description", resourceCulture); }
        }
    }
}
