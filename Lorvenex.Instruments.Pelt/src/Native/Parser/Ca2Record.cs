// The gauge's own file formats are not part of this source; Ca2Parser reads and writes a plain
// layout of exactly these fields.
using System;
using System.Collections.Generic;

namespace Lorvenex.Instruments.Pelt.Native.Parser
{
    /// <summary>
    /// One reference standard in the gauge's native form: its header, its layers and one guide
    /// (reference waveform with layer markers) per reference measurement.
    /// </summary>
    public class Ca2Record
    {
        public Ca2RecordHeader Header { get; set; } = new Ca2RecordHeader();

        public List<Ca2RecordLayer> Layers { get; set; } = new List<Ca2RecordLayer>();

        public List<Ca2RecordGuide> Guides { get; set; } = new List<Ca2RecordGuide>();

        public override string ToString()
        {
            return $"{Header.Id}: {Layers.Count} layer(s), {Guides.Count} guide(s)";
        }
    }

    public class Ca2RecordHeader
    {
        public int Type { get; set; }

        /// <summary>
        /// The standard's name, at most 16 characters.
        /// </summary>
        public string Id { get; set; }

        public DateTime ExpirationDate { get; set; }
    }

    public class Ca2RecordLayer
    {
        public Ca2RecordLayer(string coatingName, string coatingCode, string coatingVendorNumber, string echoGeometryId, float velocity)
        {
            CoatingName = coatingName;
            CoatingCode = coatingCode;
            CoatingVendorNumber = coatingVendorNumber;
            EchoGeometryId = echoGeometryId;
            Velocity = velocity;
        }

        public string CoatingName { get; set; }

        public string CoatingCode { get; set; }

        public string CoatingVendorNumber { get; set; }

        public string EchoGeometryId { get; set; }

        public float Velocity { get; set; }
    }

    public class Ca2RecordGuide
    {
        public List<short> WaveFormData { get; set; } = new List<short>();

        public double DeltaInSeconds { get; set; }

        public short Timebase { get; set; }

        public List<Ca2RecordGuideMarker> Markers { get; set; } = new List<Ca2RecordGuideMarker>();
    }

    public class Ca2RecordGuideMarker
    {
        /// <summary>
        /// Sample position of the marker in the guide's waveform.
        /// </summary>
        public int MarkerPos { get; set; }
    }
}
