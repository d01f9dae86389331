// The gauge's own file formats are not part of this source. This is a plain layout of exactly the
// fields of Wv3, Wv3Record and Wv3RecordLayer, used both to read and to write measure series files
// (.wv3), with the field encodings of BinaryLayout:
//   header: int32 Version, int32 record count
//   record: GaugeModel, int32 ProductNumber, int32 FirmwareVersion, JobAnnotation, check zone name
//           (the DefaultIdEncoder bytes when the record has a HiddenId, else its UTF-8 text),
//           PulserSerialNumber, PulserModel, Operator, GaugeSerialNumber, int32 GaugeFirmwareVersion,
//           int32 layer count and the layers, GaugeBoardRevision, PulserBoardRevision,
//           int32 PulserPsocFirmwareVersion, int32 PulserFpgaFirmwareVersion, int32 CalibrationColor,
//           int32 CalibrationExpiryStatus, byte BatteryPercentage, byte BatteryFlag,
//           byte ConfidenceRating, byte NumberOfSamples, date Timestamp, OsBuild,
//           byte MagnificationCurveCode, byte Magnification, int32 TemperatureInTenthCelsius,
//           int32 Rwb, int32 Rwl, int16 Timebase, int16 Attenuation, int16 Gain, float LpCutoff,
//           int32 Type, CalibrationSerialNumber, double WaveFormDelta, waveform WaveFormData,
//           int32 VariableData count and its key/value texts
//   layer:  CoatingName, CoatingCode, CoatingVendorNumber, EchoGeometryId, float Velocity,
//           int32 Caliper, float Thickness, float Confidence
using System.IO;
using System.Text;

namespace Lorvenex.Instruments.Pelt.Native.Parser
{
    /// <summary>
    /// Reads and writes measure series files. Reading consumes the stream front to back, so it
    /// also works on a download stream; neither direction closes the stream.
    /// </summary>
    public class Wv3Parser
    {
        public Wv3 Parse(Stream stream, DefaultIdEncoder idEncoder)
        {
            using var reader = new BinaryReader(stream, Encoding.UTF8, true);
            var wv3 = new Wv3();
            wv3.Header.Version = reader.ReadInt32();
            wv3.Header.RecordCount = reader.ReadInt32();
            for (var i = 0; i < wv3.Header.RecordCount; i++)
            {
                wv3.Records.Add(ReadRecord(reader, idEncoder));
            }

            return wv3;
        }

        /// <summary>
        /// Writes the header's Version and the number of records actually held.
        /// </summary>
        public void Write(Wv3 wv3, Stream stream, DefaultIdEncoder idEncoder)
        {
            using var writer = new BinaryWriter(stream, Encoding.UTF8, true);
            writer.Write(wv3.Header.Version);
            writer.Write(wv3.Records.Count);
            foreach (var record in wv3.Records)
            {
                WriteRecord(writer, record, idEncoder);
            }
        }

        private static Wv3Record ReadRecord(BinaryReader reader, DefaultIdEncoder idEncoder)
        {
            var record = new Wv3Record
            {
                GaugeModel = BinaryLayout.ReadString(reader),
                ProductNumber = reader.ReadInt32(),
                FirmwareVersion = reader.ReadInt32(),
                JobAnnotation = BinaryLayout.ReadString(reader),
            };
            record.CheckZoneName = idEncoder.Decode(BinaryLayout.ReadBytes(reader), out var hiddenId);
            record.HiddenId = hiddenId;
            record.PulserSerialNumber = BinaryLayout.ReadString(reader);
            record.PulserModel = BinaryLayout.ReadString(reader);
            record.Operator = BinaryLayout.ReadString(reader);
            record.GaugeSerialNumber = BinaryLayout.ReadString(reader);
            record.GaugeFirmwareVersion = reader.ReadInt32();
            var layerCount = reader.ReadInt32();
            for (var i = 0; i < layerCount; i++)
            {
                record.Layers.Add(new Wv3RecordLayer
                {
                    CoatingName = BinaryLayout.ReadString(reader),
                    CoatingCode = BinaryLayout.ReadString(reader),
                    CoatingVendorNumber = BinaryLayout.ReadString(reader),
                    EchoGeometryId = BinaryLayout.ReadString(reader),
                    Velocity = reader.ReadSingle(),
                    Caliper = reader.ReadInt32(),
                    Thickness = reader.ReadSingle(),
                    Confidence = reader.ReadSingle(),
                });
            }

            record.GaugeBoardRevision = BinaryLayout.ReadString(reader);
            record.PulserBoardRevision = BinaryLayout.ReadString(reader);
            record.PulserPsocFirmwareVersion = reader.ReadInt32();
            record.PulserFpgaFirmwareVersion = reader.ReadInt32();
            record.CalibrationColor = reader.ReadInt32();
            record.CalibrationExpiryStatus = reader.ReadInt32();
            record.BatteryPercentage = reader.ReadByte();
            record.BatteryFlag = reader.ReadByte();
            record.ConfidenceRating = reader.ReadByte();
            record.NumberOfSamples = reader.ReadByte();
            record.Timestamp = BinaryLayout.ReadDateTime(reader);
            record.OsBuild = BinaryLayout.ReadString(reader);
            record.MagnificationCurveCode = reader.ReadByte();
            record.Magnification = reader.ReadByte();
            record.TemperatureInTenthCelsius = reader.ReadInt32();
            record.Rwb = reader.ReadInt32();
            record.Rwl = reader.ReadInt32();
            record.Timebase = reader.ReadInt16();
            record.Attenuation = reader.ReadInt16();
            record.Gain = reader.ReadInt16();
            record.LpCutoff = reader.ReadSingle();
            record.Type = reader.ReadInt32();
            record.CalibrationSerialNumber = BinaryLayout.ReadString(reader);
            record.WaveFormDelta = reader.ReadDouble();
            record.WaveFormData = BinaryLayout.ReadSamples(reader);
            var variableCount = reader.ReadInt32();
            for (var i = 0; i < variableCount; i++)
            {
                record.VariableData[BinaryLayout.ReadString(reader)] = BinaryLayout.ReadString(reader);
            }

            return record;
        }

