/*
 * Holds one sparkle setting at a fixed angle below EffectSettings. It has Limit, Grade and GF
 * properties, all upper-only tolerances. A change to PassFail on any sparkle setting is copied to
 * all its sibling sparkle settings.
 */
using System.Linq;
using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.LorvenexMac
{
    public class EffectSparkleSettings : EffectScaleSettings
    {
        public EffectSparkleSettings(EffectSettings parent, int angle, NumberRange.NumberRangeId id)
            : base(parent.StandardFascade, parent, parent.StandardFascade.RootCollection, new PropertyCollectionIdentifier(id))
        {
            Angle = angle;
            Caption = id.Caption;
            // Starting defaults: the limit fails at 2 with a warning at 1.6, the grade fails at 1
            // and GF fails at 3; EffectSettings.ChangeDefaults may overwrite the limit and grade
            // defaults.
            ScaleTolerance limitValue = new ScaleTolerance { MaxFailed = 2f, MaxWarning = 1.6f, Mode = ScaleToleranceMode.Upper, IsSymmetric = false };

            ScaleTolerance gradeValue = new ScaleTolerance { MaxFailed = 1f, Mode = ScaleToleranceMode.Upper, IsSymmetric = false };
            ScaleTolerance gfValue = new ScaleTolerance { MaxFailed = 3f, Mode = ScaleToleranceMode.Upper, IsSymmetric = false };

            Limit = AddProp(new InheritancePropertyScaleTolerance(PropertyCollection, new PropertyIdentifier(NumberRange.Id_EffectSparkleLimit),
                limitValue, true, true, true, true, false));
            Grade = AddProp(new InheritancePropertyScaleTolerance(PropertyCollection, new PropertyIdentifier(NumberRange.Id_EffectSparkleGrade),
                gradeValue, true, true, true, true, false));
            GF = AddProp(new InheritancePropertyScaleTolerance(PropertyCollection, new PropertyIdentifier(NumberRange.Id_EffectSparkleGF),
                gfValue, true, true, true, true, false));
        }

        internal override void OnInheritancePropertyChanged(InheritanceProperty property, string propertyName)
        {
            base.OnInheritancePropertyChanged(property, propertyName);
            // Only PassFail changes are propagated. The loop also visits this instance, but its
            // value already matches, and only siblings whose value differs are written.
            if (!ReferenceEquals(property, PassFail))
                return;
            var valuePassFail = PassFail.Value;
            foreach (EffectSparkleSettings child in Parent.Children.OfType<EffectSparkleSettings>())
            {
                if (valuePassFail != child.PassFail.Value)
                    child.PassFail.Value = valuePassFail;
            }
        }

        /// <summary>
        /// Angle in degrees as given by EffectSettings, which passes 15, 45 or 75.
        /// </summary>
        public int Angle { get; private set; }

        public InheritancePropertyScaleTolerance Limit { get; private set; }
        public InheritancePropertyScaleTolerance Grade { get; private set; }
        public InheritancePropertyScaleTolerance GF { get; private set; }
    }
}
