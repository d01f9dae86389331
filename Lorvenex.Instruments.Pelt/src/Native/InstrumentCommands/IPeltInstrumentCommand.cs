using System.Diagnostics.CodeAnalysis;
using Lorvenex.Instruments.Pelt.Native.Parser;

namespace Lorvenex.Instruments.Pelt.Native.InstrumentCommands
{
    /// <summary>
    /// Provides basic structure and features of a Pelt instrument command.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "Nuget distributed APIs may not be changed.")]
    internal interface IPeltInstrumentCommand
    {
        /// <summary>
        /// Gets the command Id by which the instrument identifies the sent command.
        /// 
        /// <para>
        /// The command Id only allows certain values that are thereby defined by the device.
        /// These fixed values can be found in the instrument technical documentation.
        /// </para>
        /// </summary>
        int CommandId { get; }


        /// <summary>
        /// Gets the name of the command.
        /// This is a human readable name for identification of the command.
        /// </summary>
        /// <remarks>
        /// They are sometimes required in certain cases e.g. if <see cref="ICommandParser.ParseResponseData"/> is used.
        /// </remarks>
        string Name { get; }
    }
}
