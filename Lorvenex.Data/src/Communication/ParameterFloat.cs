/*
 * A float data value that also carries optional Min and Max bounds. The bounds are only stored:
 * nothing in this class compares Value with them.
 */
namespace Lorvenex.Data.Communication
{
    public class ParameterFloat : DataValueFloat
    {
        private float? min;
        private float? max;

        public ParameterFloat()
        { }

        public ParameterFloat(int id)
            : base(id)
        { }

        public ParameterFloat(string name)
        {
            Name = name;
        }

        public ParameterFloat(int id, float value)
            : base(id, value)
        { }

        /// <summary>
        /// No id is passed to the base here. The name is then set through the Name setter, so
        /// ValidateName runs on it.
        /// </summary>
        public ParameterFloat(string name, float value)
            : base(value)
        {
            Name = name;
        }

        public float? Min
        {
            get { return min; }
            set { SetProperty(value, out min, nameof(Min)); }
        }

        public float? Max
        {
            get { return max; }
            set { SetProperty(value, out max, nameof(Max)); }
        }
    }
}
