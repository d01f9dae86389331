/*
 * Extends measure value parsing. After the base fills the MeasureValue, it reads
 * TargetDeviceGroupId and ForceCompensated and applies them through setter methods. Writing is
 * inherited unchanged.
 */
using System.Xml.Linq;

namespace Lorvenex.Data.Xml
{
	public class XmlMeasureValueSerializerEx : XmlMeasureValueSerializer
	{
		public override void ParseElement(object parent, XElement element, object item)
		{
			base.ParseElement(parent, element, item);
			MeasureValue measureValue = (MeasureValue)item;
			ReadAttributeGuid(element, "TargetDeviceGroupId", (v) => measureValue.SetTargetDeviceGroupId(v));
			ReadAttributeBool(element, "ForceCompensated", (v) => measureValue.SetForceCompensated(v));
		}
	}
}
