/*
 * A string data value that also carries an optional minimum and maximum length. This class only
 * stores the two lengths and never checks Value's length against them.
 */
namespace Lorvenex.Data.Communication
{
    public class ParameterString : DataValueString
    {
        private int? minLength;
        private int? maxLength;

        public ParameterString()
        { }

        public ParameterString(int id)
            : base(id)
        { }

        public ParameterString(string name)
        {
            Name = name;
        }

        public ParameterString(int id, string value)
            : base(id, value)
        { }

        /// <summary>
        /// Sets the name after the base constructor has run, through the Name setter, so any
        /// ValidateName override sees it. The id overload takes no name.
        /// </summary>
        public ParameterString(string name, string value)
            : base(value)
        {
            Name = name;
        }

        public int? MinLength
        {
            get { return minLength; }
            set { SetProperty(value, out minLength, nameof(MinLength)); }
        }

        public int? MaxLength
        {
            get { return maxLength; }
            set { SetProperty(value, out maxLength, nameof(MaxLength)); }
        }
    }
}
