using System;

namespace Lorvenex.Data.Xml
{
    /// <summary>
    /// Serializes and deserializes <see cref="DataValueFloatCollection"/> elements.
    /// </summary>
    [Serializer]
    public class XmlFloatCollectionSerializer : XmlDataValueCollectionBaseSerializer<DataValueFloat>
    {
        /// <summary>
        /// This is the parameterless constructor that CompleteRegistry calls through Activator.
        /// </summary>
        public XmlFloatCollectionSerializer()
            : base("FloatCollection", typeof(DataValueFloatCollection))
        {
        }

        /// <summary>
        /// Lets derived serializers reuse the float-collection logic under another element name and
        /// type.
        /// </summary>
        public XmlFloatCollectionSerializer(string elementName, Type elementType)
            : base(elementName, elementType)
        {
        }

        /// <summary>
        /// Creates a new data object for parsing.
        /// </summary>
        /// <returns>The new data object - must not be <see langword="null"/>.</returns>
        public override object CreateData()
        {
            return new DataValueFloatCollection();
        }
    }
}
