/*
 * Parses XML strings with XmlElementParser into typed objects and, where a test asks for it,
 * writes them back with XmlElementWriter and compares the result with the input. Parse passes
 * true, which makes an unknown element throw; the last test shows false skipping it instead. One
 * test reads a device test series under a culture whose decimal separator is a comma.
 */
using System.Runtime.Serialization;
using System.Xml.Linq;
using Lorvenex.Data;
using Lorvenex.Data.Communication;
using Lorvenex.Data.Xml;
using Xunit;

namespace Lorvenex.Tests
{
    public class XmlRoundTripTests
    {
        /// <summary>
        /// The true argument is what turns an unknown element such as Bogus into a
        /// SerializationException.
        /// </summary>
        private static object Parse(string xml) => new XmlElementParser().ParseXml(xml, true);

        /// <summary>
        /// XNode.DeepEquals compares structure, so whitespace differences do not matter, but
        /// attribute order and values must match; the written XML is the failure message, so a
        /// mismatch shows what the writer produced.
        /// </summary>
        private static void AssertWritesBack(string xml, object item) =>
            Assert.True(XNode.DeepEquals(XElement.Parse(xml), new XmlElementWriter().ToXmlDocument(item).Root),
                new XmlElementWriter().ToXml(item));

        [Fact]
        public void InstrumentListGoesThroughTheRegistryAndBack()
        {
            const string xml = "<Instruments><Instrument Name=\"EFX\" Identifier=\"USB_1\" SerialNumber=\"123456\" InternalNumber=\"0\" CatalogNumber=\"7\" LinkType=\"3\" FamilyType=\"24\" SubfamilyType=\"0\" /></Instruments>";

            var list = Assert.IsType<InstrumentInfoCollection>(Parse(xml));

            var info = Assert.Single(list);
            // LinkType="3" must come back as LinkType.USB, and FamilyType and CatalogNumber as the
            // numbers 24 and 7.
            Assert.Equal(("USB_1", "123456", LinkType.USB, 24, 7), (info.Identifier, info.SerialNumber, info.LinkType, info.FamilyType, info.CatalogNumber));
            AssertWritesBack(xml, list);
        }

        [Theory]
        [InlineData("<Command Id=\"80\" Name=\"SetCalibrationInterval\" DestinationId=\"11\"><Parameters><ParameterInt32 Name=\"CalibrationInterval\" Value=\"30\" /><ParameterString Name=\"Text\" Value=\"a\" /></Parameters></Command>")]
        [InlineData("<CommandResult Id=\"81\"><Data><DataValueCollection><String Name=\"Result\" Value=\"OK\" /><Int32 Name=\"CalibrationInterval\" Value=\"30\" /></DataValueCollection></Data></CommandResult>")]
        public void CommandGoesThroughTheRegistryAndBack(string xml)
        {
            var command = Assert.IsAssignableFrom<DataCommandBase>(Parse(xml));

            // A Command keeps its values in Parameters; a CommandResult keeps them in Data, which
            // is cast to DataValueCollection.
            var values = (command as DataCommand)?.Parameters ?? (DataValueCollection)command.Data;
            Assert.Equal(30, values.GetValueInt32("CalibrationInterval"));
            AssertWritesBack(xml, command);
        }

        [Fact]
        public void CommandResultWithErrorReadsAsError()
        {
            var result = Assert.IsType<DataCommandResult>(Parse("<CommandResult Id=\"81\"><Error Code=\"119\">Buffer too small</Error></CommandResult>"));

            Assert.Equal((119, "Buffer too small"), (result.Error.Code, result.Error.Text));
            // An Error element stands in place of Data, so Data stays null.
            Assert.Null(result.Data);
        }

        [Fact]
        public void DeviceTestSeriesFluoroLimitIsReadWithPointUnderAnyCulture()
        {
            var culture = System.Globalization.CultureInfo.CurrentCulture;
            // de-DE uses a comma as decimal separator, so reading "0.5" with the current culture
            // would not give 0.5.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                var document = XDocument.Parse("<Testserie><Settings><Setting name=\"Fluoro Limit\">0.5</Setting></Settings><Checkzones><Checkzone /></Checkzones></Testserie>");

                var series = Lorvenex.Data.Xml.Conversion.XmlDeviceTestSeriesReader.Load(DeviceFamily.SpectroGuideFamily, document).ToMeasureSeries();

                Assert.Equal(0.5f, series.GetFluoroLimit());
            }
            finally
            {
                // CurrentCulture belongs to the thread, so it is restored even when an assert
                // fails, keeping later tests on the thread unaffected.
                System.Globalization.CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void UnknownElementThrowsOnlyWhenAsked_UnsupportedVersionAlways()
        {
            const string xml = "<Instruments><Bogus /><Instrument Name=\"EFX\" /></Instruments>";

            Assert.Throws<SerializationException>(() => Parse(xml));
            // With false the Bogus element is skipped and the one Instrument is still read.
            Assert.Single((InstrumentInfoCollection)new XmlElementParser().ParseXml(xml, false));
            // An unsupported Version is rejected with InvalidDataException, not
            // SerializationException.
            Assert.Throws<InvalidDataException>(() => Parse("<MeasureSeries Version=\"9.0\" />"));
        }
    }
}
