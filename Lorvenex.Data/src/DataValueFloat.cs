/*
 * Holds one float as a DataValueBase item. Besides the id and value constructors, it has a copy
 * constructor that takes the id, name, description and value from another instance.
 */
namespace Lorvenex.Data
{
    public class DataValueFloat : DataValueBase
    {
        private float value;

        public DataValueFloat()
        {
        }

        public DataValueFloat(int id)
            : base(id)
        {
        }

        public DataValueFloat(float value)
        {
            this.value = value;
        }

        public DataValueFloat(int id, float value)
            : base(id)
        {
            this.value = value;
        }

        /// <summary>
        /// Copies id, name, description and value.
        /// </summary>
        public DataValueFloat(DataValueFloat copyFrom)
        {
            // Runs first, so a null source throws ArgumentNullException before any of its members
            // is read.
            Lorvenex.Internal.Guard.ThrowArgumentNullException(copyFrom);
            Id = copyFrom.Id;
            SetNameUnsafe(copyFrom.Name);
            Description = copyFrom.Description;
            // Assigns the field directly instead of going through the Value setter.
            value = copyFrom.Value;
        }

        public float Value
        {
            get { return value; }
            set { SetProperty(value, out this.value, nameof(Value)); }
        }

        public override string ToString()
        {
            return string.Format("{0} {{Id={1};Name={2};Value={3}}}", GetType().Name, Id, Name, Value);
        }
    }
}
