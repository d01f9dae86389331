using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;
using Lorvenex.Data.Communication;
using Lorvenex.Internal;
using Lorvenex.Data.Resources;
using System.Linq;

namespace Lorvenex.Data.Xml
{
    /// <summary>
    /// Xml serializer for the <see cref="InstrumentInfo"/> type.
    /// </summary>
    [Serializer]
    public class XmlInstrumentInfoSerializer : XmlElementSerializer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="XmlInstrumentInfoSerializer"/> class.
        /// </summary>
        public XmlInstrumentInfoSerializer()
            : base("Instrument", typeof (InstrumentInfo))
        {
        }

        /// <summary>
        /// Converts a <see cref="InstrumentInfo"/> instance into an <see cref="XElement"/>
        /// </summary>
        /// <param name="xmlElement">Parent xml element.</param>
        /// <param name="element">The serializable element instance.</param>
        /// <param name="xmlOption">Xml format option.</param>
        /// <param name="formatOption">Format option.</param>
        /// <returns>Child elements.</returns>
        public override IEnumerable WriteElement(XElement xmlElement, object element, XmlOption xmlOption,
            FormatOption formatOption)
        {
            // Writes attributes only and returns null, so the instrument element never gets child
            // elements. Null reference properties are skipped, and on parse those properties stay
            // at their defaults.
            var instrumentInfo = (InstrumentInfo) element;

            if (instrumentInfo.Name != null)
            {
                WriteAttributeString(xmlElement, "Name", instrumentInfo.Name);
            }
            
            if (instrumentInfo.Identifier != null)
            {
                WriteAttributeString(xmlElement, "Identifier", instrumentInfo.Identifier);
            }

            if (instrumentInfo.SerialNumber != null)
            {
                WriteAttributeString(xmlElement, "SerialNumber", instrumentInfo.SerialNumber);
            }

            if (instrumentInfo.VirtualComPort != null)
            {
                // The cast is only reached after the null check, so it cannot throw for a missing
                // port.
                WriteAttributeInt32(xmlElement, "VirtualComPort", (Int32)instrumentInfo.VirtualComPort);
            }
            
            // These three numbers are always written, even when zero, because they are not
            // nullable. A reader can rely on them being present in files written here.
            WriteAttributeInt32(xmlElement, "InternalNumber", instrumentInfo.InternalNumber);
            WriteAttributeInt32(xmlElement, "CatalogNumber", instrumentInfo.CatalogNumber);
            // The enum goes out as its integer value and is cast straight back on parse, so
            // renumbering LinkType members would change the meaning of existing files.
            WriteAttributeInt32(xmlElement, "LinkType", (int)instrumentInfo.LinkType);
            
            if (instrumentInfo.FirmwareVersion != null)
            {
                WriteAttributeVersion(xmlElement, "FirmwareVersion", instrumentInfo.FirmwareVersion);
            }
            
            WriteAttributeInt32(xmlElement, "FamilyType", instrumentInfo.FamilyType);
            WriteAttributeInt32(xmlElement, "SubfamilyType",instrumentInfo.SubfamilyType);

            if (instrumentInfo.InstrumentName != null)
            {
                WriteAttributeString(xmlElement, "InstrumentName", instrumentInfo.InstrumentName);
            }

            return null;
        }

