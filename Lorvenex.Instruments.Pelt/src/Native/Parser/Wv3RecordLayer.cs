/*
 * Holds one measured layer of a WV3 record as plain settable properties.
 */
namespace Lorvenex.Instruments.Pelt.Native.Parser
{
    public class Wv3RecordLayer
    {
        public string CoatingName { get; set; }
        public string CoatingCode { get; set; }
        public string CoatingVendorNumber { get; set; }
        public string EchoGeometryId { get; set; }
        public float Velocity { get; set; }
        public int Caliper { get; set; }
        public float Thickness { get; set; }
        public float Confidence { get; set; }

        /// <summary>
        /// Joins all eight properties with '|' in declaration order and does not escape them, so a
        /// pipe inside a text field adds a column. Numbers use the current culture, so 1.5 may
        /// print as 1,5.
        /// </summary>
        public override string ToString()
        {
            return $"{CoatingName}|{CoatingCode}|{CoatingVendorNumber}|{EchoGeometryId}|{Velocity}|{Caliper}|{Thickness}|{Confidence}";
        }
    }
}
