namespace Lorvenex.Data.Xml
{
    /// <summary>
    /// A generic xml serializer for collections.
    /// </summary>
    /// <typeparam name="T">the type of the element that is serialized.</typeparam>
    public class XmlGenericCollectionSerializer<T> : XmlDataValueCollectionSerializer where T : DataValueCollection, new()
    {
        /// <summary>
        /// T needs a parameterless constructor so that CreateData can build an empty collection for
        /// parsing.
        /// </summary>
        public XmlGenericCollectionSerializer(string elementName)
            : base(elementName, typeof(T))
        {
        }

        public override object CreateData()
        {
            return new T();
        }
    }
}
