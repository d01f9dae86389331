/*
 * Describes a drawing schema and converts it to and from an XML element. The element's attributes
 * hold the name, id, size and system flag, and its text holds the source. A system schema is
 * identified by its name, and any other schema by its Guid.
 */
using System;
using System.Linq.Expressions;
using System.Xml.Linq;

namespace Lorvenex.Data
{
    public class DrawingSchema
    {
        public string Name { get; set; }
        public int Position { get; set; }
        public bool IsSystemSchema { get; set; }
   
        /// <summary>
        /// True for every non-system schema, and for a system schema only when its name is not a
        /// key in NumberRange.DrawingSchemaDictionary.
        /// </summary>
        public bool IsCustomSchema
        {
            get
            {
                if (!IsSystemSchema) return true;
                return !NumberRange.DrawingSchemaDictionary.ContainsKey(Name);
            }
        }
        public double Width { get; set; }
        public double Height { get; set; }
        public string SourceAsString { get; set; }
        public Guid Id { get; set; }
        public string Identifier
        {
            get { return IsSystemSchema ? Name : Id.ToString(); }
        }

        /// <summary>
        /// The Name, Id, Width and Height attributes are required, and a missing one throws.
        /// IsSystemSchema is optional and defaults to false.
        /// </summary>
        public static DrawingSchema FromXElement(XElement element)
        {
            var drawingSchema = new DrawingSchema()
            {
                Name = element.Attribute(XName.Get("Name")).Value,
                Id = Guid.Parse(element.Attribute(XName.Get("Id")).Value),
                Width = (double)element.Attribute(XName.Get("Width")),
                Height = (double)element.Attribute(XName.Get("Height")),
            };

            var attribute = element.Attribute(XName.Get("IsSystemSchema"));
            drawingSchema.IsSystemSchema = attribute != null && (bool)attribute;
            // element.Value joins all descendant text, so a schema written without source reads
            // back as an empty string, not null.
            drawingSchema.SourceAsString = element.Value;

            return drawingSchema;
        }

        public XElement ToXElement()
        {
            var drawingSchemaElement = new XElement("DrawingSchema");
            drawingSchemaElement.Add(new XAttribute("Name", Name));
            drawingSchemaElement.Add(new XAttribute("Id", Id));
            drawingSchemaElement.Add(new XAttribute("Width", Width));
            drawingSchemaElement.Add(new XAttribute("Height", Height));
            drawingSchemaElement.Add(new XAttribute("IsSystemSchema", IsSystemSchema));

            if (SourceAsString != null)
                drawingSchemaElement.Value = SourceAsString;

            return drawingSchemaElement;
        }
    }
}
