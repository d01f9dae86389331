/*
 * Writes a standard to a native instrument as command 101, "SetStandard". The description declares
 * a Standard parameter and a string "Result" value. RunNative takes the single Standard out of the
 * command parameters, rebuilds it from its string form, stores it and answers "OK".
 */
using System.Linq;
using Lorvenex.Data;
using Lorvenex.Data.Communication;

// ReSharper disable once CheckNamespace
namespace Lorvenex.Instruments.Pelt.Native.InstrumentCommands
{
    internal class PeltSetStandardCommand : PeltInstrumentCommand
    {
        public PeltSetStandardCommand()
            : base(commandId: 101, name: "SetStandard")
        {
        }

        public override DataValueCollection GetCommandDescription()
        {
            var res = new DataValueCollection
            {
                Items =
                {
                    new DataCommand(CommandId, Name)
                    {
                        // The empty version-1.0 Standard declares the parameter's type in the
                        // description.
                        DestinationId = BkCom.Src_SpecificDevice,
                        Data = new Standard(new System.Version(1, 0))
                    }
                }
            };

            var resultData = new DataValueString
            {
                Name = "Result"
            };

            res.Items.Add(new DataCommandResult(CommandId, Name)
            {
                Data = resultData
            });

            return res;
        }

        protected internal override DataCommandResult RunNative(NativePeltInstrument instrument, InstrumentEntry entry, DataCommand command)
        {
            // Single throws InvalidOperationException if the parameters hold no Standard or more
            // than one.
            var standard = command.Parameters.Items.OfType<Standard>().Single();
            // Serializing to a string and parsing it back hands the instrument an instance built
            // from that text, not the object held in the command's parameters.
            standard = StandardOperations.StandardFromString(StandardOperations.StandardAsString(standard));
            instrument.SetStandard(standard);

            // "OK" is returned whenever SetStandard returns; any exception it throws propagates to
            // the caller instead.
            return new DataCommandResult(CommandId)
            {
                Data = new DataValueString
                {
                    Value = "OK"
                }
            };
        }
    }
}
