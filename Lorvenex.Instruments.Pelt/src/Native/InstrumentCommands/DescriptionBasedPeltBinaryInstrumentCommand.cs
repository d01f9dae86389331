/*
 * Abstract base for binary Pelt commands. It copies CommandId and Name from a
 * ClassicBinaryCommandDescription into PeltBinaryInstrumentCommand and keeps the description. A
 * null description throws while the base arguments are evaluated.
 */
using Lorvenex.Data.Communication;
using Lorvenex.Instruments.Classic.Descriptions;
using Lorvenex.Instruments.Pelt.Descriptions;

namespace Lorvenex.Instruments.Pelt.Native.InstrumentCommands
{
    internal abstract class DescriptionBasedPeltBinaryInstrumentCommand : PeltBinaryInstrumentCommand
    {
        public ClassicBinaryCommandDescription Description { get; }

        protected DescriptionBasedPeltBinaryInstrumentCommand(ClassicBinaryCommandDescription description) : base(
            description.CommandId, description.Name)
        {
            this.Description = description;
        }
    }
}
