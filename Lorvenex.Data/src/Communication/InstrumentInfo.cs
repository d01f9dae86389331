/*
 * Describes one instrument as a set of property fields exposed to COM with no generated class
 * interface, so callers go through IInstrumentInfo. Most setters go through SetProperty, while
 * IPAddress and VirtualComPort assign the field and then call RaisePropertyChanged directly.
 * ToString joins the fields into a single line for logging.
 */
using System;
using System.Runtime.InteropServices;
using Lorvenex.Data.COM;

namespace Lorvenex.Data.Communication
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("E8D2A77B-5220-40B4-BC13-99B882E4AA96")]
    public class InstrumentInfo : NotifyPropertyChanged, IInstrumentInfo
    {
        private string name;
        private string identifier;
        private string serialNumber;
        private int internalNumber;
        /// <summary>
        /// Defaults to LinkType.Unknown, because Unknown is the enum's zero value.
        /// </summary>
        private LinkType linkType;
        /// <summary>
        /// Starts null, and ToString then prints it as an empty string.
        /// </summary>
        private Version firmwareVersion;
        private int familyType;
        private int subFamilyType;
        private int catalogNumber;
        private string ipAddress;
        private string instrumentName;
        /// <summary>
        /// Null means no virtual COM port is assigned.
        /// </summary>
        private int? virtualComPort;

        public string Name
        {
            get { return name; }
            set { SetProperty(value, out name, nameof(Name)); }
        }

        public string Identifier
        {
            get { return identifier; }
            set { SetProperty(value, out identifier, nameof(Identifier)); }
        }

        public string SerialNumber
        {
            get { return serialNumber; }
            set { SetProperty(value, out serialNumber, nameof(SerialNumber)); }
        }

        public int CatalogNumber
        {
            get { return catalogNumber; }
            set { SetProperty(value, out catalogNumber, nameof(CatalogNumber)); }
        }

        public int InternalNumber
        {
            get { return internalNumber; }
            set { SetProperty(value, out internalNumber, nameof(InternalNumber)); }
        }

        public LinkType LinkType
        {
            get { return linkType; }
            set { SetProperty(value, out linkType, nameof(LinkType)); }
        }

        public Version FirmwareVersion
        {
            get { return firmwareVersion; }
            set { SetProperty(value, out firmwareVersion, nameof(FirmwareVersion)); }
        }

        public int FamilyType
        {
            get { return familyType; }
            set { SetProperty(value, out familyType, nameof(FamilyType)); }
        }

        public int SubfamilyType
        {
            get { return subFamilyType; }
            set { SetProperty(value, out subFamilyType, nameof(SubfamilyType)); }
        }

        /// <summary>
        /// Assigns and then always calls RaisePropertyChanged, whether or not the value changed.
        /// </summary>
        public string IPAddress
        {
            get { return ipAddress; }
            set { ipAddress = value; RaisePropertyChanged(nameof(IPAddress)); }
        }

        public int? VirtualComPort
        {
            get { return virtualComPort; }
            set { virtualComPort = value; RaisePropertyChanged(nameof(VirtualComPort)); }
        }

        public string InstrumentName
        {
            get { return instrumentName; }
            set { instrumentName = value; SetProperty(value, out instrumentName, nameof(InstrumentName)); }
        }

        /// <summary>
        /// The doubled braces produce literal { and } around the list, giving output of the form
        /// "Lorvenex.Data.Communication.InstrumentInfo
        /// {Name=...;FamilyType=...;...;IPAddress=...}". Null arguments print as empty text, and
        /// VirtualComPort is not part of the output.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} {{Name={1};FamilyType={2};SubfamilyType={3};Identifier={4};SerialNumber={5};InternalNumber={6};FirmwareVersion={7};LinkType={8};CatalogNumber={9};InstrumentName={10};IPAddress={11}}}",
                                 GetType(),
                                 Name,
                                 FamilyType,
                                 SubfamilyType,
                                 Identifier,
                                 SerialNumber,
                                 InternalNumber,
                                 FirmwareVersion,
                                 LinkType,
                                 CatalogNumber,
                                 InstrumentName,
                                 ipAddress);
        }
    }
}
