/*
 * The kinds of mismatch fall into three groups: command definitions, user-type definitions, and
 * commands implemented in the other wire format, binary versus XML.
 */
namespace Lorvenex.Instruments.Diagnostics
{
    /// <summary>
    /// Defines the possible types of differences between two instruments.
    /// </summary>
    public enum DifferenceType
    {
        MissingCommandImplementation,
        ImplementationOfUnsupportedCommand,
		DifferentCommandName,
		MissingCommandMethodImplementation,
        MissingSupportedCommandEntry,
        CommandMethodImplementationInWrongClass,

        /// <summary>
        /// The members from here on concern user types rather than commands.
        /// </summary>
        MissingUserTypeImplementation,
        ImplementationOfUnuspportedUserType,
        ImplementationOfUnuspportedUserTypeMember,
        MissingUserTypeMember,
        DifferentUserTypeName,

        BinaryImplementationForXmlCommand,
        XmlImplementationForBinaryCommand
    }
}
