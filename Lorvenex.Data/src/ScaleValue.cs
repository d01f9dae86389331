/*
 * Holds a float reading from DataValueFloat plus an optional minimum, maximum and standard
 * deviation, two optional integer positions and a ScaleValueState. Each property setter stores its
 * value through the base class's SetProperty, passing its own name. The copy constructor lets the
 * base copy its part, then takes over all six fields.
 */
namespace Lorvenex.Data
{
    /// <summary>
    /// A measured value of one scale, with its spread and its state against the tolerances.
    /// </summary>
    public class ScaleValue : DataValueFloat
    {
        /// <summary>
        /// Each nullable field stays null until its setter or the copy constructor assigns it.
        /// </summary>
        private float? minValue;
        private float? maxValue;
        private float? stdDev;
        private int? transferPosition;
        private int? displayPosition;
        /// <summary>
        /// Unset, this holds the enum's default value.
        /// </summary>
        private ScaleValueState state;

        public ScaleValue()
        {
        }

        public ScaleValue(int id)
            : base(id)
        {
        }

        public ScaleValue(int id, float value)
            : base(id, value)
        {
        }

        /// <summary>
        /// Copies the value with its id, name, description, spread, positions and state.
        /// </summary>
        public ScaleValue(ScaleValue copyFrom)
            : base(copyFrom)
        {
            // These lines read through copyFrom's getters but assign the fields directly, so
            // SetProperty is not run for the copied values.
            minValue = copyFrom.MinValue;
            maxValue = copyFrom.MaxValue;
            stdDev = copyFrom.StdDev;
            transferPosition = copyFrom.TransferPosition;
            displayPosition = copyFrom.DisplayPosition;
            state = copyFrom.State;
        }

        public float? MinValue
        {
            get { return minValue; }
            // The field goes by out, so SetProperty does the write.
            set { SetProperty(value, out minValue, nameof(MinValue)); }
        }

        public float? MaxValue
        {
            get { return maxValue; }
            set { SetProperty(value, out maxValue, nameof(MaxValue)); }
        }

        public float? StdDev
        {
            get { return stdDev; }
            set { SetProperty(value, out stdDev, nameof(StdDev)); }
        }

        public int? TransferPosition
        {
            get { return transferPosition; }
            set { SetProperty(value, out transferPosition, nameof(TransferPosition)); }
        }

        public int? DisplayPosition
        {
            get { return displayPosition; }
            set { SetProperty(value, out displayPosition, nameof(DisplayPosition)); }
        }

        public ScaleValueState State
        {
            get { return state; }
            set { SetProperty(value, out state, nameof(State)); }
        }
    }
}
