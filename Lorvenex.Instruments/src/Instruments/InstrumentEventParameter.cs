/*
 * Wraps a raw instrument event made of a received event code, a 32-bit parameter and result bytes.
 * The event id is the parameter with its top bit cleared. That id alone selects a readable name
 * from a fixed table, and ToString shows the name alongside the raw values.
 */
namespace Lorvenex.Instruments
{
    public class InstrumentEventParameter
    {
        public uint ReceivedEvent
        {
            get;
            private set;
        }
        public uint Parameter
        {
            get;
            private set;
        }
        public byte[] ResultData
        {
            get;
            private set;
        }
        public uint EventId
        {
            get;
            private set;
        }
        public InstrumentEventParameter(uint receivedEvent, uint parameter, byte[] resultData)
        {
            ReceivedEvent = receivedEvent;
            Parameter = parameter;
            ResultData = resultData;
            // Clearing bit 31 keeps the low 31 bits; for example, a parameter of 0x80000191 gives
            // EventId 401, the same id as a parameter of 0x191.
            EventId = (parameter & 0x7FFFFFFF);
        }

        public string EventName
        {
            get
            {
                return GetEventName(ReceivedEvent, EventId);
            }
        }

        /// <summary>
        /// Only eventId drives the lookup. Ids outside the table, including 0, give an empty string
        /// rather than null, so EventName is never null.
        /// </summary>
        private string GetEventName(uint receivedEvent, uint eventId)
        {
            switch (eventId)
            {
                case 401:
                    return "online end";
                case 402:
                    return "online error";
                case 403:
                    return "online measure end";
                case 404:
                    return "online measuring";
                case 411:
                    return "busy";
                case 412:
                    return "measure end";
                case 413:
                    return "online end";
                case 414:
                    return "port haze";
                case 415:
                    return "port clarity";
                case 416:
                    return "no port";
                case 529:
                    return "receive live image";
                default:
                    return string.Empty;
            }
        }

        public override string ToString()
        {
            // Doubled braces emit a literal { and } around the field list.
            return string.Format("{0} {{ReceivedEvent={1};Parameter={2};EventId={3};EventName={4}}}", new object[5]
            {
                GetType(),
                ReceivedEvent,
                Parameter,
                EventId,
                EventName
            });
        }
    }
}