        /// <summary>
        /// Converts a <see cref="XElement"/> into a <see cref="InstrumentInfo"/> instance.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="element">Xml element.</param>
        /// <returns>The instrument info.</returns>
        /// <exception cref="System.ArgumentNullException">element</exception>
        public sealed override object ParseElement(object parent, XElement element)
        {
            // Only the element is checked; the parent is not used by this parser.
            Guard.ThrowArgumentNullException(element);

            // A fresh instance is built here, and each attribute is applied only when it is
            // present.
            var info = new InstrumentInfo();
            ReadAttributeString(element, "Name", v => { info.Name = v; });
            ReadAttributeString(element, "Identifier", v => { info.Identifier = v; });
            ReadAttributeString(element, "SerialNumber", v => { info.SerialNumber = v; });
            ReadAttributeInt32(element, "InternalNumber", v => { info.InternalNumber = v; });
            ReadAttributeInt32(element, "CatalogNumber", v => { info.CatalogNumber = v; });
            ReadAttributeInt32(element, "LinkType", v => { info.LinkType = (LinkType)v; });
            ReadAttributeVersion(element, "FirmwareVersion", v => { info.FirmwareVersion = v; });
            ReadAttributeInt32(element, "FamilyType", v => { info.FamilyType = v; });
            ReadAttributeInt32(element, "SubfamilyType", v => { info.SubfamilyType = v; });
            ReadAttributeString(element, "InstrumentName", v => { info.InstrumentName = v; });
            ReadAttributeInt32(element, "VirtualComPort", v => { info.VirtualComPort = v; });

            return info;
        }
    }

    /// <summary>
    /// Xml serializer for the <see cref="Int32Collection"/> type.
    /// </summary>
    [Serializer]
    public class XmlInt32CollectionSerializer : XmlDataValueCollectionBaseSerializer<DataValueInt32>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="XmlInt32CollectionSerializer"/> class.
        /// </summary>
        public XmlInt32CollectionSerializer()
            : base("Int32Collection", typeof (DataValueInt32Collection))
        {
        }

        /// <summary>
        /// Instantiates a new data value item.
        /// </summary>
        /// <returns>Data value instance.</returns>
        public override object CreateData()
        {
            return new DataValueInt32Collection();
        }
    }

    /// <summary>
    /// Xml serializer for the <see cref="MeasureSeriesGroup"/> type.
    /// </summary>
    [Serializer]
    public class XmlMeasureSeriesGroupSerializer : XmlDataValueCollectionSerializer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="XmlMeasureSeriesGroupSerializer"/> class.
        /// </summary>
        public XmlMeasureSeriesGroupSerializer()
            : base("MeasureSeriesGroup", typeof (MeasureSeriesGroup))
        {
        }

        /// <summary>
        /// Instantiates a new data value item.
        /// </summary>
        /// <returns>Data value instance.</returns>
        public override object CreateData()
        {
            return new MeasureSeriesGroup();
        }
    }

    /// <summary>
    /// Xml serializer for the <see cref="MeasureSeries"/> type.
    /// </summary>
    [Serializer]
    [SerializerVersion(1)]
    public class XmlMeasureSeriesSerializer : XmlDataValueCollectionSerializer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="XmlMeasureSeriesSerializer"/> class.
        /// </summary>
        public XmlMeasureSeriesSerializer()
            : base("MeasureSeries", typeof (MeasureSeries))
        {
        }

        /// <summary>
        /// Gets whether the serializer is running on the upper data structure level.
        /// </summary>
        public override bool IsTopLevelParser
        {
            get { return true; }
        }

        /// <summary>
        /// Converts a <see cref="MeasureSeries"/> into an Xml element.
        /// </summary>
        /// <param name="xmlElement">Parent element.</param>
        /// <param name="element">Serializable element.</param>
        /// <param name="xmlOption">Xml format option.</param>
        /// <param name="formatOption">Format option.</param>
        /// <returns>Child elements.</returns>
        public override IEnumerable WriteElement(XElement xmlElement, object element, XmlOption xmlOption, FormatOption formatOption)
        {
            // The base writes the collection content first. The series attributes are then added
            // to the same element, and the base's children are returned unchanged.
            IEnumerable ichildren = base.WriteElement(xmlElement, element, xmlOption, formatOption);

            var measureSeries = (MeasureSeries) element;

            WriteAttributeGuid(xmlElement, "Guid", measureSeries.Guid);
            WriteAttributeDateTimeOffset(xmlElement, "Timestamp", measureSeries.Timestamp);

            if (measureSeries.LastModified != null)
            {
                WriteAttributeDateTimeOffset(xmlElement, "LastModified", (DateTimeOffset)measureSeries.LastModified);
            }
            
            // The version has no attribute name here. The matching ReadAttributeVersion call on
            // parse restores it, and MigrateItem depends on that value.
            WriteAttributeVersion(xmlElement, measureSeries.Version);

            // None is not written. On parse a missing State leaves the default, so None
            // round-trips without an attribute.
            if (measureSeries.State != MeasureState.None)
            {
                WriteAttributeString(xmlElement, "State", XmlMeasureValueSerializer.ConvertState(measureSeries.State));
            }

            return ichildren;
        }

        /// <summary>
        /// Instantiates a new data value item.
        /// </summary>
        /// <returns>Data value instance.</returns>
        public override object CreateData()
        {
            return new MeasureSeries();
        }

        /// <summary>
        /// Converts a <see cref="XElement"/> to a <see cref="MeasureSeries"/> instance.
        /// </summary>
        /// <param name="parent">The parent element.</param>
        /// <param name="element">Serializable element.</param>
        /// <param name="item">The item.</param>
        public override void ParseElement(object parent, XElement element, object item)
        {
            var measureSeries = (MeasureSeries)item;

            // The base parse runs before the attributes are read, so the series attributes are
            // applied after the collection content.
            base.ParseElement(parent, element, item);

            ReadAttributeGuid(element, "Guid", v => { measureSeries.Guid = v; });
            ReadAttributeDateTimeOffset(element, "Timestamp", v => { measureSeries.Timestamp = v; });
            ReadAttributeDateTimeOffset(element, "LastModified", v => { measureSeries.LastModified = v; });
            // The state text is shared with MeasureValue, so both types use the same
            // Green/Yellow/Red spelling.
            ReadAttributeString(element, "State",
                v => { measureSeries.State = XmlMeasureValueSerializer.ConvertState(v); });
            ReadAttributeVersion(element, v => { measureSeries.Version = v; });
        }

        /// <summary>
        /// Migrates loaded data from an old version.
        /// </summary>
        /// <param name="item">Source item.</param>
        /// <param name="xElement">Source element.</param>
        /// <param name="sourceVersion">Source version.</param>
        /// <returns>The migrated item.</returns>
        public override object MigrateItem(object item, XElement xElement, int sourceVersion)
        {
            // Only files with serializer version 1 are migrated. Any other source version returns
            // the item untouched.
            if (sourceVersion == 1)
            {
                var series = item as MeasureSeries;
                if (series != null)
                {
                    // A minor version of 0 marks the 1.0 layout. After migration it becomes 1.1,
                    // so the repair never runs twice on the same object.
                    if (series.Version.Minor == 0)
                    {
                        //incorrectly written led spectrum id needs to be repaired
                        MigrateV1_0ToV1_1(series);
                    }
                }
                else
                {
                    // A version 1 element that did not produce a MeasureSeries cannot be repaired,
                    // so loading fails instead of returning unmigrated data.
                    throw new InvalidOperationException("Can only migrate valid measure series.");
                }
            }
            return item;
        }

        private void MigrateV1_0ToV1_1(MeasureSeries series)
        {
            // The repair runs before the version is raised. If it throws, the series keeps version
            // 1.0.
            SpectrumIdFixer.FixIncorrectLedSpectrumIds(series);

            series.Version = new Version(1, 1);
        }
    }

    /// <summary>
    /// Xml serializer for the <see cref="MeasureValue"/> type.
    /// </summary>
    [Serializer]
    public class XmlMeasureValueSerializer : XmlDataValueCollectionSerializer
    {
        /// <summary>
        /// Built from ConvertType so the parse table always uses the same text as the writer. None
        /// is left out, so its text is not in the table.
        /// </summary>
        private static Dictionary<string, MeasureValueType> stateType =
            new[]
            {
                MeasureValueType.PanelMatch, 
                MeasureValueType.Group,
                MeasureValueType.MeasureValue,
            }.Select(s => new { Text = ConvertType(s), Type = s }).ToDictionary(k => k.Text, v => v.Type);


        /// <summary>
        /// Built from ConvertState so the parse text matches the written text. None is included, so
        /// the text it produces maps back to None.
        /// </summary>
        private static Dictionary<string, MeasureState> stateDic =
            new[]
            {
                MeasureState.None,
                MeasureState.Green,
                MeasureState.Yellow,
                MeasureState.Red
            }.Select(s => new { Text = ConvertState(s), State = s }).ToDictionary(k => k.Text, v => v.State);

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlMeasureValueSerializer"/> class.
        /// </summary>
        public XmlMeasureValueSerializer()
            : base("MeasureValue", typeof (MeasureValue))
        {
            // Children are written by default. Setting this to false keeps the attributes but
            // drops the child elements.
            WriteChildren = true;
        }

        /// <summary>
        /// Gets or sets whether the children serializer should write child items.
        /// </summary>
        public bool WriteChildren { get; set; }

        /// <summary>
        /// Converts a <see cref="MeasureValue"/> into an Xml element.
        /// </summary>
        /// <param name="xmlElement">Parent element.</param>
        /// <param name="element">Serializable element.</param>
        /// <param name="xmlOption">Xml format option.</param>
        /// <param name="formatOption">Format option.</param>
        /// <returns>Child elements.</returns>
        public override IEnumerable WriteElement(XElement xmlElement, object element, XmlOption xmlOption, FormatOption formatOption)
        {
            var measureValue = (MeasureValue) element;
            // In the fully documented format the description text is stored on the object itself
            // before the base write. The object keeps that description after serialization.
            if (formatOption == FormatOption.FullDocumented)
            {
                measureValue.Description = SerializerDescriptions.MeasureValue_Description;
            }

            IEnumerable ichildren = base.WriteElement(xmlElement, element, xmlOption, formatOption);

            WriteAttributeGuid(xmlElement, "Guid", measureValue.Guid);
            WriteAttributeInt32(xmlElement, "CatalogNumber", measureValue.CatalogNumber);
            WriteAttributeString(xmlElement, "SerialNumber", measureValue.SerialNumber);
            // Written as "TimeStamp" with a capital S, unlike the "Timestamp" used by the series,
            // organizer and project types.
            WriteAttributeDateTimeOffset(xmlElement, "TimeStamp", measureValue.TimestampWithOffset);

            // Nullable flags are written only when set, so a missing attribute reads back as null
            // rather than false.
            if (measureValue.IsMaster != null)
            {
                WriteAttributeBool(xmlElement, "Master", measureValue.IsMaster);
            }

            if (measureValue.IsTrafoSource != null)
            {
                WriteAttributeBool(xmlElement, "TrafoSource", measureValue.IsTrafoSource);
            }

            if (measureValue.IsFluorescent != null)
            {
                WriteAttributeBool(xmlElement, "Fluorescent", measureValue.IsFluorescent);
            }

            // Both null and 0 count as "no trafo catalog number", so 0 is never written and reads
            // back as null.
            if (measureValue.TrafoCatalogNumber != null && measureValue.TrafoCatalogNumber != 0)
            {
                WriteAttributeInt32(xmlElement, "TrafoCatalogNumber", (Int32)measureValue.TrafoCatalogNumber);
            }

            if (measureValue.State != MeasureState.None)
            {
                WriteAttributeString(xmlElement, "State", ConvertState(measureValue.State));
            }

            if (measureValue.Type != MeasureValueType.None)
            {
                WriteAttributeString(xmlElement, "Type", ConvertType(measureValue.Type));
            }

            // The base output is still computed, so its attributes are on the element even when
            // the children are discarded.
            return WriteChildren? ichildren: null;
        }

        /// <summary>
        /// Instantiates a new data value item.
        /// </summary>
        /// <returns>Data value instance.</returns>
        public override object CreateData()
        {
            return new MeasureValue();
        }

        /// <summary>
        /// Converts a <see cref="XElement"/> to a <see cref="MeasureValue"/> instance.
        /// </summary>
        /// <param name="parent">The parent element.</param>
        /// <param name="element">Serializable element.</param>
        /// <param name="item">The item.</param>
        public override void ParseElement(object parent, XElement element, object item)
        {
            var measureValue = (MeasureValue) item;

            // The base parse runs first, and the measure value attributes are applied on top of
            // it.
            base.ParseElement(parent, element, item);
            ReadAttributeGuid(element, "Guid", v => { measureValue.Guid = v; });
            ReadAttributeInt32(element, "CatalogNumber", v => { measureValue.CatalogNumber = v; });
            ReadAttributeString(element, "SerialNumber", v => { measureValue.SerialNumber = v; });

            // Element names are read first as "TimeStamp", the spelling written above. Only when
            // that read reports nothing is the "Timestamp" spelling tried, so files using either
            // spelling load.
            if (!ReadAttributeDateTimeOffset(element, "TimeStamp", v => { measureValue.TimestampWithOffset = v; }))
            {
                ReadAttributeDateTimeOffset(element, "Timestamp", v => { measureValue.TimestampWithOffset = v; });
            }
            ReadAttributeBool(element, "TrafoSource", v => { measureValue.IsTrafoSource = v; });
            ReadAttributeBool(element, "Master", v => { measureValue.IsMaster = v; });
            ReadAttributeBool(element, "Fluorescent", v => { measureValue.IsFluorescent = v; });
            ReadAttributeInt32(element, "TrafoCatalogNumber", v => { measureValue.TrafoCatalogNumber = v ;});
            
            // Unknown state text becomes None instead of failing.
            ReadAttributeString(element, "State", v => { measureValue.State = ConvertState(v); });

            // Unknown type text becomes MeasureValue, not None. An unrecognised value therefore
            // reads back as a plain measure value.
            ReadAttributeString(element, "Type", v => { measureValue.Type = ConvertType(v); });
        }

        /// <summary>
        /// Any type without a case, including None, maps to an empty string. The writer never emits
        /// it because None is skipped before this is called.
        /// </summary>
        internal static string ConvertType(MeasureValueType type)
        {
            switch (type)
            {
                default:
                    return string.Empty;
                case MeasureValueType.PanelMatch:
                    return "PanelMatch";
                case MeasureValueType.Group:
                    return "Group";
                case MeasureValueType.MeasureValue:
                    return "MeasureValue";
            }
        }

        internal static MeasureValueType ConvertType(string type)
        {
            MeasureValueType rv;
            // A null key makes Dictionary.TryGetValue throw, so this must only be called with
            // attribute text that exists.
            if (!stateType.TryGetValue(type, out rv))
            {
                return MeasureValueType.MeasureValue;
            }
            return rv;
        }

        /// <summary>
        /// Any state without a case, including None, maps to an empty string. The writer skips None
        /// before calling this.
        /// </summary>
        internal static string ConvertState(MeasureState state)
        {
            switch (state)
            {
                default:
                    return string.Empty;
                case MeasureState.Green:
                    return "Green";
                case MeasureState.Yellow:
                    return "Yellow";
                case MeasureState.Red:
                    return "Red";
            }
        }

        internal static MeasureState ConvertState(string state)
        {
            MeasureState rv;
            // A null key makes Dictionary.TryGetValue throw. Any other unknown text falls back to
            // None.
            if (!stateDic.TryGetValue(state, out rv))
            {
                return MeasureState.None;
            }
            return rv;
        }
    }



    /// <summary>
    /// Xml serializer for the <see cref="OrganizerParameter"/> type.
    /// </summary>
  
    [Serializer]
    public class XmlOrganizerParameterSerializer : XmlDataValueCollectionSerializer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="XmlOrganizerParameterSerializer"/> class.
        /// </summary>
        public XmlOrganizerParameterSerializer()
            : base("OrganizerParameter", typeof (OrganizerParameter))
        {
            
        }

        /// <summary>
        /// Instantiates a new data value item.
        /// </summary>
        /// <returns>Data value instance.</returns>
        public override object CreateData()
        {
            return new OrganizerParameter();
        }
    }

    /// <summary>
    /// Xml serializer for the <see cref="Organizer"/> type.
    /// </summary>
    [Serializer]
    [SerializerVersion(1)]
    public class XmlOrganizerSerializer : XmlDataValueCollectionSerializer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="XmlOrganizerSerializer"/> class.
        /// </summary>
        public XmlOrganizerSerializer()
            : base("Organizer", typeof (Organizer))
        {
        }

        /// <summary>
        /// Gets whether the serializer is running on the upper data structure level.
        /// </summary>
        public override bool IsTopLevelParser
        {
            get { return true; }
        }

        /// <summary>
        /// Converts a <see cref="Organizer"/> into an Xml element.
        /// </summary>
        /// <param name="xmlElement">Parent element.</param>
        /// <param name="element">Serializable element.</param>
        /// <param name="xmlOption">Xml format option.</param>
        /// <param name="formatOption">Format option.</param>
        /// <returns>Child elements.</returns>
        public override IEnumerable WriteElement(XElement xmlElement, object element, XmlOption xmlOption, FormatOption formatOption)
        {
            IEnumerable ichildren = base.WriteElement(xmlElement, element, xmlOption, formatOption);

            var organizer = (Organizer) element;

            WriteAttributeGuid(xmlElement, "Guid", organizer.Guid);
            // The Guid identifies the organizer, while the ChangeGuid is written and read
            // separately. Both must round-trip, or identity and change tracking diverge.
            WriteAttributeGuid(xmlElement, "ChangeGuid", organizer.ChangeGuid);
            WriteAttributeDateTimeOffset(xmlElement, "Timestamp", organizer.Timestamp);
            WriteAttributeVersion(xmlElement, organizer.Version);

            return ichildren;
        }

        /// <summary>
        /// Instantiates a new data value item.
        /// </summary>
        /// <returns>Data value instance.</returns>
        public override object CreateData()
        {
            return new Organizer();
        }

        /// <summary>
        /// Converts a <see cref="XElement"/> to a <see cref="Organizer"/> instance.
        /// </summary>
        /// <param name="parent">The parent element.</param>
        /// <param name="element">Serializable element.</param>
        /// <param name="item">The item.</param>
        public override void ParseElement(object parent, XElement element, object item)
        {
            var organizer = (Organizer) item;

            base.ParseElement(parent, element, item);
            ReadAttributeGuid(element, "Guid", v => { organizer.Guid = v; });
            ReadAttributeGuid(element, "ChangeGuid", v => { organizer.ChangeGuid = v; });
            ReadAttributeDateTimeOffset(element, "Timestamp", v => { organizer.Timestamp = v; });
            ReadAttributeVersion(element, v => { organizer.Version = v; });
        }

        /// <summary>
        /// Migrates loaded data from an old version.
        /// </summary>
        /// <param name="item">Source item.</param>
        /// <param name="xElement">Source element.</param>
        /// <param name="sourceVersion">Source version.</param>
        /// <returns>The migrated item.</returns>
        public override object MigrateItem(object item, XElement xElement, int sourceVersion)
        {
            // Only serializer version 1 is migrated, and only while the organizer version minor is
            // still 0.
            if (sourceVersion == 1)
            {
                var organizer = item as Organizer;
                if (organizer != null)
                {
                    if (organizer.Version.Minor == 0)
                    {
                        //additional device families for wave-scan 3 need to be added
                        MigrateV1_0ToV1_1(organizer);
                    }
                }
                else
                {
                    // A version 1 element that did not produce an Organizer cannot be upgraded, so
                    // loading stops here.
                    throw new InvalidOperationException("Can only migrate valid organizers.");
                }
            }
            return item;
        }

        private void MigrateV1_0ToV1_1(Organizer organizer)
        {
            // The match is on the exact name "wave-scan". SingleOrDefault throws if more than one
            // family carries that name, and does nothing when none does.
            var waveScanFamily =
                organizer.Items.OfType<DeviceFamilySettings>().SingleOrDefault(s => s.Name == "wave-scan");

            if (waveScanFamily != null)
            {
                // The rename also keeps this step from matching again, because the new name is no
                // longer exactly "wave-scan".
                waveScanFamily.Name = "wave-scan, wave-scan 3";
                // Replaces any existing additional families with this single fixed identifier.
                waveScanFamily.AdditionalFamilies = new[] {new Guid("D203F093-9910-4B24-BF1C-7A9689CFFAE9")};
            }            

            // The version is raised even when no wave-scan family was found, so the check is not
            // repeated on the next load.
            organizer.Version = new Version(1, 1);
        }
    }

    /// <summary>
    /// Xml serializer for the <see cref="Lorvenex.Data.Communication.ParameterBool"/> type.
    /// </summary>
    [Serializer]
    public class XmlParameterBoolSerializer : XmlDataValueBoolSerializer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="XmlParameterBoolSerializer"/> class.
        /// </summary>
        public XmlParameterBoolSerializer()
            : base("ParameterBool", typeof (ParameterBool))
        {
        }

        /// <summary>
        /// Instantiates a new data value item.
        /// </summary>
        /// <returns>Data value instance.</returns>
        public override object CreateData()
        {
            return new ParameterBool();
        }
    }

    /// <summary>
    /// Xml serializer for the <see cref="Lorvenex.Data.Communication.ParameterCollection"/> type.
    /// </summary>
    [Serializer]
    public class XmlParameterCollectionSerializer : XmlDataValueCollectionSerializer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="XmlParameterCollectionSerializer"/> class.
        /// </summary>
        public XmlParameterCollectionSerializer()
            : base("Parameters", typeof (ParameterCollection))
        {
        }

        /// <summary>
        /// Instantiates a new data value item.
        /// </summary>
        /// <returns>Data value instance.</returns>
        public override object CreateData()
        {
            return new ParameterCollection();
        }
    }

    /// <summary>
    /// Xml serializer for the <see cref="Lorvenex.Data.Communication.ParameterDateTime"/> type.
    /// </summary>
    [Serializer]
    public class XmlParameterDateTimeSerializer : XmlDataValueDateTimeSerializer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="XmlParameterDateTimeSerializer"/> class.
        /// </summary>
        public XmlParameterDateTimeSerializer()
            : base("ParameterDateTime", typeof (ParameterDateTime))
        {
        }

        /// <summary>
        /// Instantiates a new data value item.
        /// </summary>
        /// <returns>Data value instance.</returns>
        public override object CreateData()
        {
            return new ParameterDateTime();
        }
    }

    /// <summary>
    /// Xml serializer for the <see cref="Lorvenex.Data.Communication.ParameterEnum"/> type.
    /// </summary>
    [Serializer]
    public class XmlParameterEnumSerializer : XmlDataValueEnumSerializer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="XmlParameterEnumSerializer"/> class.
        /// </summary>
        public XmlParameterEnumSerializer()
            : base("ParameterEnum", typeof (ParameterEnum))
        {
        }

        /// <summary>
        /// Instantiates a new data value item.
        /// </summary>
        /// <returns>Data value instance.</returns>
        public override object CreateData()
        {
            return new ParameterEnum();
        }
    }

    /// <summary>
    /// Xml serializer for the <see cref="Lorvenex.Data.Communication.ParameterFloat"/> type.
    /// </summary>
    [Serializer]
    public class XmlParameterFloatSerializer : XmlDataValueFloatSerializer
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlParameterFloatSerializer"/> class.
        /// </summary>
        public XmlParameterFloatSerializer()
            : base("ParameterFloat", typeof (ParameterFloat))
        {
        }

        /// <summary>
        /// Converts a <see cref="ParameterFloat"/> into an Xml element.
        /// </summary>
        /// <param name="xmlElement">Parent element.</param>
        /// <param name="element">Serializable element.</param>
        /// <param name="xmlOption">Xml format option.</param>
        /// <param name="formatOption">Format option.</param>
        /// <returns>Child elements.</returns>
        public override IEnumerable WriteElement(XElement xmlElement, object element, XmlOption xmlOption, FormatOption formatOption)
        {

            // The base writes the value first. The optional bounds are then added as attributes.
            IEnumerable ichildren = base.WriteElement(xmlElement, element, xmlOption, formatOption);

            var parameterFloat = (ParameterFloat) element;

            if (parameterFloat.Min != null)
            {
                // xmlOption is passed on for the floats only, because float text depends on the
                // format option while the integer bounds do not.
                WriteAttributeFloat(xmlElement, xmlOption, "Min", (Single) parameterFloat.Min);
            }

            if (parameterFloat.Max != null)
            {
                WriteAttributeFloat(xmlElement, xmlOption, "Max", (Single) parameterFloat.Max);
            }

            return ichildren;
        }

        /// <summary>
        /// Converts a <see cref="XElement"/> to a <see cref="ParameterFloat"/> instance.
        /// </summary>
        /// <param name="parent">The parent element.</param>
        /// <param name="element">Serializable element.</param>
        /// <param name="item">The item.</param>
        public override void ParseElement(object parent, XElement element, object item)
        {
            base.ParseElement(parent, element, item);

            var dataValue = (ParameterFloat) item;

            // Missing bounds stay null, meaning no limit on that side.
            ReadAttributeFloat(element, "Min", v => { dataValue.Min = v; });
            ReadAttributeFloat(element, "Max", v => { dataValue.Max = v; });
        }

        /// <summary>
        /// Instantiates a new data value item.
        /// </summary>
        /// <returns>Data value instance.</returns>
        public override object CreateData()
        {
            return new ParameterFloat();
        }
    }

    /// <summary>
    /// Xml serializer for the <see cref="Lorvenex.Data.Communication.ParameterGuid"/> type.
    /// </summary>
    [Serializer]
    public class XmlParameterGuidSerializer : XmlDataValueGuidSerializer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="XmlParameterGuidSerializer"/> class.
        /// </summary>
        public XmlParameterGuidSerializer()
            : base("ParameterGuid", typeof (ParameterGuid))
        {
        }

        /// <summary>
        /// Instantiates a new data value item.
        /// </summary>
        /// <returns>Data value instance.</returns>
        public override object CreateData()
        {
            return new ParameterGuid();
        }
    }

    /// <summary>
    /// Xml serializer for the <see cref="Lorvenex.Data.Communication.ParameterInt32"/> type.
    /// </summary>
    [Serializer]
    public class XmlParameterInt32Serializer : XmlDataValueInt32Serializer
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlParameterInt32Serializer"/> class.
        /// </summary>
        public XmlParameterInt32Serializer()
            : base("ParameterInt32", typeof (ParameterInt32))
        {
        }

        /// <summary>
        /// Converts a <see cref="ParameterInt32"/> into an Xml element.
        /// </summary>
        /// <param name="xmlElement">Parent element.</param>
        /// <param name="element">Serializable element.</param>
        /// <param name="xmlOption">Xml format option.</param>
        /// <param name="formatOption">Format option.</param>
        /// <returns>Child elements.</returns>
        public override IEnumerable WriteElement(XElement xmlElement, object element, XmlOption xmlOption, FormatOption formatOption)
        {
            // The base writes the value first. The optional bounds are then added as attributes.
            IEnumerable ichildren = base.WriteElement(xmlElement, element, xmlOption, formatOption);

            var parameterInt32 = (ParameterInt32) element;

            if (parameterInt32.Min != null)
            {
                WriteAttributeInt32(xmlElement, "Min", (Int32) parameterInt32.Min);
            }

            if (parameterInt32.Max != null)
            {
                WriteAttributeInt32(xmlElement, "Max", (Int32) parameterInt32.Max);
            }

            return ichildren;
        }

        /// <summary>
        /// Converts a <see cref="XElement"/> to a <see cref="ParameterInt32"/> instance.
        /// </summary>
        /// <param name="parent">The parent element.</param>
        /// <param name="element">Serializable element.</param>
        /// <param name="item">The item.</param>
        public override void ParseElement(object parent, XElement element, object item)
        {
            base.ParseElement(parent, element, item);

            var dataValue = (ParameterInt32) item;

            // Missing bounds stay null, meaning no limit on that side.
            ReadAttributeInt32(element, "Min", v => { dataValue.Min = v; });
            ReadAttributeInt32(element, "Max", v => { dataValue.Max = v; });
        }

        /// <summary>
        /// Instantiates a new data value item.
        /// </summary>
        /// <returns>Data value instance.</returns>
        public override object CreateData()
        {
            return new ParameterInt32();
        }
    }

    /// <summary>
    /// Xml serializer for the <see cref="Lorvenex.Data.Communication.ParameterString"/> type.
    /// </summary>
    [Serializer]
    public class XmlParameterStringSerializer : XmlDataValueStringSerializer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="XmlParameterStringSerializer"/> class.
        /// </summary>
        public XmlParameterStringSerializer()
            : base("ParameterString", typeof (ParameterString))
        {
            // The buffer size check is turned off for parameter strings in the constructor.
            checkBufferSize = false;
        }

        /// <summary>
        /// Converts a <see cref="ParameterString"/> into an Xml element.
        /// </summary>
        /// <param name="xmlElement">Parent element.</param>
        /// <param name="element">Serializable element.</param>
        /// <param name="xmlOption">Xml format option.</param>
        /// <param name="formatOption">Format option.</param>
        /// <returns>Child elements.</returns>
        public override IEnumerable WriteElement(XElement xmlElement, object element, XmlOption xmlOption, FormatOption formatOption)
        {
            // It is turned off again before every write, so the base write always runs without the
            // check, even if the field was changed after construction.
            checkBufferSize = false;

            IEnumerable ichildren = base.WriteElement(xmlElement, element, xmlOption, formatOption);

            var parameterString = (ParameterString) element;

            // Length limits are optional and only written when set. When absent they read back as
            // null.
            if (parameterString.MinLength != null)
            {
                WriteAttributeInt32(xmlElement, "MinLength", (Int32) parameterString.MinLength);
            }

            if (parameterString.MaxLength != null)
            {
                WriteAttributeInt32(xmlElement, "MaxLength", (Int32) parameterString.MaxLength);
            }

            return ichildren;
        }

        /// <summary>
        /// Converts a <see cref="XElement"/> to a <see cref="ParameterString"/> instance.
        /// </summary>
        /// <param name="parent">The parent element.</param>
        /// <param name="element">Serializable element.</param>
        /// <param name="item">The item.</param>
        public override void ParseElement(object parent, XElement element, object item)
        {
            base.ParseElement(parent, element, item);

            var dataValue = (ParameterString) item;

            ReadAttributeInt32(element, "MinLength", v => { dataValue.MinLength = v; });
            ReadAttributeInt32(element, "MaxLength", v => { dataValue.MaxLength = v; });
        }

        /// <summary>
        /// Instantiates a new data value item.
        /// </summary>
        /// <returns>Data value instance.</returns>
        public override object CreateData()
        {
            return new ParameterString();
        }
    }

    /// <summary>
    /// Xml serializer for the <see cref="Project"/> type.
    /// </summary>
    [Serializer]
    [SerializerVersion(1)]
    public class XmlProjectSerializer : XmlDataValueCollectionSerializer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="XmlProjectSerializer"/> class.
        /// </summary>
        public XmlProjectSerializer()
            : base("Project", typeof (Project))
        {
        }

        /// <summary>
        /// Gets whether the serializer is running on the upper data structure level.
        /// </summary>
        public override bool IsTopLevelParser
        {
            get { return true; }
        }

        /// <summary>
        /// Converts a <see cref="Project"/> into an Xml element.
        /// </summary>
        /// <param name="xmlElement">Parent element.</param>
        /// <param name="element">Serializable element.</param>
        /// <param name="xmlOption">Xml format option.</param>
        /// <param name="formatOption">Format option.</param>
        /// <returns>Child elements.</returns>
        public override IEnumerable WriteElement(XElement xmlElement, object element, XmlOption xmlOption, FormatOption formatOption)
        {
            IEnumerable ichildren = base.WriteElement(xmlElement, element, xmlOption, formatOption);

            var project = (Project)element;

            WriteAttributeGuid(xmlElement, "Guid", project.Guid);
            WriteAttributeGuid(xmlElement, "ChangeGuid", project.ChangeGuid);
            WriteAttributeDateTimeOffset(xmlElement, "Timestamp", project.Timestamp);
            WriteAttributeVersion(xmlElement, project.Version);

            // The device family id is written after the version attribute and is read back with
            // the same name.
            WriteAttributeGuid(xmlElement, "DeviceFamilyId", project.DeviceFamilyId);

            return ichildren;
        }

        /// <summary>
        /// Instantiates a new data value item.
        /// </summary>
        /// <returns>Data value instance.</returns>
        public override object CreateData()
        {
            return new Project();
        }

        /// <summary>
        /// Converts a <see cref="XElement"/> to a <see cref="Project"/> instance.
        /// </summary>
        /// <param name="parent">The parent element.</param>
        /// <param name="element">Serializable element.</param>
        /// <param name="item">The item.</param>
        public override void ParseElement(object parent, XElement element, object item)
        {
            var project = (Project)item;

            base.ParseElement(parent, element, item);

            ReadAttributeGuid(element, "Guid", v => { project.Guid = v; });
            ReadAttributeGuid(element, "ChangeGuid", v => { project.ChangeGuid = v; });
            ReadAttributeDateTimeOffset(element, "Timestamp", v => { project.Timestamp = v; });
            ReadAttributeVersion(element, v => { project.Version = v; });

            ReadAttributeGuid(element, "DeviceFamilyId", v => { project.DeviceFamilyId = v; });
        }
    }

    /// <summary>
    /// Xml serializer for the <see cref="ScaleSettings"/> type.
    /// </summary>
    [Serializer]
    public class XmlScaleSettingsSerializer : XmlDataValueCollectionSerializer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="XmlScaleSettingsSerializer"/> class.
        /// </summary>
        public XmlScaleSettingsSerializer()
            : base("ScaleSettings", typeof (ScaleSettings))
        {
        }

        /// <summary>
        /// Converts a <see cref="ScaleSettings"/> into an Xml element.
        /// </summary>
        /// <param name="xmlElement">Parent element.</param>
        /// <param name="element">Serializable element.</param>
        /// <param name="xmlOption">Xml format option.</param>
        /// <param name="formatOption">Format option.</param>
        /// <returns>Child elements.</returns>
        public override IEnumerable WriteElement(XElement xmlElement, object element, XmlOption xmlOption, FormatOption formatOption)
        {
            var scaleSettings = (ScaleSettings) element;
            // The description resource key is built from the settings Id, for example
            // "ScaleSettings_Description_" followed by that Id. ResourceManager.GetString returns
            // null for a key it does not have, so an unlisted Id clears the description. The value
            // stays on the object after the write.
            if (formatOption == FormatOption.FullDocumented)
            {
                scaleSettings.Description = SerializerDescriptions.ResourceManager.GetString("ScaleSettings_Description_" + scaleSettings.Id);
            }
            IEnumerable ichildren = base.WriteElement(xmlElement, element, xmlOption, formatOption);

            // Enabled and Position are written only when they have a value; an unset Enabled is
            // inherited.
            WriteAttributeBool(xmlElement, "Enabled", scaleSettings.IsEnabled);

            if (scaleSettings.Position != null)
            {
                WriteAttributeInt32(xmlElement, "Position", (Int32) scaleSettings.Position);
            }
            return ichildren;
        }

        /// <summary>
        /// Instantiates a new data value item.
        /// </summary>
        /// <returns>Data value instance.</returns>
        public override object CreateData()
        {
            return new ScaleSettings();
        }

        /// <summary>
        /// Converts a <see cref="XElement"/> to a <see cref="ScaleSettings"/> instance.
        /// </summary>
        /// <param name="parent">The parent element.</param>
        /// <param name="element">Serializable element.</param>
        /// <param name="item">The item.</param>
        public override void ParseElement(object parent, XElement element, object item)
        {
            var scaleSettings = (ScaleSettings)item;
            // The base parse runs first, and Enabled and Position are applied on top of it.
            base.ParseElement(parent, element, item);
            ReadAttributeBool(element, "Enabled", v => { scaleSettings.IsEnabled = v; });
            ReadAttributeInt32(element, "Position", v => { scaleSettings.Position = v; });
        }
    }

    /// <summary>
    /// Xml serializer for the <see cref="ScaleToleranceGroup"/> type.
    /// </summary>
    [Serializer]
    public class XmlScaleToleranceGroupSerializer : XmlDataValueCollectionSerializer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="XmlScaleToleranceGroupSerializer"/> class.
        /// </summary>
        public XmlScaleToleranceGroupSerializer()
            : base("ScaleToleranceGroup", typeof (ScaleToleranceGroup))
        {
        }

        /// <summary>
        /// Converts a <see cref="ScaleToleranceGroup"/> into an Xml element.
        /// </summary>
        /// <param name="xmlElement">Parent element.</param>
        /// <param name="element">Serializable element.</param>
        /// <param name="xmlOption">Xml format option.</param>
        /// <param name="formatOption">Format option.</param>
        /// <returns>Child elements.</returns>
        public override IEnumerable WriteElement(XElement xmlElement, object element, XmlOption xmlOption, FormatOption formatOption)
        {
            IEnumerable ichildren = base.WriteElement(xmlElement, element, xmlOption, formatOption);

            var scaleGroup = (ScaleToleranceGroup) element;

            // The group id is always written, even when it holds no meaningful value.
            WriteAttributeGuid(xmlElement, "GroupId", scaleGroup.GroupId);

            return ichildren;
        }

        /// <summary>
        /// Instantiates a new data value item.
        /// </summary>
        /// <returns>Data value instance.</returns>
        public override object CreateData()
        {
            return new ScaleToleranceGroup();
        }

        /// <summary>
        /// Converts a <see cref="XElement"/> to a <see cref="ScaleToleranceGroup"/> instance.
        /// </summary>
        /// <param name="parent">The parent element.</param>
        /// <param name="element">Serializable element.</param>
        /// <param name="item">The item.</param>
        public override void ParseElement(object parent, XElement element, object item)
        {
            var scaleGroup = (ScaleToleranceGroup) item;

            base.ParseElement(parent, element, item);
            ReadAttributeGuid(element, "GroupId", v => { scaleGroup.GroupId = v; });
        }
    }
}
