/*
 * Before writing a ScaleValue with FormatOption.UseLocalIds, copies in the description of the
 * matching scale from the physical device dictionary. It then hands all writing to the base
 * serializer.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Lorvenex.Data.Xml
{
	[Serializer()]
    	public class XmlScaleValueSerializerEx : XmlScaleValueSerializer
    	{
			#region Required for delta Facade serialization
			public override System.Collections.IEnumerable WriteElement(XElement xmlElement, object element, XmlOption xmlOption, FormatOption formatOption )
			{
				ScaleValue scaleValue = (ScaleValue)element;
				if ( formatOption == FormatOption.UseLocalIds ) // old local
				{
					if (scaleValue.Id != null)
					{
						// Id is cast to int for the lookup. A null device or null description
						// leaves Description as it was, and an assigned description stays on the
						// ScaleValue after writing.
						var dev = Common.PhysicalDeviceDictionaryRegistration.PhysicalDeviceDictionary.GetDeviceScale((int)scaleValue.Id);
						if(dev?.Description!=null)
							scaleValue.Description = dev.Description;
					}
				}
				
				return base.WriteElement(xmlElement, element, xmlOption, formatOption );
			}

			#endregion
		}
}
