/*
 * Rejects an XDocument whose root element name shows it is a different kind of file than the
 * caller expects, throwing InvalidDataException with a message from Resources chosen by both the
 * expected type and the root found. Only known wrong root names are checked, so a root matching
 * the expected kind or an unrecognised root passes without error. A document with no root returns
 * without checking.
 */
using Lorvenex.Data;
using Lorvenex.Properties;
using System;
using System.IO;
using System.Xml.Linq;

namespace Lorvenex.Util
{
    public static class XmlFileTypeChecker
    {
        /// <summary>
        /// Expected types other than the four handled here are not checked at all; the method only
        /// throws, it never reports success.
        /// </summary>
        public static void CheckFileType(XDocument document, Type expectedType)
        {
            var root = document.Root;
            // An empty document raises nothing here and is left to whatever parsing follows.
            if (root == null)
                return;

            // This block is a separate if, while the next three form an else-if chain; since the
            // types differ, at most one block runs for a given expectedType.
            if (expectedType == typeof(Project))
            {
                if (root.Name == "OrganizerExport")
                    throw new InvalidDataException(Resources.MessageErrorProjectFileFomatIncorrectTypeOrganizer);
                // Both root names count as a standard-groups file, mapping to the same message.
                if (root.Name == "ExportedGroups" || root.Name == "StandardGroups")
                    throw new InvalidDataException(Resources.MessageErrorProjectFileFomatIncorrectTypeStandard);
                if (root.Name == "FilterConfiguration")
                    throw new InvalidDataException(Resources.MessageErrorProjectFileFomatIncorrectTypeFilter);
            }

            if (expectedType == typeof(StandardExport))
            {
                // "Project" and "AnalysisProject" roots map to different messages, so they are
                // kept as separate checks in each branch.
                if (root.Name == "Project")
                    throw new InvalidDataException(Resources.MessageErrorStandardFileFomatIncorrectTypeHazeProject);
                if (root.Name == "AnalysisProject")
                    throw new InvalidDataException(Resources.MessageErrorStandardFileFomatIncorrectTypeProject);
                if (root.Name == "OrganizerExport")
                    throw new InvalidDataException(Resources.MessageErrorStandardFileFomatIncorrectTypeOrganizer);
                if (root.Name == "FilterConfiguration")
                    throw new InvalidDataException(Resources.MessageErrorStandardFileFomatIncorrectTypeFilter);
            }
            else if (expectedType == typeof(OrganizerExport))
            {
                if (root.Name == "Project")
                    throw new InvalidDataException(Resources.MessageErrorOrganizerFileFomatIncorrectTypeHazeProject);
                if (root.Name == "AnalysisProject")
                    throw new InvalidDataException(Resources.MessageErrorOrganizerFileFomatIncorrectTypeProject);
                if (root.Name == "ExportedGroups" || root.Name == "StandardGroups")
                    throw new InvalidDataException(Resources.MessageErrorOrganizerFileFomatIncorrectTypeStandard);
                if (root.Name == "FilterConfiguration")
                    throw new InvalidDataException(Resources.MessageErrorOrganizerFileFomatIncorrectTypeFilter);
            }
            else if (expectedType == typeof(FilterConfiguration))
            {
                // Same root names as the branches above, each mapped to the message for a filter
                // file.
                if (root.Name == "Project")
                    throw new InvalidDataException(Resources.MessageErrorFilterFileFomatIncorrectTypeHazeProject);
                if (root.Name == "AnalysisProject")
                    throw new InvalidDataException(Resources.MessageErrorFilterFileFomatIncorrectTypeProject);
                if (root.Name == "ExportedGroups" || root.Name == "StandardGroups")
                    throw new InvalidDataException(Resources.MessageErrorFilterFileFomatIncorrectTypeStandard);
                if (root.Name == "OrganizerExport")
                    throw new InvalidDataException(Resources.MessageErrorFilterFileFomatIncorrectTypeOrganizer);
            }
        }
    }
}
