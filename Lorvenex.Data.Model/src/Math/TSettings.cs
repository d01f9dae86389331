/*
 * Holds measurement and display settings, and Create supplies the starting values. These are all
 * display angles, the dEAvg scale display, the D65_10 illuminant and observer, the fluorescence
 * limit switched on at BYKmacWrapper.DefaultLimitFluoro, and a default count of one measurement.
 * Each enum-typed property casts to and from a short storage property, so the two views always
 * show the same value.
 */
namespace Lorvenex.Data.Math
{
    public struct TSettings
    {
        public static TSettings Create()
        {
            var settings = new TSettings();
            settings.DisplayAnglesFlag = TDisplayAngles.All;
            settings.DisplayScaleFlag = TScaleDisplay.dEAvg;
            settings.fluorescenceLimit = BYKmacWrapper.DefaultLimitFluoro;
            settings.fluorescenceLimitOn = 1;
            settings.calcWeighted = TEnumCalcWeighted.cwDefault;
            settings.ToleranceMethode = TToleranceMethode.None;
            settings.Flag = TSettingsFlag.Default;
            settings.IlluminantObserver = TIlluminationObserver.D65_10;
            // average is written through its short storage, while the other enum values go through
            // their typed wrappers; both routes store the same short.
            settings.average = 0;
            settings.TempControl = 0;
            settings.TempAlarmMax = (TTemperature)0;
            settings.TempAlarmMin = (TTemperature)0;
            settings.EffectFlag = TEffectFlag.None;
            settings.defCountMeasure = 1;
            settings.smc = 0;

            return settings;
        }

        /// <summary>
        /// The casts are unchecked, so a short with no named enum member still reads back as that
        /// number. If the enum's underlying type is wider than short, a value beyond the short
        /// range would be truncated on set.
        /// </summary>
        public TStatisticFlag Average { get => (TStatisticFlag)average; set => average = (short)value; }
        public TTemperature TempAlarmMin { get => (TTemperature)tempAlarmMin; set => tempAlarmMin = (short)value; }
        public TTemperature TempAlarmMax { get => (TTemperature)tempAlarmMax; set => tempAlarmMax = (short)value; }
        public TDisplayAngles DisplayAnglesFlag { get => (TDisplayAngles)displayAnglesFlag; set => displayAnglesFlag = (short)value; }
        public TScaleDisplay DisplayScaleFlag { get => (TScaleDisplay)displayScaleFlag; set => displayScaleFlag = (short)value; }
        public TToleranceMethode ToleranceMethode { get => (TToleranceMethode)toleranceMethode; set => toleranceMethode = (short)value; }
        public TSettingsFlag Flag { get => (TSettingsFlag)flag; set => flag = (short)value; }
        public TIlluminationObserver IlluminantObserver { get => (TIlluminationObserver)illuminantObserver; set => illuminantObserver = (short)value; }
        public TEffectFlag EffectFlag { get => (TEffectFlag)effectFlag; set => effectFlag = (short)value; }

        public short displayAnglesFlag { get; set; }
        public short displayScaleFlag { get; set; }
        public short effectFlag { get; set; }
        public short TempControl { get; set; }
        public short tempAlarmMin { get; set; }
        public short tempAlarmMax { get; set; }
        public short illuminantObserver { get; set; }
        public short average { get; set; }
        public short defCountMeasure { get; set; }
        public short smc { get; set; }
        public short flag { get; set; }
        public short toleranceMethode { get; set; }
        public short fluorescenceLimitOn { get; set; }
        public float fluorescenceLimit { get; set; }
        /// <summary>
        /// Unlike the other flags, calcWeighted is stored as its enum type with no short wrapper,
        /// so its size follows that enum's underlying type.
        /// </summary>
        public TEnumCalcWeighted calcWeighted { get; set; }
    }
}
