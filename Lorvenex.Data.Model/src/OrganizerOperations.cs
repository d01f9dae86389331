namespace Lorvenex.Data
{
    using System;
    using System.Linq;
    using System.Xml.Linq;
    using Lorvenex.Data.Model;
    using Lorvenex.Data.Model.Organizers;
    using Lorvenex.Data.Xml;

    /// <summary>
    /// Defines operations on organizer and organizer collection objects.
    /// </summary>
    public static class OrganizerOperations
    {
        /// <summary>
        /// Creates a default organizer with default settings.
        /// </summary>
        /// <param name="name">The name of the organizer.</param>
        /// <param name="parameter1Catalog">(optional) The name of the values catalog for the first parameter.</param>
        /// <param name="parameter3Catalog">(optional) The name of the values catalog for the third parameter.</param>
        /// <returns>An organizer with default settings.</returns>
        public static Organizer CreateDefaultOrganizer(string name, string parameter1Catalog = null, string parameter3Catalog = null)
        {
            try
            {
                // The flag is set while the default structure is built and is cleared in finally,
                // so it is reset even when MakeDefault or a setter throws.
                ModelGuard.IsStoped = true;

                // Create a new organizer and use the default fixed construction.
                var organizer = new Organizer { Name = name, Guid = Guid.NewGuid() };
                var fascade = new OrganizerFascade(organizer);
                fascade.MakeDefault();

                // Null or empty catalog names keep the names that MakeDefault set.
                if (!String.IsNullOrEmpty(parameter1Catalog))
                {
                    fascade.Parameter1.Name = parameter1Catalog;
                }

                if (!String.IsNullOrEmpty(parameter3Catalog))
                {
                    fascade.Parameter3.Name = parameter3Catalog;
                }

                return organizer;
            }
            finally
            {
                ModelGuard.IsStoped = false;
            }
        }

        /// <summary>
        /// Creates a default organizer with unsafe name.
        /// </summary>
        /// <param name="name">The name which can be set unsafe.</param>
        /// <returns>An organizer with default settings.</returns>
        public static Organizer CreateDefaultOrganizerWithUnsafeName(string name)
        {
            try
            {
                ModelGuard.IsStoped = true;
                // Create a new organizer and use the default fixed construction.
                var organizer = new Organizer();
                // The name goes through SetNameUnsafe and not the Name setter used in
                // CreateDefaultOrganizer.
                organizer.SetNameUnsafe(name);
                organizer.Guid = Guid.NewGuid();
                var fascade = new OrganizerFascade(organizer);
                fascade.MakeDefault();
                return organizer;
            }
            finally
            {
                ModelGuard.IsStoped = false;
            }
        }

        /// <summary>
        /// Copies a organizer object.
        /// </summary>
        /// <param name="organizer">The organizer.</param>
        /// <returns>A copy of the original object.</returns>
        /// <exception cref="ArgumentNullException">If organizer is null.</exception>
        public static Organizer Copy(Organizer organizer)
        {
            if (organizer == null)
            {
                throw new ArgumentNullException("organizer");
            }

            // The copy is made by a round trip through XML with the Complete registry, so only
            // what that registry serializes is copied.
            var xDocument = new XmlElementWriter(SerializerRegistries.Complete).ToXmlDocument(organizer);
            var ret = (Organizer)new XmlElementParser(SerializerRegistries.Complete).Load(xDocument);
            // The copy gets a new Guid so that it never has the same identity as the source.
            ret.Guid = Guid.NewGuid();
            return ret;
        }

        /// <summary>
        /// Serilizes a organizer object in an string.
        /// </summary>
        /// <param name="organizer">The <see cref="Organizer"/>.</param>
        /// <returns>The object as string.</returns>
        /// <exception cref="ArgumentNullException">If organizer is null.</exception>
        public static string OrganizerAsString(Organizer organizer)
        {
            if (organizer == null)
            {
                throw new ArgumentNullException("organizer");
            }

            // Write to document.
            return XmlElementWriters.Default.ToXmlDocument(organizer, formatOption: FormatOption.None).ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>
        /// Creates a organizer object from an string.
        /// </summary>
        /// <param name="content">The string.</param>
        /// <returns>The organizer object.</returns>
        public static Organizer OrganizerFromString(string content)
        {
            if (content == null)
            {
                // Null input gives null rather than an exception. Malformed XML still throws from
                // XDocument.Parse.
                return null;
            }

            XDocument document = XDocument.Parse(content);
            // The cast throws InvalidCastException when the document holds some other type.
            return (Organizer)XmlElementParsers.Default.Load(document);
        }
    }
}
