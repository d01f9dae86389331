// The gauge's own file formats are not part of this source. This is a plain layout of exactly the
// fields of the named Ca2Record entries the gauge keeps in settings/CalRecords.blob, used both to
// read and to write it, with the field encodings of BinaryLayout:
//   file:   int32 entry count, then the entries
//   entry:  Name, date Timestamp, header (int32 Type, Id, date ExpirationDate),
//           int32 layer count and the layers, int32 guide count and the guides
//   layer:  CoatingName, CoatingCode, CoatingVendorNumber, EchoGeometryId, float Velocity
//   guide:  waveform WaveFormData, double DeltaInSeconds, int16 Timebase,
//           int32 marker count and an int32 MarkerPos per marker
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Lorvenex.Instruments.Pelt.Native.Parser
{
    /// <summary>
    /// Reads and writes the gauge's list of calibration records, each under a standard's name and
    /// modification time. Neither direction closes the stream.
    /// </summary>
    public class Ca2Parser
    {
        public IEnumerable<(string Name, DateTime Timestamp, Ca2Record Record)> ParseCalRecords(Stream stream)
        {
            using var reader = new BinaryReader(stream, Encoding.UTF8, true);
            var count = reader.ReadInt32();
            var records = new List<(string Name, DateTime Timestamp, Ca2Record Record)>(count);
            for (var i = 0; i < count; i++)
            {
                var name = BinaryLayout.ReadString(reader);
                var timestamp = BinaryLayout.ReadDateTime(reader);
                records.Add((name, timestamp, ReadRecord(reader)));
            }

            return records;
        }

        public void WriteCalRecords(IEnumerable<(string Name, DateTime Timestamp, Ca2Record Record)> records, Stream stream)
        {
            using var writer = new BinaryWriter(stream, Encoding.UTF8, true);
            var list = new List<(string Name, DateTime Timestamp, Ca2Record Record)>(records);
            writer.Write(list.Count);
            foreach (var (name, timestamp, record) in list)
            {
                BinaryLayout.WriteString(writer, name);
                BinaryLayout.WriteDateTime(writer, timestamp);
                WriteRecord(writer, record);
            }
        }

        private static Ca2Record ReadRecord(BinaryReader reader)
        {
            var record = new Ca2Record();
            record.Header.Type = reader.ReadInt32();
            record.Header.Id = BinaryLayout.ReadString(reader);
            record.Header.ExpirationDate = BinaryLayout.ReadDateTime(reader);
            var layerCount = reader.ReadInt32();
            for (var i = 0; i < layerCount; i++)
            {
                record.Layers.Add(new Ca2RecordLayer(BinaryLayout.ReadString(reader), BinaryLayout.ReadString(reader),
                    BinaryLayout.ReadString(reader), BinaryLayout.ReadString(reader), reader.ReadSingle()));
            }

            var guideCount = reader.ReadInt32();
            for (var i = 0; i < guideCount; i++)
            {
                var guide = new Ca2RecordGuide
                {
                    WaveFormData = BinaryLayout.ReadSamples(reader),
                    DeltaInSeconds = reader.ReadDouble(),
                    Timebase = reader.ReadInt16(),
                };
                var markerCount = reader.ReadInt32();
                for (var j = 0; j < markerCount; j++)
                {
                    guide.Markers.Add(new Ca2RecordGuideMarker { MarkerPos = reader.ReadInt32() });
                }

                record.Guides.Add(guide);
            }

            return record;
        }

        private static void WriteRecord(BinaryWriter writer, Ca2Record record)
        {
            writer.Write(record.Header.Type);
            BinaryLayout.WriteString(writer, record.Header.Id);
            BinaryLayout.WriteDateTime(writer, record.Header.ExpirationDate);
            writer.Write(record.Layers.Count);
            foreach (var layer in record.Layers)
            {
                BinaryLayout.WriteString(writer, layer.CoatingName);
                BinaryLayout.WriteString(writer, layer.CoatingCode);
                BinaryLayout.WriteString(writer, layer.CoatingVendorNumber);
                BinaryLayout.WriteString(writer, layer.EchoGeometryId);
                writer.Write(layer.Velocity);
            }

            writer.Write(record.Guides.Count);
            foreach (var guide in record.Guides)
            {
                BinaryLayout.WriteSamples(writer, guide.WaveFormData);
                writer.Write(guide.DeltaInSeconds);
                writer.Write(guide.Timebase);
                writer.Write(guide.Markers.Count);
                foreach (var marker in guide.Markers)
                {
                    writer.Write(marker.MarkerPos);
                }
            }
        }
    }
}
