using Lorvenex.Data;

namespace Lorvenex.Instruments.Pelt.Descriptions
{
    /// <summary>
    /// Base class for all pelt instrument descriptions
    /// </summary>
    public abstract class PeltInstrumentDescription
    {
        /// <summary>
        /// Returns information about the user types that the instrument can support.
        /// </summary>
        public abstract UserTypeCollection UserTypes { get; }
    }
}
