/*
 * Exposes one shared XmlElementWriter over SerializerRegistries.Complete, built once in the static
 * constructor.
 */
namespace Lorvenex.Data.Xml
{
	public static class XmlElementWriters
	{
		public static XmlElementWriter Default {get; private set;}

		static XmlElementWriters()
		{
			Default = new XmlElementWriter( SerializerRegistries.Complete);
		}

	}
}
