/*
 * Tinting strength scale settings. A shared base adds Adjust and AdjustToPercent properties, two
 * tolerance groups (horizontal and vertical) and a fixed default band around 100. Three subclasses
 * choose the identifier for apparent, maximum-absorption and user-wavelength tinting strength at
 * 45 or 75 degrees. The user-wavelength variant also adds a Wavelength property and a list of 400
 * to 700 in steps of 10. Edit sessions are bracketed: BeginEdit reassigns each extra property
 * after the base call, and EndEdit raises PropertyChanged for it after the base call.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.LorvenexMac
{
    public class LorvenexMacTintingStrengthScaleSettings : LorvenexMacColorIndexScaleSettings
    {
        public ScaleAngle ScaleAngle { get; }
        public InheritancePropertyBool Adjust { get; }
        public InheritancePropertyFloat AdjustToPercent { get; }

        /// <summary>
        /// The last two base arguments are passed as null; Adjust defaults to false and
        /// AdjustToPercent to 1.0.
        /// </summary>
        public LorvenexMacTintingStrengthScaleSettings(ToleranceSettingsFascade parent, NumberRange.NumberRangeId id,
            LorvenexMacIndex index, ScaleAngle scaleAngle)
            : base(parent, id, index, null, null)
        {
            ScaleAngle = scaleAngle;
            Adjust = AddProp(new InheritancePropertyBool(PropertyCollection,
                new PropertyIdentifier(NumberRange.Id_LorvenexMacTintingStrengthAdjust), false));
            AdjustToPercent = AddProp(new InheritancePropertyFloat(PropertyCollection,
                new PropertyIdentifier(NumberRange.Id_LorvenexMacTintingStrengthAdjustValue), 1.0f));
        }

        /// <summary>
        /// Each extra property is assigned its own value after the base edit starts, so its current
        /// value goes through the setter inside the edit session.
        /// </summary>
        protected override void BeginEdit(bool value)
        {
            base.BeginEdit(value);

            Adjust.Value = Adjust.Value;
            AdjustToPercent.Value = AdjustToPercent.Value;
        }

        /// <summary>
        /// PropertyChanged is raised for both names after the base ends the edit, so listeners are
        /// notified even if the reassignments changed nothing.
        /// </summary>
        protected override void EndEdit(bool value)
        {
            base.EndEdit(value);

            RaisePropertyChanged("Adjust");
            RaisePropertyChanged("AdjustToPercent");
        }

        /// <summary>
        /// Creates two groups, Horizontal then Vertical; each is added as a child before its
        /// ToleranceChanged is routed to HandleToleranceChanged.
        /// </summary>
        protected override void CreateTolerances()
        {
            var hor = new LorvenexMacColorIndexScaleGroupSettings(this, ToleranceGroup.Horizontal, null, null);
            Add(hor);
            hor.ToleranceChanged += HandleToleranceChanged;
            var vert = new LorvenexMacColorIndexScaleGroupSettings(this, ToleranceGroup.Vertical, null, null);
            Add(vert);
            vert.ToleranceChanged += HandleToleranceChanged;
        }

        /// <summary>
        /// Ignores id, group and type: every call returns a new asymmetric absolute band. For
        /// example, 102.5 lies between MaxWarning 102 and MaxFailed 103, and 97.5 lies between
        /// MinFailed 97 and MinWarning 98.
        /// </summary>
        public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup group,
            ToleranceScaleSettingsFascade.DefaultToleranceType type)
        {
            return new ScaleTolerance
            {
                Mode = ScaleToleranceMode.AbsoluteValue,
                IsSymmetric = false,
                MaxFailed = 103,
                MaxWarning = 102,
                MinFailed = 97,
                MinWarning = 98
            };
        }
    }

    public class LorvenexMacScaleAPPTSSettings : LorvenexMacTintingStrengthScaleSettings
    {
        public LorvenexMacScaleAPPTSSettings(LorvenexMacIndicesSettings parent, ScaleAngle scaleAngle)
            : base(parent, GetId(scaleAngle), LorvenexMacIndex.APPTS, scaleAngle)
        {
        }

        /// <summary>
        /// Only Angle45 and Angle75 map to an identifier; any other angle throws
        /// ArgumentOutOfRangeException during the constructor's base call, before the object is
        /// built.
        /// </summary>
        private static NumberRange.NumberRangeId GetId(ScaleAngle angle)
        {
            switch (angle)
            {
                case ScaleAngle.Angle45:
                    return NumberRange.Id_LorvenexMacTintingStrengthApparent45;
                case ScaleAngle.Angle75:
                    return NumberRange.Id_LorvenexMacTintingStrengthApparent75;
            }
            throw new ArgumentOutOfRangeException();
        }
    }

    public class LorvenexMacScaleTSMaxSettings : LorvenexMacTintingStrengthScaleSettings
    {
        public LorvenexMacScaleTSMaxSettings(LorvenexMacIndicesSettings parent, ScaleAngle scaleAngle)
            : base(parent, GetId(scaleAngle), LorvenexMacIndex.TSMax, scaleAngle)
        {
        }

        /// <summary>
        /// Same mapping rule as the apparent variant, using the maximum-absorption identifiers.
        /// </summary>
        private static NumberRange.NumberRangeId GetId(ScaleAngle angle)
        {
            switch (angle)
            {
                case ScaleAngle.Angle45:
                    return NumberRange.Id_LorvenexMacTintingStrengthMaxAbsorption45;
                case ScaleAngle.Angle75:
                    return NumberRange.Id_LorvenexMacTintingStrengthMaxAbsorption75;
            }
            throw new ArgumentOutOfRangeException();
        }
    }

    public class LorvenexMacScaleTSSettings : LorvenexMacTintingStrengthScaleSettings
    {
        public LorvenexMacScaleTSSettings(LorvenexMacIndicesSettings parent, ScaleAngle scaleAngle)
            : base(parent, GetId(scaleAngle), LorvenexMacIndex.TS, scaleAngle)
        {
            // The default wavelength of 400 is the first entry of AvailableWavelengths.
            Wavelength = AddProp(new InheritancePropertyInt32(PropertyCollection,
                new PropertyIdentifier(NumberRange.Id_LorvenexMacTintingStrengthWavelength), 400));
            var wavelengths = new List<int>();
            // Steps from 400 to 700 inclusive in tens: (700 - 400) / 10 + 1 = 31 entries.
            for (var wavelength = 400; wavelength <= 700; wavelength += 10)
            {
                wavelengths.Add(wavelength);
            }
            // Exposed as a ReadOnlyCollection, so callers cannot add or remove wavelengths.
            AvailableWavelengths = wavelengths.AsReadOnly();
        }

        private static NumberRange.NumberRangeId GetId(ScaleAngle angle)
        {
            switch (angle)
            {
                case ScaleAngle.Angle45:
                    return NumberRange.Id_LorvenexMacTintingStrengthUserWavelength45;
                case ScaleAngle.Angle75:
                    return NumberRange.Id_LorvenexMacTintingStrengthUserWavelength75;
            }
            throw new ArgumentOutOfRangeException();
        }

        public ReadOnlyCollection<int> AvailableWavelengths { get; }
        public InheritancePropertyInt32 Wavelength { get; }

        /// <summary>
        /// Extends the base edit start with the same self-assignment for Wavelength; the base runs
        /// first, so Adjust and AdjustToPercent are handled too.
        /// </summary>
        protected override void BeginEdit(bool value)
        {
            base.BeginEdit(value);
            Wavelength.Value = Wavelength.Value;
        }

        /// <summary>
        /// Adds a Wavelength notification after the base notifications for Adjust and
        /// AdjustToPercent.
        /// </summary>
        protected override void EndEdit(bool value)
        {
            base.EndEdit(value);
            RaisePropertyChanged("Wavelength");
        }

        /// <summary>
        /// Same two-group layout as the base override: Horizontal then Vertical, each wired to
        /// HandleToleranceChanged after being added.
        /// </summary>
        protected override void CreateTolerances()
        {
            var hor = new LorvenexMacColorIndexScaleGroupSettings(this, ToleranceGroup.Horizontal, null, null);
            Add(hor);
            hor.ToleranceChanged += HandleToleranceChanged;
            var vert = new LorvenexMacColorIndexScaleGroupSettings(this, ToleranceGroup.Vertical, null, null);
            Add(vert);
            vert.ToleranceChanged += HandleToleranceChanged;
        }
    }
}
