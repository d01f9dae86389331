/*
 * Registers an XML serializer that maps the element name AnalysisPropertyDescriptorConfigurations
 * to AnalysisPropertyDescriptorConfigurationCollection. All reading and writing is left to the
 * base collection serializer.
 */
using Lorvenex.Data;

namespace Lorvenex.Data.Xml {

	[Serializer()]
	public class XmlAnalysisPropertyDescriptorConfigurationCollectionSerializer : XmlDataValueCollectionSerializer
	{
		#region Construction
		public XmlAnalysisPropertyDescriptorConfigurationCollectionSerializer()
			: base("AnalysisPropertyDescriptorConfigurations", typeof(AnalysisPropertyDescriptorConfigurationCollection))
		{
		}
		#endregion
		/// <summary>
		/// Returns a new, empty collection on every call.
		/// </summary>
		public override object CreateData()
		{
			return new AnalysisPropertyDescriptorConfigurationCollection();
		}
		#region Methods
		#endregion
	}
}
