/*
 * Holds the eight 32-bit fields of a protocol header. Computed properties interpret them: validity
 * and the CRC mode come from Identifier, the event flag and event id from CommandId, and the
 * payload kind and length from DataClassification.
 */
namespace Lorvenex.Instruments
{
    internal readonly struct Lorvenex3ProtocolHeader
    {
        public uint Identifier { get; init; }

        public uint Status { get; init; }

        public uint SourceId { get; init; }

        public uint DestinationId { get; init; }

        public uint Timeout { get; init; }

        public uint CommandId { get; init; }

        public uint DataClassification { get; init; }

        public uint Undefined { get; init; }

        public override string ToString()
        {
            var statusString = IsTimeout ? "Timeout" : Status.ToString();
            return $"{GetType()} {{" +
                   $"Identifier={Identifier};Status={statusString};SourceId={SourceId}" +
                   $";DestinationId={DestinationId};Timeout={Timeout};CommandId={CommandId}" +
                   $";DataClassification={DataClassification};Undefined={Undefined}" +
                $"}}";
        }

        /// <summary>
        /// ToString reports this status value as "Timeout" instead of the number.
        /// </summary>
        internal bool IsTimeout => Status == 0x1000;

        /// <summary>
        /// All bits set marks an XML payload whose length is not given in the header.
        /// </summary>
        internal bool IsXml => DataClassification == 0xFFFFFFFF;

        /// <summary>
        /// Only these two identifier values are accepted. The second one also makes IsCrcDisabled
        /// true.
        /// </summary>
        internal bool IsValidHeader => Identifier
            is 0x00034247u
            or 0x00134247u;

        internal bool HasErrorFlag => CommandId == 3u;

        /// <summary>
        /// The high bit of CommandId marks an event. EventId strips it, so 0x80000005 gives event
        /// 5.
        /// </summary>
        internal bool IsEvent => 0 != (CommandId & 0x80000000);

        internal uint EventId => CommandId & 0x7FFFFFFF;

        /// <summary>
        /// For binary data the low 31 bits give the byte count, for example 0x00000010 means 16
        /// bytes. XML returns 0 because its end is found by parsing.
        /// </summary>
        internal uint DataLength => IsXml ? 0 /* will be found during dataset */
            : DataClassification & 0x7FFFFFFF;

        internal bool IsCrcDisabled => Identifier == 0x00134247u;
    }
}
