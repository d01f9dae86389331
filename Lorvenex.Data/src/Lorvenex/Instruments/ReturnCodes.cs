/*
 * Keeps a fixed catalogue of result codes as static ReturnCode properties, and lets callers turn a
 * reported integer into its entry or its text through a dictionary keyed by number. Lookup passes
 * the number to LookupCode, which reads the dictionary, and GetReturnCodes hands out the
 * dictionary's values. All three dereference the field, so calling any of them while it is still
 * null throws NullReferenceException. GetDefinedReturnCodes reaches the named properties by
 * reflection and never touches the dictionary, so it can run before the map exists. The property
 * declarations give no initial value, so each property reads as null until assigned, and the
 * lookup methods read only the map, never the properties.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Lorvenex.Instruments
{
    /// <summary>
    /// Static catalogue of instrument and firmware result codes. Each code is exposed twice: as a
    /// named property for direct comparison, and through the numeric map for lookup by the number
    /// an instrument reports.
    /// </summary>
    public static partial class ReturnCodes
    {
        /// <summary>
        /// Maps a numeric code to its entry. A dictionary holds one entry per key, so each number
        /// resolves to at most one ReturnCode. Lookup, LookupCode and GetReturnCodes all read this
        /// field and assume it has been assigned before they run.
        /// </summary>
        private static Dictionary<int, ReturnCode> returnCodes;

        /// <summary>
        /// Every property from here to the end of the list follows the same pattern, and
        /// GetDefinedReturnCodes finds them by reflection. To keep a new or edited code in that
        /// reflected set, it must stay public and static, have a public getter, and be declared
        /// exactly as ReturnCode. The private setter means only this class can assign the instances
        /// that callers compare against.
        /// </summary>
        public static ReturnCode RCI_GEN_ERROR { get; private set; }
        /// <summary>
        /// RCI_NO_ERROR and RCI_NO_ERROR_ are two distinct properties with separate values, and
        /// reflection returns both of them. If their entries share a number, only one of them can
        /// be what LookupCode returns for that number.
        /// </summary>
        public static ReturnCode RCI_NO_ERROR { get; private set; }
        public static ReturnCode RCI_NO_ERROR_ { get; private set; }
        public static ReturnCode RCI_NO_VAL { get; private set; }
        /// <summary>
        /// RCI_ERR_INIT, RCI_ERR_INITIALIZATION, RCI_ERR_NOTINITIALIZED, RCI_ERR_ALREADYINIT and
        /// RCI_SPI_ERR_INITIALIZATION are separate properties. Matching one of them does not match
        /// the others, so code that must react to each of these results has to test each name it
        /// cares about.
        /// </summary>
        public static ReturnCode RCI_ERR_INIT { get; private set; }
        public static ReturnCode RCI_ERR_NOT_RDY { get; private set; }
        public static ReturnCode RCI_ERR_OPER { get; private set; }
        /// <summary>
        /// RCI_ERR_INTERNAL and RCI_ERR_INTERNALERR further down are also separate members.
        /// Equality with one tells a caller nothing about the other, so pick the one the reporting
        /// path actually returns.
        /// </summary>
        public static ReturnCode RCI_ERR_INTERNAL { get; private set; }
        public static ReturnCode RCI_ERR_PARAM { get; private set; }
        public static ReturnCode RCI_ERR_CONTEXT { get; private set; }
        public static ReturnCode RCI_ERR_STATE { get; private set; }
        public static ReturnCode RCI_ERR_CANCEL { get; private set; }
        public static ReturnCode RCI_ERR_NOT_IMPL { get; private set; }
        public static ReturnCode RCI_ERR_NOT_CONF { get; private set; }
        public static ReturnCode RCI_ERR_CONFIG { get; private set; }
        public static ReturnCode RCI_ERR_OS_CALL { get; private set; }
        public static ReturnCode RCI_ERR_DRV_CALL { get; private set; }
        public static ReturnCode RCI_ERR_EMPTY { get; private set; }
        public static ReturnCode RCI_ERR_FULL { get; private set; }
        public static ReturnCode RCI_ERR_BUFFER { get; private set; }
        public static ReturnCode RCI_ERR_DATA { get; private set; }
        /// <summary>
        /// RCI_ERR_CHECKSUM and RCI_ERR_CRC below are distinct properties. A caller comparing
        /// against only one of them will not treat the other as the same result.
        /// </summary>
        public static ReturnCode RCI_ERR_CHECKSUM { get; private set; }
        public static ReturnCode RCI_ERR_NO_MEM { get; private set; }
        public static ReturnCode RCI_ERR_NO_WRITE { get; private set; }
        public static ReturnCode RCI_ERR_NO_FILE { get; private set; }
        public static ReturnCode RCI_ERR_FILE { get; private set; }
        public static ReturnCode RCI_ERR_OPEN { get; private set; }
        public static ReturnCode RCI_ERR_CLOSE { get; private set; }
        public static ReturnCode RCI_ERR_READ { get; private set; }
        public static ReturnCode RCI_ERR_WRITE { get; private set; }
        public static ReturnCode RCI_ERR_EOF { get; private set; }
        /// <summary>
        /// Many properties carry a timeout in their names, such as RCI_ERR_MESSAGETIMEOUT,
        /// RCI_ERR_MEASTIMEOUT, RCI_ERR_CONNECTIONTIMEOUT, RCI_IP_ERR_TIMEOUT and WIFI_MGR_TIMEOUT.
        /// No member declared here groups them, so a check for any timeout has to list the
        /// properties explicitly.
        /// </summary>
        public static ReturnCode RCI_ERR_TIMEOUT { get; private set; }
        public static ReturnCode RCI_ERR_VERIFY { get; private set; }
        public static ReturnCode RCI_ERR_TST_FUNC { get; private set; }
        public static ReturnCode RCI_ERR_NOT_FOUND { get; private set; }
        public static ReturnCode RCI_ERR_MAT_FAILED { get; private set; }
        public static ReturnCode RCI_ERR_NO_EVENT { get; private set; }
        public static ReturnCode RCI_ERR_IN_USE { get; private set; }
        public static ReturnCode RCI_ERR_HW_FAILED { get; private set; }
        public static ReturnCode RCI_ERR_NOT_OWNER { get; private set; }
        public static ReturnCode RCI_ERR_UNAVAILABLE { get; private set; }
        public static ReturnCode RCI_ERR_NO_PEER { get; private set; }
        public static ReturnCode RCI_ERR_NBR_REQU { get; private set; }
        public static ReturnCode RCI_ERR_TYPE { get; private set; }
        public static ReturnCode RCI_ERR_COMMAND { get; private set; }
        public static ReturnCode RCI_ERR_LOADCONFIG { get; private set; }
        public static ReturnCode RCI_ERR_SAVECONFIG { get; private set; }
        public static ReturnCode RCI_ERR_NULL { get; private set; }
        public static ReturnCode RCI_ERR_SEMAPHORE_TAKE { get; private set; }
        public static ReturnCode RCI_ERR_SEMAPHORE_GIVE { get; private set; }
        public static ReturnCode RCI_ERR_SIZE { get; private set; }
        public static ReturnCode RCI_ERR_SELFCHECK_NOT_IMPLEMENTED { get; private set; }
        public static ReturnCode RCI_ERR_SELFCHECK_COMMON { get; private set; }
        public static ReturnCode RCI_ERR_SELFCHECK_COMMUNICATION_I2C { get; private set; }
        public static ReturnCode RCI_ERR_SELFCHECK_COMMUNICATION_SPI { get; private set; }
        public static ReturnCode RCI_ERR_SELFCHECK_FUNCTION { get; private set; }
        public static ReturnCode RCI_ERR_SELFCHECK_CAMERA_DATATLINE { get; private set; }
        public static ReturnCode RCI_ERR_GASGAUGE_WRONG_DEVICE_TYPE { get; private set; }
        public static ReturnCode RCI_ERR_GASGAUGE_WRONG_FIRMWARE_VERSION { get; private set; }
        public static ReturnCode RCI_ERR_GASGAUGE_WRONG_CHEM_ID { get; private set; }
        public static ReturnCode RCI_ERR_UART_PORT { get; private set; }
        public static ReturnCode RCI_ERR_UART_BAUD { get; private set; }
        public static ReturnCode RCI_ERR_RTC_INVALID { get; private set; }
        public static ReturnCode RCI_ERR_RTC_P { get; private set; }
        public static ReturnCode RCI_ERR_RTC_X { get; private set; }
        public static ReturnCode RCI_ERR_RTC_XP { get; private set; }
        public static ReturnCode RCI_ERR_RTC_V { get; private set; }
        public static ReturnCode RCI_ERR_RTC_VP { get; private set; }
        public static ReturnCode RCI_ERR_RTC_VX { get; private set; }
        public static ReturnCode RCI_ERR_RTC_VXP { get; private set; }
        public static ReturnCode RCI_ERR_USBH_STICK { get; private set; }
        /// <summary>
        /// The prefixes in this list (RCI_, ERR_, WIFI_MGR_ and others) do not affect discovery.
        /// Reflection selects by type and accessibility, never by name.
        /// </summary>
        public static ReturnCode ERR_INVALID_IRQ { get; private set; }
        /// <summary>
        /// Renaming any property in this list breaks callers that name it in their code.
        /// GetDefinedReturnCodes still finds the renamed property, because its filter checks only
        /// the property type and the getter.
        /// </summary>
        public static ReturnCode ERR_INVALID_PRIO { get; private set; }
        public static ReturnCode ERR_INVALID_IRQ_HANDLER { get; private set; }
        public static ReturnCode ERR_INVALID_VECTOR { get; private set; }
        public static ReturnCode ERR_FLASH_ACCESS { get; private set; }
        public static ReturnCode ERR_FLASH_PROTECTED { get; private set; }
        public static ReturnCode ERR_FLASH_ADDR_NOT_ALIGNED { get; private set; }
        public static ReturnCode ERR_FLASH_NOT_ERASED { get; private set; }
        public static ReturnCode ERR_CPU_UNKNOWN { get; private set; }
        public static ReturnCode ERR_CPU_PACKAGE_UNKNOWN { get; private set; }
        public static ReturnCode ERR_USB_CONNECTION_TIMEOUT { get; private set; }
        public static ReturnCode ERR_USB_NOT_CONNECTED { get; private set; }
        public static ReturnCode ERR_USB_RECEIVE_ERROR { get; private set; }
        public static ReturnCode ERR_USB_SEND_ERROR { get; private set; }
        public static ReturnCode ERR_FS_SIZE_INVALID { get; private set; }
        public static ReturnCode ERR_FS_FILE_ERROR { get; private set; }
        public static ReturnCode ERR_FS_ERROR { get; private set; }
        public static ReturnCode ERR_GEN_PARAM { get; private set; }
        /// <summary>
        /// The properties are static, so a value assigned once is seen by every caller that shares
        /// this type. A later assignment inside the class replaces the value for later reads, but
        /// callers that kept the earlier reference still hold the old object.
        /// </summary>
        public static ReturnCode RCI_ERR_WRONGIDENT { get; private set; }
        public static ReturnCode RCI_ERR_WRONGSOURCEID { get; private set; }
        public static ReturnCode RCI_ERR_WRONGDESTID { get; private set; }
        public static ReturnCode RCI_ERR_WRONGCOMMANDID { get; private set; }
        public static ReturnCode RCI_ERR_WRONGDATACLASS { get; private set; }
        public static ReturnCode RCI_ERR_CONVERTERINIT { get; private set; }
        public static ReturnCode RCI_ERR_CRC { get; private set; }
        public static ReturnCode RCI_ERR_CONVERTER { get; private set; }
        public static ReturnCode RCI_ERR_MESSAGEORDER { get; private set; }
        public static ReturnCode RCI_ERR_MESSAGETIMEOUT { get; private set; }
        public static ReturnCode RCI_ERR_XMLUNKOWN { get; private set; }
        public static ReturnCode RCI_ERR_XMLCLOSINGELEM { get; private set; }
        public static ReturnCode RCI_ERR_XMLCDATASINGLE { get; private set; }
        public static ReturnCode RCI_ERR_XMLINVALIDCHAR { get; private set; }
        public static ReturnCode RCI_ERR_XMLENDELEMENT { get; private set; }
        public static ReturnCode RCI_ERR_XMLQUESTIONMARK { get; private set; }
        public static ReturnCode RCI_ERR_XMLNOATTRDELIM { get; private set; }
        public static ReturnCode RCI_ERR_XMLELEMBUFSMALL { get; private set; }
        public static ReturnCode RCI_ERR_XMLCDATADOUBLE { get; private set; }
        public static ReturnCode RCI_ERR_XMLUNKOWNENC { get; private set; }
        public static ReturnCode RCI_ERR_XMLVERSION { get; private set; }
        public static ReturnCode RCI_ERR_XMLELEMNOTROOT { get; private set; }
        public static ReturnCode RCI_ERR_XMLNOTHINGPARS { get; private set; }
        public static ReturnCode RCI_ERR_XMLNOPARAMSCLASS { get; private set; }
        public static ReturnCode RCI_ERR_XMLNOPARAMCLASS { get; private set; }
        public static ReturnCode RCI_ERR_XMLNODATVALSCLASS { get; private set; }
        public static ReturnCode RCI_ERR_XMLNODATVALCLASS { get; private set; }
        public static ReturnCode RCI_ERR_XMLNODATCLASS { get; private set; }
        public static ReturnCode RCI_ERR_XMLNODESCSCLASS { get; private set; }
        public static ReturnCode RCI_ERR_XMLDOCERROR { get; private set; }
        public static ReturnCode RCI_ERR_XMLWRONGPARAMS { get; private set; }
        public static ReturnCode RCI_ERR_SENDMSG { get; private set; }
        public static ReturnCode RCI_ERR_MSGBUFFER { get; private set; }
        public static ReturnCode RCI_ERR_REJID { get; private set; }
        public static ReturnCode RCI_ERR_REJACTIVE { get; private set; }
        public static ReturnCode RCI_ERR_REJLENGTH { get; private set; }
        public static ReturnCode RCI_ERR_REJBUSY { get; private set; }
        public static ReturnCode RCI_ERR_REJEXECUTION { get; private set; }
        public static ReturnCode RCI_ERR_XMLMATCHATTR { get; private set; }
        public static ReturnCode RCI_ERR_EMPTYMSG { get; private set; }
        public static ReturnCode RCI_ERR_OUTOFRANGE { get; private set; }
        public static ReturnCode RCI_ERR_COMMANDEXEC { get; private set; }
        public static ReturnCode RCI_ERR_NOGUID { get; private set; }
        public static ReturnCode RCI_ERR_NOTEXIST { get; private set; }
        public static ReturnCode RCI_ERR_EXISTS { get; private set; }
        public static ReturnCode RCI_ERR_PINCHECK { get; private set; }
        public static ReturnCode RCI_ERR_STATETRANS { get; private set; }
        public static ReturnCode RCI_ERR_STARTLEDWHEEL { get; private set; }
        public static ReturnCode RCI_ERR_INVALIDMEASDATA { get; private set; }
        public static ReturnCode RCI_ERR_PINCHANGED { get; private set; }
        public static ReturnCode RCI_ERR_WRITEFILE { get; private set; }
        public static ReturnCode RCI_ERR_POWER { get; private set; }
        public static ReturnCode RCI_ERR_PARK { get; private set; }
        public static ReturnCode RCI_ERR_MEASTIMEOUT { get; private set; }
        public static ReturnCode RCI_ERR_SYSTEMSTATE { get; private set; }
        public static ReturnCode RCI_ERR_MISSING_PARAM { get; private set; }
        public static ReturnCode RCI_ERR_SATURATEDLED { get; private set; }
        public static ReturnCode RCI_ERR_AMBIENTLIGHT { get; private set; }
        public static ReturnCode RCI_ERR_DEV_TEMP_HIGH { get; private set; }
        public static ReturnCode RCI_ERR_DEV_TEMP_LOW { get; private set; }
        public static ReturnCode RCI_ERR_PROBE_TEMP_HIGH { get; private set; }
        public static ReturnCode RCI_ERR_PROBE_TEMP_LOW { get; private set; }
        public static ReturnCode RCI_ERR_MOTOR_CURRENT_HI { get; private set; }
        public static ReturnCode RCI_ERR_ANODEVOLTAGE_RANGE { get; private set; }
        public static ReturnCode RCI_ERR_LIGHTBARRIER { get; private set; }
        public static ReturnCode RCI_ERR_STARTCOUNT { get; private set; }
        /// <summary>
        /// RCI_ERR_BATTERY_VOLTAGE, RCI_ERR_BATTERY_EMPTY and WIFI_MGR_NO_BATTERY are three
        /// independent properties. Nothing here relates them, so code reacting to battery results
        /// must compare against each one it handles.
        /// </summary>
        public static ReturnCode RCI_ERR_BATTERY_VOLTAGE { get; private set; }
        public static ReturnCode RCI_ERR_MOTOR_ENCODER { get; private set; }
        public static ReturnCode RCI_ERR_ENUM_PARAM { get; private set; }
        public static ReturnCode RCI_ERR_MOTOR_MOVEMENT { get; private set; }
        public static ReturnCode RCI_ERR_INVALID_GEOMETRY { get; private set; }
        public static ReturnCode RCI_ERR_PINCHECK_4 { get; private set; }
        public static ReturnCode RCI_ERR_PINPROCESSOR { get; private set; }
        public static ReturnCode RCI_ERR_PINPROCESSOR_THRESH { get; private set; }
        public static ReturnCode RCI_ERR_PINS_NOT_LIFTED { get; private set; }
        public static ReturnCode RCI_ERR_BATTERY_EMPTY { get; private set; }
        public static ReturnCode RCI_ERR_NOT_ENOUGH_FREE_SPACE { get; private set; }
        public static ReturnCode RCI_ERR_INITIALIZATION { get; private set; }
        public static ReturnCode RCI_ERR_ALREADYINIT { get; private set; }
        public static ReturnCode RCI_ERR_INTERNALERR { get; private set; }
        public static ReturnCode RCI_ERR_MESSAGEACTIVE { get; private set; }
        public static ReturnCode RCI_ERR_SENDERROR { get; private set; }
        public static ReturnCode RCI_ERR_DESTUNKNOWN { get; private set; }
        public static ReturnCode RCI_ERR_NOTRECEIVED { get; private set; }
        public static ReturnCode RCI_ERR_UNKNOWN { get; private set; }
        public static ReturnCode RCI_ERR_CONNECTIONLOST { get; private set; }
        public static ReturnCode RCI_ERR_CONNECTIONALREADYOPEN { get; private set; }
        public static ReturnCode RCI_ERR_CONNECTIONCLOSED { get; private set; }
        public static ReturnCode RCI_ERR_CONNECTIONERROR { get; private set; }
        public static ReturnCode RCI_ERR_CONNECTIONTIMEOUT { get; private set; }
        /// <summary>
        /// GetDefinedReturnCodes reads each property with GetValue(null), which works because these
        /// properties are static and need no instance. The values it yields are the ones assigned
        /// when that enumeration runs, not when the sequence was created.
        /// </summary>
        public static ReturnCode RCI_ERR_NOTINITIALIZED { get; private set; }
        public static ReturnCode RCI_SPI_ERR_INITIALIZATION { get; private set; }
        public static ReturnCode RCI_SPI_ERR_INVALID_DATA { get; private set; }
        public static ReturnCode RCI_SPI_ERR_BUFFER_TOO_SMALL { get; private set; }
        public static ReturnCode RCI_SPI_ERR_SYNC { get; private set; }
        public static ReturnCode RCI_SPI_ERR_COMMUNICATION { get; private set; }
        public static ReturnCode RCI_ERR_I2C_BUSY_TIMEOUT { get; private set; }
        public static ReturnCode RCI_ERR_I2C_COMMUNICATION_TIMEOUT { get; private set; }
        public static ReturnCode RCI_ERR_I2C_START_TIMEOUT { get; private set; }
        public static ReturnCode RCI_ERR_I2C_BUS_ERROR { get; private set; }
        public static ReturnCode RCI_ERR_I2C_SLAVE_ACKNOWLEDGE_TIMEOUT { get; private set; }
        public static ReturnCode RCI_ERR_I2C_SLAVE_ACKNOWLEDGE_FAILURE { get; private set; }
        public static ReturnCode RCI_ERR_I2C_MASTER_BYTE_RECEIVED_TIMEOUT { get; private set; }
        public static ReturnCode RCI_ERR_I2C_MASTER_BYTE_TRANSMITTED_TIMEOUT { get; private set; }
        public static ReturnCode RCI_ERR_I2C_MASTER_TC_TIMEOUT { get; private set; }
        public static ReturnCode RCI_ERR_I2C_MASTER_TCR_TIMEOUT { get; private set; }
        public static ReturnCode RCI_ERR_I2C_MASTER_STOP_TIMEOUT { get; private set; }
        public static ReturnCode RCI_ERR_I2C_MASTER_NACK_FAILURE { get; private set; }
        /// <summary>
        /// ERR_CONNECT, RCI_ERR_CONNECTIONERROR and RCI_IP_ERR_CONN_ERROR are separate members
        /// despite similar names. Each one has its own value, and equality with one does not imply
        /// equality with another.
        /// </summary>
        public static ReturnCode ERR_CONNECT { get; private set; }
        public static ReturnCode ERR_RESOLVE { get; private set; }
        public static ReturnCode RCI_IP_ERR_PARAM { get; private set; }
        public static ReturnCode RCI_IP_ERR_LOGIC { get; private set; }
        public static ReturnCode ERR_TLS_HANDSHAKE { get; private set; }
        public static ReturnCode ERR_TLS_CERTKEY_PARSE { get; private set; }
        public static ReturnCode RCI_IP_ERR_NOMEM { get; private set; }
        public static ReturnCode RCI_IP_ERR_NOBUFFER { get; private set; }
        public static ReturnCode RCI_IP_ERR_RESOURCE { get; private set; }
        public static ReturnCode RCI_IP_ERR_BAD_STATE { get; private set; }
        public static ReturnCode RCI_IP_ERR_TIMEOUT { get; private set; }
        public static ReturnCode ERR_HTTP_RESPONSE_OVERSIZED { get; private set; }
        public static ReturnCode ERR_HTTP_RESPONSE_PARSE { get; private set; }
        public static ReturnCode RCI_IP_ERR_BAD_HEADER { get; private set; }
        public static ReturnCode RCI_IP_ERR_NO_ROUTE { get; private set; }
        public static ReturnCode ERR_TUNNEL_REGISTRY_RESPONSE { get; private set; }
        public static ReturnCode ERR_TUNNEL_NO_TRAFFIC { get; private set; }
        public static ReturnCode ERR_TUNNEL_NO_CLIENT_CERT { get; private set; }
        public static ReturnCode RCI_IP_ERR_NET_NOT_FOUND { get; private set; }
        public static ReturnCode RCI_IP_ERR_NET_TIMEOUT { get; private set; }
        public static ReturnCode RCI_IP_ERR_NET_PARAM { get; private set; }
        public static ReturnCode RCI_IP_ERR_CONN_ERROR { get; private set; }
        public static ReturnCode RCI_ERR_CLOUD_BLOCKED { get; private set; }
        public static ReturnCode RCI_ADC_ERR_MISSING_EOC { get; private set; }
        public static ReturnCode RCI_ERR_CALIB_TEMPERATURE_OUT_OF_RANGE { get; private set; }
        public static ReturnCode RCI_ERR_CALIB_EXPIRED { get; private set; }
        public static ReturnCode RCI_ERR_CALIB_WHITECHECK { get; private set; }
        public static ReturnCode RCI_ERR_CALIB_WHITE_COLOR_INVALID { get; private set; }
        public static ReturnCode RCI_ERR_CALIB_WHITE_EFFECT_INVALID { get; private set; }
        public static ReturnCode RCI_ERR_CALIB_WHITE_EFFECT_AND_COLOR_INVALID { get; private set; }
        public static ReturnCode RCI_ERR_CALIB_AGEINGFACTOR_OUT_OF_RANGE { get; private set; }
        public static ReturnCode RCI_ERR_CALIB_COLORTILE_COLOR_OUT_OF_TOLERANCE { get; private set; }
        public static ReturnCode RCI_ERR_CALIB_COLORTILE_EFFECT_OUT_OF_TOLERANCE { get; private set; }
        public static ReturnCode RCI_ERR_CALIB_GLOSS_INVALID { get; private set; }
        public static ReturnCode RCI_ERR_CALIB_CAMERA_INVALID { get; private set; }
        public static ReturnCode RCI_ERR_CALIB_LED_OUT_OF_RANGE { get; private set; }
        public static ReturnCode RCI_ERR_CAMERA_CAPTURE_TIMEOUT { get; private set; }
        public static ReturnCode RCI_ERR_CAMERA_INIT_TIMEOUT { get; private set; }
        public static ReturnCode RCI_ERR_CAMERA_CAPTURE_ERROR { get; private set; }
        public static ReturnCode RCI_ERR_CAMERA_ALIGNMENT_ERROR { get; private set; }
        public static ReturnCode RCI_ERR_COLOR_FIND_STARTCOUNTER { get; private set; }
        public static ReturnCode RCI_ERR_COLOR_FIND_ANODECURRENT { get; private set; }
        public static ReturnCode RCI_ERR_COLOR_FIND_ANODEOFFSET { get; private set; }
        public static ReturnCode RCI_ERR_COLOR_ADC_TOGGLE_TIMEOUT { get; private set; }
        public static ReturnCode RCI_ERR_COLOR_ACQUISITION_ERROR { get; private set; }
        public static ReturnCode RCI_ERR_COLOR_AMBIENTLIGHT_DETECTION { get; private set; }
        public static ReturnCode RCI_ERR_COLOR_MOVEMENT_DETECTION { get; private set; }
        public static ReturnCode WIFI_MGR_NO_BATTERY { get; private set; }
        public static ReturnCode WIFI_MGR_ALREADY_ENABLED { get; private set; }
        public static ReturnCode WIFI_MGR_ALREADY_DISABLED { get; private set; }
        public static ReturnCode WIFI_MGR_NO_COUNTRY { get; private set; }
        public static ReturnCode WIFI_MGR_TIMEOUT { get; private set; }
        public static ReturnCode WIFI_MGR_WRONG_PARAMETERS { get; private set; }
        public static ReturnCode WIFI_MGR_HARDWARE_ERROR { get; private set; }
        public static ReturnCode WIFI_MGR_COUNTRY_DISABLED { get; private set; }
        public static ReturnCode RCI_MEAS_ERR_AMBIENT_LIGHT { get; private set; }
        /// <summary>
        /// RCI_MEAS_ERR_DEVICE_MOVED here and RCI_ERR_DEVICE_MOVED further down are different
        /// properties, as are RCI_MEAS_ERR_AMBIENT_LIGHT and RCI_ERR_AMBIENTLIGHT. A caller testing
        /// only one name of such a pair misses the other.
        /// </summary>
        public static ReturnCode RCI_MEAS_ERR_DEVICE_MOVED { get; private set; }
        public static ReturnCode RCI_MEAS_ERR_HARDWARE_ERROR { get; private set; }
        public static ReturnCode RCI_MEAS_ERR_CONFIGURATION_ERROR { get; private set; }
        public static ReturnCode RCI_MEAS_ERR_GLASS_CALIBRATION_REQUIRED_ERROR { get; private set; }
        public static ReturnCode RCI_ERR_IR_LASER { get; private set; }
        public static ReturnCode RCI_ERR_ENC_ACCELERATION { get; private set; }
        public static ReturnCode RCI_ERR_ENC_SPEED { get; private set; }
        public static ReturnCode RCI_ERR_NOT_MOVED_TIMEOUT { get; private set; }
        public static ReturnCode RCI_ERR_OUT_OF_LINEAR_RANGE_DULLNES_G_80 { get; private set; }
        public static ReturnCode RCI_ERR_NOT_MEASUREABLE_DULLNES_G_80 { get; private set; }
        public static ReturnCode RCI_ERR_NOT_MEASUREABLE_DULL_SURFACE { get; private set; }
        public static ReturnCode RCI_ERR_OUT_OF_LINEAR_RANGE_VSS_DG80 { get; private set; }
        public static ReturnCode RCI_ERR_OUT_OF_LINEAR_RANGE_VERY_STEEP_SLOP { get; private set; }
        public static ReturnCode RCI_ERR_NOT_MEASUREABLE_VSS_DG80 { get; private set; }
        public static ReturnCode RCI_ERR_NOT_MEASUREABLE_VERY_STEEP_SLOP { get; private set; }
        public static ReturnCode RCI_ERR_TOPT_DETERMINATION { get; private set; }
        public static ReturnCode RCI_ERR_SATURATED_IMAGE { get; private set; }
        public static ReturnCode RCI_ERR_INVALID_BIN_FOR_SLOPE { get; private set; }
        public static ReturnCode RCI_ERR_MEASUREMENT_ABORTED { get; private set; }
        public static ReturnCode RCI_IR_SLED_CURRENT_TO_HIGH { get; private set; }
        public static ReturnCode RCI_IR_SLED_SETUP_NOT_FOUND { get; private set; }
        public static ReturnCode RCI_SCATTEROFFSET_SETUP_NOT_FOUND { get; private set; }
        public static ReturnCode RCI_DULLNES_DAC_SETUP_NOT_FOUND { get; private set; }
        public static ReturnCode RCI_ERR_SPEED_TO_SLOW { get; private set; }
        public static ReturnCode RCI_ERR_MEASUREMENT_NOT_STARTED_YET { get; private set; }
        public static ReturnCode RCI_ERR_PLAUSIBILITY { get; private set; }
        public static ReturnCode RCI_ERR_DRIVING_DIRECTION_CHANGED { get; private set; }
        public static ReturnCode RCI_ERR_DEVICE_MOVED { get; private set; }
        public static ReturnCode RCI_ERR_CERT_EXPIRED { get; private set; }
        public static ReturnCode RCI_ERR_CERT_NOT_FOUND { get; private set; }
        public static ReturnCode RCI_ERR_CERT_STORE { get; private set; }
        public static ReturnCode RCI_ERR_CERT_IMPORT_STORE { get; private set; }
        public static ReturnCode RCI_ERR_CERT_GENERIC { get; private set; }
        public static ReturnCode RCI_ERR_CERT_CA_INVALID { get; private set; }
        public static ReturnCode RCI_ERR_CERT_REVOKED { get; private set; }
        /// <summary>
        /// These names follow HTTP status phrases, but no declaration here holds a number. The
        /// number an entry answers to is its key in the map, so Lookup(404) finds text only if the
        /// map has exactly the key 404.
        /// </summary>
        public static ReturnCode RCI_ERR_HTTP_BAD_REQUEST { get; private set; }
        public static ReturnCode RCI_ERR_HTTP_UNAUTHORIZED { get; private set; }
        public static ReturnCode RCI_ERR_HTTP_FORBIDDEN { get; private set; }
        public static ReturnCode RCI_ERR_HTTP_NOT_FOUND { get; private set; }
        public static ReturnCode RCI_ERR_HTTP_REQUEST_TIMEOUT { get; private set; }
        public static ReturnCode RCI_ERR_HTTP_URI_TOO_LONG { get; private set; }
        public static ReturnCode RCI_ERR_HTTP_TOO_MANY_REQUESTS { get; private set; }
        public static ReturnCode RCI_ERR_HTTP_SERVICE_UNAVAILABLE { get; private set; }
        public static ReturnCode RCI_ERR_HTTP_AUTHENTICATION_REQUIRED { get; private set; }
        /// <summary>
        /// Adding a property after this one makes it appear the next time GetDefinedReturnCodes is
        /// enumerated. Lookup and LookupCode see only the keys present in the map, and a
        /// declaration alone does not change the map.
        /// </summary>
        public static ReturnCode RCI_ERR_HTTP_RESPONSE_STATUS { get; private set; }

        /// <summary>
        /// Returns the dictionary's live value collection, not a snapshot, so later changes to the
        /// map show up in it. Dictionary gives no ordering guarantee, so callers should not rely on
        /// the codes coming back in declaration order or numeric order.
        /// </summary>
        public static IEnumerable<ReturnCode> GetReturnCodes() => returnCodes.Values;

        /// <summary>
        /// Gives the text for a numeric code. An unknown number produces null instead of throwing,
        /// because the null-conditional operator stops at the null entry from LookupCode. A null
        /// result therefore means "not catalogued" or "entry has no text", and callers cannot tell
        /// these apart.
        /// </summary>
        public static string Lookup(int code) => LookupCode(code)?.Text;

        /// <summary>
        /// Finds the entry for a reported number. Any int is accepted, including negative and zero
        /// values. A number with no entry returns null instead of throwing.
        /// </summary>
        public static ReturnCode LookupCode(int code)
        {
            // The return value of TryGetValue is not needed. On a miss, the out parameter is set
            // to default(ReturnCode), which for a reference type is null, and that null is what
            // callers receive.
            returnCodes.TryGetValue(code, out ReturnCode value);
            // On a hit this returns the entry stored under that key. For example, with an entry E
            // stored under key 5, LookupCode(5) returns E and Lookup(5) returns E.Text. With no
            // key -1, LookupCode(-1) leaves value null, and Lookup(-1) yields null without reading
            // Text.
            return value;
        }

        /// <summary>
        /// Lists the ReturnCode properties declared on this class by reading them through
        /// reflection. A new code therefore only has to be declared as a property of the right
        /// shape to appear here. This is a lazy iterator: nothing is reflected until the sequence
        /// is enumerated, and each new enumeration repeats the reflection and reads the current
        /// property values again.
        /// </summary>
        private static IEnumerable<ReturnCode> GetDefinedReturnCodes()
        {
            // This local shadows the returnCodes field. Inside this method the name refers to the
            // filtered property query, not to the dictionary.
            var returnCodes = typeof(ReturnCodes)
                .GetProperties(BindingFlags.Public | BindingFlags.Static)
                .Where(m => m.MemberType == MemberTypes.Property
                    && m.PropertyType == typeof(ReturnCode)
                    && m.CanRead
                    && m.GetGetMethod() != null);

            // Reflection does not promise that properties come back in source order, so the
            // sequence should not be treated as sorted by declaration or by number. Each value is
            // read from the static property as it stands at that moment. A property not yet
            // assigned is yielded as null and not skipped.
            foreach (PropertyInfo property in returnCodes)
                yield return (ReturnCode)property.GetValue(null);
        }
    }
}
