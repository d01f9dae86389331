namespace Lorvenex.Data
{
    /// <summary>
    /// A value that is one member of a UserType. When the type is not known, the type name and
    /// value text read from a file are kept as strings so that they can be written back.
    /// </summary>
    public class DataValueEnum : DataValueBase
    {
        private UserType type;
        private UserTypeValue value;
        private string typeAsString;
        private string valueAsString;

        public DataValueEnum()
        {
        }

        public DataValueEnum(int id)
            : base(id)
        {
        }

        public DataValueEnum(int id, UserType type, UserTypeValue value)
            : base(id)
        {
            this.type = type;
            this.value = value;
        }

        /// <summary>
        /// An enum value given by its type name and value text only.
        /// </summary>
        public DataValueEnum(string name, string typeAsString, string valueAsString)
        {
            SetNameUnsafe(name);
            this.typeAsString = typeAsString;
            this.valueAsString = valueAsString;
        }

        public UserType Type
        {
            get { return type; }
            set { SetProperty(value, out type, nameof(Type)); }
        }

        public UserTypeValue Value
        {
            get { return value; }
            set { SetProperty(value, out this.value, nameof(Value)); }
        }

        public string TypeAsString
        {
            get { return typeAsString; }
            set { SetProperty(value, out typeAsString, nameof(TypeAsString)); }
        }

        public string ValueAsString
        {
            get { return valueAsString; }
            set { SetProperty(value, out valueAsString, nameof(ValueAsString)); }
        }
    }
}
