/*
 * Extension methods that turn a DifferenceType into text: ToDescription gives a short heading and
 * ToLongDescription gives a full sentence. Both switches list the same thirteen enum members, and
 * any other value, including an undefined integer cast to the enum, raises
 * ArgumentOutOfRangeException. A new DifferenceType member therefore needs a case in both methods,
 * or CommandDefinitionDifference.Header and Description throw when they are read.
 */
using System;

namespace Lorvenex.Instruments.Diagnostics
{
    public static class DifferenceTypeHelper
    {
        /// <summary>
        /// Feeds CommandDefinitionDifference.Description. Only the DifferentCommandName case uses
        /// additionalInfo; every other case ignores it, so passing null there is harmless.
        /// </summary>
        public static string ToLongDescription(this DifferenceType differenceType, string additionalInfo)
        {
            switch (differenceType)
            {
                case DifferenceType.MissingCommandImplementation:
                    return $"The command implementation is missing.";
                case DifferenceType.ImplementationOfUnsupportedCommand:
                    return $"The implemented command is not supported by the instrument.";
                case DifferenceType.DifferentCommandName:
                    // Interpolation writes a null additionalInfo as nothing, giving "It is named
                    // in the implementation."; with "ScanNetworks" the sentence ends "It is named
                    // ScanNetworks in the implementation."
                    return $"The implemented command has a different name. It is named {additionalInfo} in the implementation.";
                case DifferenceType.MissingUserTypeImplementation:
                    return $"The user type is missing.";
                case DifferenceType.ImplementationOfUnuspportedUserType:
                    return $"The user type is not supported by the instrument.";
                case DifferenceType.ImplementationOfUnuspportedUserTypeMember:
                    return $"The user type member is not supported by the instrument.";
                case DifferenceType.MissingUserTypeMember:
                    return $"The user type member is missing.";
                case DifferenceType.DifferentUserTypeName:
                    return $"The user type has a different name.";
                case DifferenceType.MissingCommandMethodImplementation:
                    return $"The command implementation exists but has no calling function.";
                case DifferenceType.CommandMethodImplementationInWrongClass:
                    return $"The command implementation and calling function exist but in different classes.";
                case DifferenceType.MissingSupportedCommandEntry:
                    return $"The command is used in methods but not returned by the supported commands list.";
                case DifferenceType.BinaryImplementationForXmlCommand:
                    return $"The command is a xml command in the device but is implemented as a binary command.";
                case DifferenceType.XmlImplementationForBinaryCommand:
                    return $"The command is a binary command in the device but is implemented as a xml command.";
                // Reached for any value not matched above, so callers never get null text back.
                default:
                    throw new ArgumentOutOfRangeException(nameof(differenceType), differenceType, null);
            }
        }

        /// <summary>
        /// Feeds CommandDefinitionDifference.Header. It has the same case set as ToLongDescription
        /// and takes no extra information.
        /// </summary>
        public static string ToDescription(this DifferenceType differenceType)
        {
            switch (differenceType)
            {
                case DifferenceType.MissingCommandImplementation:
                    return $"Missing command implementation";
                case DifferenceType.ImplementationOfUnsupportedCommand:
                    return $"Implemented command not supported";
                case DifferenceType.DifferentCommandName:
                    return $"Name mismatch in command";
                case DifferenceType.MissingUserTypeImplementation:
                    return $"Missing user type";
                case DifferenceType.ImplementationOfUnuspportedUserType:
                    return $"Implemented user type not supported";
                case DifferenceType.ImplementationOfUnuspportedUserTypeMember:
                    return $"Implemented user type member not supported";
                case DifferenceType.MissingUserTypeMember:
                    return $"Missing user type member";
                case DifferenceType.DifferentUserTypeName:
                    return $"User type name mismatch";
                case DifferenceType.MissingCommandMethodImplementation:
                    return $"Implemented command unused";
                case DifferenceType.CommandMethodImplementationInWrongClass:
                    return $"Command and function in different classes";
                case DifferenceType.MissingSupportedCommandEntry:
                    return $"Used command not in supported list";
                case DifferenceType.BinaryImplementationForXmlCommand:
                    return $"Xml command implemented as binary";
                case DifferenceType.XmlImplementationForBinaryCommand:
                    return $"Binary command implemented as xml";
                // Kept in step with the default of ToLongDescription, so both methods fail the
                // same way on an unlisted value.
                default:
                    throw new ArgumentOutOfRangeException(nameof(differenceType), differenceType, null);
            }
        }
    }
}
