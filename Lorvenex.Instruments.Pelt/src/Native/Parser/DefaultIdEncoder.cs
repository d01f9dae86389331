// The gauge's own file formats are not part of this source; this is the plain encoding used here.
// A panel (.PNL) line names a check zone and carries, hidden behind a tab, the index of the
// organizer entry it belongs to; the gauge keeps the line as the check zone name of what it
// measures there, so a measure series record leads back to its organizer entry.
using System.Globalization;
using System.Text;

namespace Lorvenex.Instruments.Pelt.Native.Parser
{
    /// <summary>
    /// Encodes a check zone name with a hidden id as the UTF-8 text "name\tid" (id in decimal) and
    /// decodes it again.
    /// </summary>
    public class DefaultIdEncoder
    {
        private const char Separator = '\t';

        public byte[] Encode(string name, int id)
        {
            return Encoding.UTF8.GetBytes((name ?? string.Empty) + Separator + id.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Returns the name; id is the hidden id, or null when the text carries none.
        /// </summary>
        public string Decode(byte[] data, out int? id)
        {
            id = null;
            if (data == null)
            {
                return null;
            }

            var text = Encoding.UTF8.GetString(data);
            var separator = text.LastIndexOf(Separator);
            if (separator >= 0 && int.TryParse(text[(separator + 1)..], NumberStyles.None, CultureInfo.InvariantCulture, out var value))
            {
                id = value;
                return text[..separator];
            }

            return text;
        }
    }
}
