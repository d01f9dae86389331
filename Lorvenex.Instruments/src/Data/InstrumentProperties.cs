using System;
using Lorvenex.Data.COM;
using Lorvenex.Instruments.Hardware;

namespace Lorvenex.Data
{
    /// <summary>
    /// Contains the Instrument properties.
    /// </summary>
    public class InstrumentProperties : IInstrumentProperties
    {
        /// <inheritdoc/>
        public string UnitIdentCode { get; protected internal set; }

        /// <inheritdoc/>
        public string SerialNumber { get; set; }

        /// <inheritdoc/>
        public int? CatalogNumber { get; set; }

        /// <inheritdoc/>
        public Version BootloaderVersion { get; protected internal set; }

        /// <inheritdoc/>
        public Version FirmwareVersion { get; protected internal set; }

        /// <inheritdoc/>
        public string MechOpticVersion { get; set; }

        /// <inheritdoc/>
        public int? InstrumentNumber { get; set; }

        /// <inheritdoc/>
        public FamilyType FamilyType { get; protected internal set; }

        /// <inheritdoc/>
        public SubfamilyType SubfamilyType { get; protected internal set; }

        /// <inheritdoc/>
        public string BoardSerialNumber { get; set; }

        /// <inheritdoc/>
        public DateTimeOffset? CertificationDate { get; set; }

        /// <summary>
        /// Version of the rescue firmware; null when the instrument reports none.
        /// </summary>
        public Version RescueVersion { get; protected internal set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentProperties"/> class.
        /// </summary>
        public InstrumentProperties() {}

        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentProperties"/> class.
        /// </summary>
        /// <param name="unitIdentCode">An ASCII string. This value must be a maximum of 32 characters long.</param>
        /// <param name="serialNumber">An ASCII string. This value must be a maximum of 25 characters long.</param>
        /// <param name="catalogNumber">An Unsigned 32 bit value. This value must be smaller or equal
        /// 1000000000 (1 billion).</param>
        /// <param name="bootloaderVersion">An Unsigned 32 bit value. The allowed value-range depends on the instrument.</param>
        /// <param name="firmwareVersion">An Unsigned 32 bit value. The allowed value-range depends on the instrument.</param>
        /// <param name="mechOpticVersion">An ASCII string. This value must be a maximum of 4 characters long.</param>
        /// <param name="instrumentNumber">An Unsigned 32 bit value. This value can be written a maximum of 1000000 times.
        /// Attempts to overwrite this value will be discarded.
        /// If a value is read before the value is written, the latter is set to read-only.</param>
        /// <param name="familyType">The FamilyType of the Instrument.</param>
        /// <param name="subfamilyType">The SubfamilyType of the Instrument.</param>
        /// <param name="boardSerialNumber">A formatted ASCII string. This value is currently composed of the batch number
        /// and the position within batch (max. 21 characters: e.g. "012017I33-16-0002").</param>
        /// <param name="certificationDate">An UTC date.</param>
        public InstrumentProperties(string unitIdentCode, string serialNumber, int? catalogNumber, Version bootloaderVersion, Version firmwareVersion,
            string mechOpticVersion, int? instrumentNumber, FamilyType familyType, SubfamilyType subfamilyType, string boardSerialNumber, DateTimeOffset? certificationDate, Version rescueVersion = null)
        {
            // Values are stored without checks. The length and range limits in the parameter docs
            // are not enforced here.
            UnitIdentCode = unitIdentCode;
            SerialNumber = serialNumber;
            CatalogNumber = catalogNumber;
            BootloaderVersion = bootloaderVersion;
            FirmwareVersion = firmwareVersion;
            MechOpticVersion = mechOpticVersion;
            InstrumentNumber = instrumentNumber;
            FamilyType = familyType;
            SubfamilyType = subfamilyType;
            BoardSerialNumber = boardSerialNumber;
            CertificationDate = certificationDate;
            RescueVersion = rescueVersion;
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            // Null properties print as empty text, for example "CatalogNumber=, ".
            return $"{GetType()} {{" +
                $"{nameof(UnitIdentCode)}={UnitIdentCode}, " +
                $"{nameof(SerialNumber)}={SerialNumber}, " +
                $"{nameof(CatalogNumber)}={CatalogNumber}, " +
                $"{nameof(BootloaderVersion)}={BootloaderVersion}, " +
                $"{nameof(FirmwareVersion)}={FirmwareVersion}, " +
                $"{nameof(MechOpticVersion)}={MechOpticVersion}, " +
                $"{nameof(InstrumentNumber)}={InstrumentNumber}, " +
                $"{nameof(FamilyType)}={FamilyType}, " +
                $"{nameof(SubfamilyType)}={SubfamilyType}, " +
                $"{nameof(BoardSerialNumber)}={BoardSerialNumber}, " +
                $"{nameof(CertificationDate)}={CertificationDate}" +
                "}";
        }

        // COM implementation:
        // These properties explicitly return the interface properties. This prevents the Properties in quotes <"string"/>.Property,
        // since they resulted in unsupported data types as returned values.
        string IInstrumentProperties.UnitIdentCode
            => UnitIdentCode;
        string IInstrumentProperties.SerialNumber
            => SerialNumber;
        /// <summary>
        /// Every access returns a new wrapper bound to this instance. Setting a value through the
        /// wrapper writes back into CatalogNumber.
        /// </summary>
        INullableInt IInstrumentProperties.CatalogNumber
            => new NullableInt(() => CatalogNumber, v => CatalogNumber = v);
        Version IInstrumentProperties.BootloaderVersion
            => BootloaderVersion;
        Version IInstrumentProperties.FirmwareVersion
            => FirmwareVersion;
        string IInstrumentProperties.MechOpticVersion
            => MechOpticVersion;
        /// <summary>
        /// Also a live wrapper. A value set through COM lands in InstrumentNumber with no write
        /// limit applied here.
        /// </summary>
        INullableInt IInstrumentProperties.InstrumentNumber
            => new NullableInt(() => InstrumentNumber, v => InstrumentNumber = v);
        FamilyType IInstrumentProperties.FamilyType
            => FamilyType;
        /// <summary>
        /// The interface member is spelled SubFamilyType, while the class property is
        /// SubfamilyType.
        /// </summary>
        SubfamilyType IInstrumentProperties.SubFamilyType
            => SubfamilyType;
        string IInstrumentProperties.BoardSerialNumber
            => BoardSerialNumber;
        /// <summary>
        /// The live wrapper lets COM clients read or set a nullable date, which COM cannot
        /// represent directly.
        /// </summary>
        INullableDateTime IInstrumentProperties.CertificationDate
            => new NullableDateTime(() => CertificationDate, v => CertificationDate = v);
    }
}