        private static void WriteRecord(BinaryWriter writer, Wv3Record record, DefaultIdEncoder idEncoder)
        {
            BinaryLayout.WriteString(writer, record.GaugeModel);
            writer.Write(record.ProductNumber);
            writer.Write(record.FirmwareVersion);
            BinaryLayout.WriteString(writer, record.JobAnnotation);
            BinaryLayout.WriteBytes(writer, record.HiddenId is int hiddenId
                ? idEncoder.Encode(record.CheckZoneName, hiddenId)
                : record.CheckZoneName == null ? null : Encoding.UTF8.GetBytes(record.CheckZoneName));
            BinaryLayout.WriteString(writer, record.PulserSerialNumber);
            BinaryLayout.WriteString(writer, record.PulserModel);
            BinaryLayout.WriteString(writer, record.Operator);
            BinaryLayout.WriteString(writer, record.GaugeSerialNumber);
            writer.Write(record.GaugeFirmwareVersion);
            writer.Write(record.Layers.Count);
            foreach (var layer in record.Layers)
            {
                BinaryLayout.WriteString(writer, layer.CoatingName);
                BinaryLayout.WriteString(writer, layer.CoatingCode);
                BinaryLayout.WriteString(writer, layer.CoatingVendorNumber);
                BinaryLayout.WriteString(writer, layer.EchoGeometryId);
                writer.Write(layer.Velocity);
                writer.Write(layer.Caliper);
                writer.Write(layer.Thickness);
                writer.Write(layer.Confidence);
            }

            BinaryLayout.WriteString(writer, record.GaugeBoardRevision);
            BinaryLayout.WriteString(writer, record.PulserBoardRevision);
            writer.Write(record.PulserPsocFirmwareVersion);
            writer.Write(record.PulserFpgaFirmwareVersion);
            writer.Write(record.CalibrationColor);
            writer.Write(record.CalibrationExpiryStatus);
            writer.Write(record.BatteryPercentage);
            writer.Write(record.BatteryFlag);
            writer.Write(record.ConfidenceRating);
            writer.Write(record.NumberOfSamples);
            BinaryLayout.WriteDateTime(writer, record.Timestamp);
            BinaryLayout.WriteString(writer, record.OsBuild);
            writer.Write(record.MagnificationCurveCode);
            writer.Write(record.Magnification);
            writer.Write(record.TemperatureInTenthCelsius);
            writer.Write(record.Rwb);
            writer.Write(record.Rwl);
            writer.Write(record.Timebase);
            writer.Write(record.Attenuation);
            writer.Write(record.Gain);
            writer.Write(record.LpCutoff);
            writer.Write(record.Type);
            BinaryLayout.WriteString(writer, record.CalibrationSerialNumber);
            writer.Write(record.WaveFormDelta);
            BinaryLayout.WriteSamples(writer, record.WaveFormData);
            writer.Write(record.VariableData.Count);
            foreach (var variable in record.VariableData)
            {
                BinaryLayout.WriteString(writer, variable.Key);
                BinaryLayout.WriteString(writer, variable.Value);
            }
        }
    }
}
