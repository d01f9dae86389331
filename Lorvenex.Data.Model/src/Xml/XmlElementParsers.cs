/*
 * Exposes one shared XmlElementParser over SerializerRegistries.Complete, built once in the static
 * constructor.
 */
namespace Lorvenex.Data.Xml
{
	public class XmlElementParsers
	{
		public static XmlElementParser Default {get; private set;}

		static XmlElementParsers()
		{
			Default = new XmlElementParser( SerializerRegistries.Complete);
		}

	}
}
