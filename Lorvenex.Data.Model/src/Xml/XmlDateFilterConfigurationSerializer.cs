/*
 * Serializes DateFilterConfiguration under the element name DateFilter, leaving all reading and
 * writing to the base.
 */
namespace Lorvenex.Data.Xml
{
	[Serializer()]
	public class XmlDateFilterConfigurationSerializer : XmlDataValueCollectionSerializer
	{
		#region Construction
		public XmlDateFilterConfigurationSerializer()
			: base("DateFilter", typeof(DateFilterConfiguration))
		{
		}
		#endregion
		public override object CreateData()
		{
			return new DateFilterConfiguration();
		}
	}
}
