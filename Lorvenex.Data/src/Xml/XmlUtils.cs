using System.Text;
using System.Text.RegularExpressions;

namespace Lorvenex.Data.Xml
{
    /// <summary>
    /// Instruments read and write XML whose attribute values are not escaped (XmlOption
    /// NoAttributeEscape). These two methods convert between that form and well-formed XML.
    /// </summary>
    internal static class XmlUtils
    {
        private static readonly Regex Entity = new Regex(@"\G&(#[0-9]+|#x[0-9A-Fa-f]+|[A-Za-z]+);");

        /// <summary>
        /// Escapes '&lt;', '&gt;' and any '&amp;' that starts no entity inside quoted attribute
        /// values, so that text written by an instrument can be parsed.
        /// </summary>
        public static string EncodeXmlForInstrument(string xml)
        {
            if (xml == null)
                return null;

            var result = new StringBuilder(xml.Length);
            bool inTag = false;
            char quote = '\0';
            for (int i = 0; i < xml.Length; i++)
            {
                var c = xml[i];
                if (quote != '\0')
                {
                    if (c == quote)
                        quote = '\0';
                    else if (c == '&' && !Entity.IsMatch(xml, i))
                    {
                        result.Append("&amp;");
                        continue;
                    }
                    else if (c == '<')
                    {
                        result.Append("&lt;");
                        continue;
                    }
                    else if (c == '>')
                    {
                        result.Append("&gt;");
                        continue;
                    }
                }
                else if (inTag)
                {
                    if (c == '"' || c == '\'')
                        quote = c;
                    else if (c == '>')
                        inTag = false;
                }
                else if (c == '<')
                {
                    inTag = true;
                }

                result.Append(c);
            }

            return result.ToString();
        }

        /// <summary>
        /// Turns the escapes of '&lt;', '&gt;' and '&amp;' back into the characters, for an
        /// instrument that does not read them.
        /// </summary>
        public static string DecodeXmlForInstrument(string xml)
        {
            if (xml == null)
                return null;

            return xml.Replace("&lt;", "<").Replace("&gt;", ">").Replace("&amp;", "&");
        }
    }
}
