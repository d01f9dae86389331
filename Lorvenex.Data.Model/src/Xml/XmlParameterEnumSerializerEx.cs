/*
 * Extends the parameter enum serializer by adding a fixed list of application enum collections,
 * each through its singleton Instance, after the base constructor has run. Unlike the data value
 * variant, the list starts with MeasureTypeEnum and leaves out the two appearance enums.
 */
using System.Xml;
using Lorvenex.Data;
using Lorvenex.Data.Communication;

namespace Lorvenex.Data.Xml
{
    	public class XmlParameterEnumSerializerEx : XmlParameterEnumSerializer
    	{
    		#region Construction
    		public XmlParameterEnumSerializerEx()
    		{
    		    EnumCollections.Add(MeasureTypeEnum.Instance);
    			EnumCollections.Add(IllObsEnum.Instance);
    			EnumCollections.Add(StatisticEnum.Instance);
				EnumCollections.Add(DeviceStatisticDisplayEnum.Instance);
    			EnumCollections.Add(TemperatureEnum.Instance);
    			EnumCollections.Add(ToleranceMethodeEnum.Instance);
    			EnumCollections.Add(ToleranceSubMethodeEnum.Instance);
    			EnumCollections.Add(MeasureModeEnum.Instance);
    			EnumCollections.Add(CurvatureEnum.Instance);
    			EnumCollections.Add(ThicknessUnitEnum.Instance);
    			EnumCollections.Add(ColorGroupEnum.Instance);
    			EnumCollections.Add(GlossUnitEnum.Instance);
    			EnumCollections.Add(ThicknessModeEnum.Instance);
    			EnumCollections.Add(SpectroGuideToleranceMethodeEnum.Instance);
    			EnumCollections.Add(SpinSpexEnum.Instance);
    			EnumCollections.Add(LabColorSystemEnum.Instance);
    		}
    		#endregion
    	}
}
