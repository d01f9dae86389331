/*
 * Extends the DataCommandBase constructors with one settable Parameters collection; the id,
 * source, destination and name handling all happens in the base class.
 */
namespace Lorvenex.Data.Communication
{
    /// <summary>
    /// A command sent to an instrument (written as Command), with its Parameters.
    /// </summary>
    public class DataCommand : DataCommandBase
    {
        /// <summary>
        /// Stays null until Parameters is set, because no constructor creates a collection.
        /// </summary>
        private ParameterCollection parameters;

        public DataCommand(int id)
            : base(id)
        {
        }

        public DataCommand(int id, string name)
            : base(id, name)
        {
        }

        public DataCommand(int id, int sourceId, int destinationId, string name)
            : base(id, sourceId, destinationId, name)
        {
        }

        public ParameterCollection Parameters
        {
            get { return parameters; }
            // Replaces the whole collection and reports the change under the name Parameters.
            set { SetProperty(value, out parameters, nameof(Parameters)); }
        }
    }
}
