/*
 * Builds an int data value with optional Min and Max bounds, where null means unbounded. Nothing
 * in this class compares Value against the bounds.
 */
namespace Lorvenex.Data.Communication
{
    public class ParameterInt32 : DataValueInt32
    {
        private int? max;
        private int? min;

        public ParameterInt32()
        { }

        public ParameterInt32(int id)
            : base(id)
        { }

        public ParameterInt32(string name)
        {
            Name = name;
        }

        public ParameterInt32(int id, int value)
            : base(id, value)
        { }

        /// <summary>
        /// Uses the parameterless base constructor and assigns Value through the property, unlike
        /// the id overload, which passes the value to the base.
        /// </summary>
        public ParameterInt32(string name, int value)
        {
            Name = name;
            Value = value;
        }

        public int? Min
        {
            get { return min; }
            set { SetProperty(value, out min, nameof(Min)); }
        }

        public int? Max
        {
            get { return max; }
            set { SetProperty(value, out max, nameof(Max)); }
        }
    }
}
