/*
 * Holds organizers, standard groups and drawing schemas in three lists and converts them to and
 * from one XML document. The root of that document is OrganizerExport, with the child sections
 * Organizers, StandardGroups and DrawingSchemas. ToXml writes each list into its own section, and
 * Load reverses this by reading the Version attribute and rebuilding the lists. SetInfoNames and
 * RemoveInfoNames walk the same organizers and groups, passing the work to OrganizerFascade and
 * the StandardGroup extension methods, and change those objects in place.
 */
namespace Lorvenex.Data
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;
    using System.Xml.XPath;

    using Lorvenex.Data.Model.Organizers;
    using Lorvenex.Data.Xml;

    using Lorvenex.Properties;
    using Lorvenex.Util;

    /// <summary>
    /// Class to export the organizers in a xml file.
    /// </summary>
    public class OrganizerExport
    {
        /// <summary>
        /// Get the lates used version number.
        /// </summary>
        public static int LatestVersion
        {
            get
            {
                // Fixed at 2. ToXml always stamps this value, not the instance Version, so an
                // export loaded as version 1 is written back with Version 2.
                return 2;
            }
        }

        /// <summary>
        /// Gets or sets the organizers.
        /// </summary>
        public List<Organizer> Organizers { get; private set; }

        /// <summary>
        /// Gets or sets the groups.
        /// </summary>
        public List<StandardGroup> Groups { get; private set; }

        /// <summary>
        /// Gets the drawing schemas.
        /// </summary>
        public List<DrawingSchema> DrawingSchemas { get; private set; }

        /// <summary>
        /// Gets or sets the version. This has to be exported standard version.
        /// </summary>
        public int Version { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="OrganizerExport"/> class.
        /// </summary>
        public OrganizerExport()
        {
            // The three lists are created here and their setters are private, so they are never
            // null and callers fill them with Add; Load relies on this when it adds parsed items.
            this.Organizers = new List<Organizer>();
            this.Groups = new List<StandardGroup>();
            this.DrawingSchemas = new List<DrawingSchema>();
        }

        /// <summary>
        /// Writes the organizer list to an xml document.
        /// </summary>
        /// <returns>xml which represents the organizers.</returns>
        public XDocument ToXml()
        {
            XDocument retdoc = new XDocument();

            // The root and every section each take their Timestamp from a separate DateTime.Now
            // call, so the values can differ slightly. The Version attribute is LatestVersion
            // whatever this.Version holds.
            var organizerExportXml = new XElement("OrganizerExport", new XAttribute("Timestamp", DateTime.Now), new XAttribute("Version", LatestVersion));
            {
                 // The Organizers section is written even when the list is empty, which keeps the
                 // output loadable because Load rejects a document without it.
                 var organizersXml = new XElement("Organizers", new XAttribute("Timestamp", DateTime.Now));
                foreach (Organizer organizer in this.Organizers)
                {
                    // The writer's return value is not used here; organizersXml is passed as the
                    // parent, and XmlOption.All is requested for every organizer.
                    XmlElementWriters.Default.ToXmlElement(organizer, xmlOption: XmlOption.All, formatOption: FormatOption.ProposedInformations, parent: organizersXml);
                }

                organizerExportXml.Add(organizersXml);
            }

            {
                var groupsXml = new XElement("StandardGroups", new XAttribute("Timestamp", DateTime.Now));
                foreach (var group in this.Groups)
                {
                    XmlElementWriters.Default.ToXmlElement(group, xmlOption: XmlOption.All, formatOption: FormatOption.ProposedInformations, parent: groupsXml);
                }

                organizerExportXml.Add(groupsXml);
            }

            {
                var drawingSchemasXml = new XElement("DrawingSchemas", new XAttribute("Timestamp", DateTime.Now));
                foreach (var drawingSchema in this.DrawingSchemas)
                {
                    // Drawing schemas bypass the shared element writer and serialise themselves;
                    // Load mirrors this with DrawingSchema.FromXElement.
                    drawingSchemasXml.Add(drawingSchema.ToXElement());
                }

                organizerExportXml.Add(drawingSchemasXml);
            }


            retdoc.Add(organizerExportXml);
            return retdoc;
        }

        /// <summary>
        /// Sets the info names of the group and the organizer.
        /// </summary>
        public void SetInfoNames()
        {
            // A fresh OrganizerFascade is built for each organizer and dropped after the call.
            // Groups go through the StandardGroup extension, which covers each group's listed
            // standards and its group-level standard.
            foreach (Organizer organizer in this.Organizers)
            {
                OrganizerFascade fascade = new OrganizerFascade(organizer);
                fascade.SetInfoNames();
            }
            foreach (StandardGroup group in this.Groups)
            {
                group.SetInfoNames();
            }
        }

        /// <summary>
        /// removes the infonames of the group and the organizer.
        /// </summary>
        public void RemoveInfoNames()
        {
            // Walks the same two lists in the same order as SetInfoNames, using the matching
            // remove methods.
            foreach (Organizer organizer in this.Organizers)
            {
                OrganizerFascade fascade = new OrganizerFascade(organizer);
                fascade.RemoveInfoNames();
            }
            foreach (StandardGroup group in this.Groups)
            {
                group.RemoveInfoNames();
            }
        }

        /// <summary>
        /// Gets the organizer collection from the xml documents.
        /// </summary>
        /// <param name="document">The xml.</param>
        /// <returns>The OrganizerCollection.</returns>
        public static OrganizerExport Load(XDocument document)
        {
            // The checks run in this order: null document, then missing root, then
            // XmlFileTypeChecker for the OrganizerExport type, all before the result object is
            // created.
            if (document == null)
            {
                throw new ArgumentNullException("document");
            }

            if (document.Root == null)
            {
                throw new ArgumentException("Empty xml document.");
            }

            XmlFileTypeChecker.CheckFileType(document, typeof(OrganizerExport));

            OrganizerExport retCol = new OrganizerExport();

            var versionAttribute = document.Root.Attribute("Version");
            // A missing Version attribute means version 1, but a present non-integer value such as
            // "2a" throws InvalidDataException instead of falling back.
            if (versionAttribute == null)
            {
                retCol.Version = 1;
            }
            else
            {
                int version = 1;
                if (!int.TryParse(versionAttribute.Value, out version))
                {
                    throw new InvalidDataException(Lorvenex.Properties.Resources.MessageErrorFileFormatIncorrect);
                }

                retCol.Version = version;
            }

            // The XPath is relative to the document node, so it matches only when the root element
            // is named OrganizerExport; otherwise it yields null and ArgumentException follows.
            // This is the only required section.
            XElement elOrganizers = document.XPathSelectElement("OrganizerExport/Organizers");
            if (elOrganizers == null)
            {
                throw new ArgumentException("Not a valid organizer export.");
            }

            foreach (XElement element in elOrganizers.Elements())
            {
                object value = XmlElementParsers.Default.Load(element);
                // Elements for which the parser returns null are skipped silently, while any other
                // non-Organizer result fails the whole load.
                if (value is Organizer)
                {
                    retCol.Organizers.Add((Organizer)value);
                }
                else if (value != null)
                {
                    throw new InvalidDataException(Lorvenex.Properties.Resources.MessageErrorFileFormatIncorrect);
                }
            }

            var groupsXml = document.XPathSelectElement("OrganizerExport/StandardGroups");
            // StandardGroups and DrawingSchemas are optional; if either is absent, its list stays
            // empty.
            if (groupsXml != null)
            {
                foreach (XElement element in groupsXml.Elements())
                {
                    var value = XmlElementParsers.Default.Load(element);
                    if (value is StandardGroup)
                    {
                        retCol.Groups.Add((StandardGroup)value);
                    }
                    else if (value != null)
                    {
                        throw new InvalidDataException(Lorvenex.Properties.Resources.MessageErrorFileFormatIncorrect);
                    }
                }
            }

            var drawingSchemasXml = document.XPathSelectElement("OrganizerExport/DrawingSchemas");
            if(drawingSchemasXml != null)
            {
                foreach(var element in drawingSchemasXml.Elements())
                {
                    // Drawing schema elements are not type-checked here; every child element is
                    // handed to FromXElement.
                    retCol.DrawingSchemas.Add(DrawingSchema.FromXElement(element));
                }
            }


            return retCol;
        }
    }
}
