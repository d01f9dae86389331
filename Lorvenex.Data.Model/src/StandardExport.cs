namespace Lorvenex.Data
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;
    using Lorvenex.Data.Xml;
    using Lorvenex.Properties;
    using Lorvenex.Util;

    /// <summary>
    /// This class export a standard group collection to an xml file.
    /// </summary>
    public class StandardExport
    {
        /// <summary>
        /// Gets a value indicating whether the description should be exported as formated xml.
        /// </summary>
        public static bool ExportDescriptionFormatXml { get; set; }

        /// <summary>
        /// Get the lates used version number.
        /// </summary>
        public static int LatestVersion
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// Gets the list of standard groups.
        /// </summary>
        public List<StandardGroup> Groups { get; private set; }

        /// <summary>
        /// Gets or sets the version of this export computer.
        /// </summary>
        public Version Version { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="StandardExport"/> class.
        /// </summary>
        public StandardExport()
        {
            this.Groups = new List<StandardGroup>();
            // A new export starts at version LatestVersion.0. Load then replaces it with the
            // version stored in the file.
            this.Version = new Version(LatestVersion, 0);
        }

        /// <summary>
        /// Exports the standards to an xml file.
        /// </summary>
        /// <returns>The xml document.</returns>
        public XDocument ToXml()
        {
            // The static flag affects every export in the process, not just this instance.
            FormatOption formatOption = ExportDescriptionFormatXml
                ? Xml.FormatOption.KeepFormatting
                : FormatOption.ProposedInformations;
            StandardGroupCollection collection = new StandardGroupCollection();
            collection.Items.AddRange(this.Groups);
            collection.Version = this.Version;
            return XmlElementWriters.Default.ToXmlDocument(collection, formatOption: formatOption);
        }

        /// <summary>
        /// Loads the StandardExport from an XDocument.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <returns>The StandardExport object.</returns>
        public static StandardExport Load(XDocument document)
        {
            if (document == null)
            {
                throw new ArgumentNullException("document");
            }

            if (document.Root == null)
            {
                throw new ArgumentException("Empty xml document.");
            }

            StandardExport export = new StandardExport();

            // The file type check comes before the try, so a type mismatch is not wrapped into
            // InvalidDataException.
            XmlFileTypeChecker.CheckFileType(document, typeof(StandardExport));

            try
            {
                StandardGroupCollection collection = (StandardGroupCollection)XmlElementParsers.Default.Load(document);
                export.Groups.AddRange(collection.Items.Cast<StandardGroup>());
                export.Version = collection.Version;
                return export;
            }
            catch (System.IO.InvalidDataException)
            {
                // InvalidDataException is rethrown unchanged. Any other failure, including a
                // failed cast, becomes InvalidDataException with the original as the inner
                // exception.
                throw;
            }
            catch (Exception e)
            {
                throw new System.IO.InvalidDataException(Lorvenex.Properties.Resources.MessageErrorFileFormatIncorrect, e);
            }
        }

        /// <summary>
        /// Checks if the families are valid.
        /// </summary>
        /// <param name="export">The export.</param>
        /// <param name="families">The families.</param>
        /// <returns>If they are correct.</returns>
        public static bool CheckFamilies(StandardExport export, IList<DeviceFamily> families)
        {
            if (export == null)
            {
                throw new ArgumentNullException("export");
            }

            // Check if the standard belongs to the haze gard but not to the LORVENEX haze.
            // In this case LORVENEX haze will lost a lot of the setting which will be invisible for the user.
            // So we should not import it but inform the user what the problem is.
            List<int> hazeIds = GetHazeIds().ToList();
            // The flag is reassigned for each group, so the first group that fails returns false
            // at once.
            bool invalidHazeGroup = false;
            foreach (StandardGroup group in export.Groups)
            {
                // The group's own standard is preferred, and otherwise the first member standard
                // is used. A group with neither is not checked.
                Standard standard = group.GroupData.Standard ?? group.StandardData.Standards.FirstOrDefault();
                if (standard != null)
                {
                    // Check haze group.
                    if (families.Any(f => f.Id == DeviceFamily.HazeGardFamily.Id))
                    {
                        // The standard is invalid here when none of its id-bearing items is a haze
                        // id. This also holds when it has no such items at all.
                        invalidHazeGroup = standard.Items.Where(child => child.Id.HasValue).All(child => !hazeIds.Contains(child.Id.Value));
                    }

                    // Check bykmac group.
                    if (families.Any(f => f.Id == DeviceFamily.BYKmacFamily.Id))
                    {
                        // When both families are present, this result replaces the haze result.
                        // The standard is then invalid when it lacks a tolerance method item.
                        invalidHazeGroup = standard.Items.All(child => child.Id != NumberRange.Id_StandardToleranceMethode.Id);
                    }

                    if (invalidHazeGroup)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        private static IEnumerable<int> GetHazeIds()
        {
            yield return NumberRange.Id_HazeGardHazeASTMC.Id;
            yield return NumberRange.Id_HazeGardTransmittanceASTMC.Id;
            yield return NumberRange.Id_HazeGardHazeASTMA.Id;
            yield return NumberRange.Id_HazeGardTransmittanceASTMA.Id;
            yield return NumberRange.Id_HazeGardHazeISO.Id;
            yield return NumberRange.Id_HazeGardTransmittanceISO.Id;
            yield return NumberRange.Id_HazeGardClarity.Id;
            yield return NumberRange.Id_StandardCountMeasureHaze.Id;
        }
    }
}
