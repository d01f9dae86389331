namespace Lorvenex.Data.Communication
{
    public class ParameterEnum : DataValueEnum
    {
        public ParameterEnum()
        { }

        public ParameterEnum(int id)
            : base(id)
        { }

        public ParameterEnum(string name)
        {
            Name = name;
        }

        /// <summary>
        /// A parameter given by the enum type name and value text only.
        /// </summary>
        public ParameterEnum(string name, string typeAsString, string valueAsString)
            : base(name, typeAsString, valueAsString)
        { }
    }
}
