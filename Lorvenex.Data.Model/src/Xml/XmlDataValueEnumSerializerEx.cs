/*
 * Extends the data value enum serializer with a fixed set of application enum collections, each
 * added through its singleton Instance. They are added in the constructor after the base
 * constructor has run, so they follow whatever the base put into EnumCollections.
 */
using Lorvenex.Data;

namespace Lorvenex.Data.Xml
{
	[Serializer()]
    	public class XmlDataValueEnumSerializerEx : XmlDataValueEnumSerializer
    	{
    		#region Construction
    		public XmlDataValueEnumSerializerEx()
    		{
    			EnumCollections.Add(IllObsEnum.Instance);
    			EnumCollections.Add(StatisticEnum.Instance);
				EnumCollections.Add(DeviceStatisticDisplayEnum.Instance);
    			EnumCollections.Add(TemperatureEnum.Instance);
    			EnumCollections.Add(ToleranceMethodeEnum.Instance);
    			EnumCollections.Add(ToleranceSubMethodeEnum.Instance);
    			EnumCollections.Add(MeasureModeEnum.Instance);
    			EnumCollections.Add(CurvatureEnum.Instance);
    			EnumCollections.Add(ThicknessUnitEnum.Instance);
				EnumCollections.Add(GlossUnitEnum.Instance);
				EnumCollections.Add(ColorGroupEnum.Instance);
    			EnumCollections.Add(ThicknessModeEnum.Instance);
    			EnumCollections.Add(SpectroGuideToleranceMethodeEnum.Instance);
    			EnumCollections.Add(SpinSpexEnum.Instance);
    			EnumCollections.Add(LabColorSystemEnum.Instance);
				// The two appearance enums are registered here but not in
				// XmlParameterEnumSerializerEx.
				EnumCollections.Add(AppearanceFileTypeEnum.Instance);
				EnumCollections.Add(AppearanceMethodEnum.Instance);
    		}
    		#endregion
    	}

}
