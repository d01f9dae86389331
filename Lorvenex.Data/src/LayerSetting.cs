namespace Lorvenex.Data
{
    /// <summary>
    /// Layer Settings
    /// </summary>
    public class LayerSetting : DataValueCollection
    {
        /// <summary>
        /// Fields are assigned only through SetProperty in the setters, so changes to them go
        /// through the base collection's property handling.
        /// </summary>
        private string colorName;
        private string code;
        private string vendor;
        private float velocity;
        /// <summary>
        /// Null means no scale was set, and the serializer then writes no Scale attribute.
        /// </summary>
        private int? scale;

        /// <summary>
        /// Layer Setting
        /// </summary>
        public LayerSetting()
        {

        }

        /// <summary>
        /// Layer Color Name
        /// </summary>
        public string ColorName
        {
            get { return colorName; }
            set { SetProperty(value, out colorName); }
        }

        /// <summary>
        /// Layer Code
        /// </summary>
        public string Code
        {
            get { return code; }
            set { SetProperty(value, out code); }
        }

        /// <summary>
        /// Layer Vendor
        /// </summary>
        public string Vendor
        {
            get { return vendor; }
            set { SetProperty(value, out vendor); }
        }

        /// <summary>
        /// Layer Velocity Setting
        /// </summary>
        public float Velocity
        {
            get { return velocity; }
            set { SetProperty(value, out velocity); }
        }

        /// <summary>
        /// Scale Setting
        /// </summary>
        public int? Scale
        {
            get { return scale; }
            // Setting null clears the scale, so the next write leaves the Scale attribute out.
            set { SetProperty(value, out scale); }
        }

        /// <summary>
        /// 문자열로 바꿉니다.
        /// </summary>
        public override string ToString()
        {
            // Id and Name come from the base collection, giving text like "3 - Front" for Id 3 and
            // Name "Front".
            return string.Format("{0} - {1}", Id, Name);
        }
    }
}
