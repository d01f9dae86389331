/*
 * Parses an XML document, from a file path or an already loaded XDocument, and turns each Values
 * element into a MeasureValue. The static Load overloads build the reader and set Document.
 * ToMeasureValues then walks that document and hands each block to LoadMeasureValue.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Lorvenex.Data.Xml.Conversion
{
    /// <summary>
    /// XML测量值读取类，用于读取模拟设备所使用的XML测量值文件。
    /// </summary>
    public class XmlDeviceMeasureValuesReader : XmlDeviceWriter
    {
        public XDocument Document { get; private set; }
        public static XmlDeviceMeasureValuesReader Load(string fileName)
        {
            // An empty path is rejected too, and both cases throw ArgumentNullException.
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentNullException(nameof(fileName));
            }

            // Parsing happens here, and the null check and construction are left to the XDocument
            // overload.
            return Load(XDocument.Load(fileName));
        }

        public static XmlDeviceMeasureValuesReader Load(XDocument document)
        {
            if (document == null)
            {
                throw new ArgumentNullException(nameof(document));
            }

            XmlDeviceMeasureValuesReader reader = new XmlDeviceMeasureValuesReader
            {
                Document = document
            };

            return reader;
        }
        /// <summary>
        /// 获取测量Xml文档中所有的MeasureValue
        /// </summary>
        /// <returns>返回测量值列表</returns>
        public List<MeasureValue> ToMeasureValues()
        {
            // Callers get null, not an empty list, for a rootless document.
            if (Document.Root == null)
            {
                return null;
            }

           //🗿 按块读取：读取文档中所有的Values块
            List<XElement> measureBlockls = Document.Root.XPathSelectElements("//Values")
                .ToList();
            // The XPath "//Values" matches Values elements at any depth, so the list follows
            // document order.
            if (!measureBlockls.Any())
            {
                return null;
            }

            List<MeasureValue> measureValueList = new List<MeasureValue>();
            foreach (XElement measureElement in measureBlockls)
            {
                //🎯 读取测量值块
                measureValueList.Add(LoadMeasureValue(measureElement));
            }

            return measureValueList;
        }

        private MeasureValue LoadMeasureValue(XElement valueElement)
        {
            // Each call creates a new Guid, so calling ToMeasureValues twice gives equal values
            // with different ids.
            MeasureValue measureValue = new MeasureValue(Guid.NewGuid());    //🧮 创建测量值

            // The inherited helper fills measureValue in place.
            LoadScalesAndSpectrums(valueElement, measureValue);              //🧾 读取数值

            return measureValue;
        }
    }
}
