/*
 * Builds the MicroGloss tolerance settings from twelve scale settings (five gloss, five
 * reflectivity, two thickness) plus unit, measure count and single-tolerance properties, and keeps
 * their tolerances consistent. When a scale group reports a tolerance change, SyncTolerances first
 * copies the limits to the scale's other groups if single tolerance is on. It then copies them to
 * the matching groups of the partner scale, multiplied by the conversion factor from the math
 * library. The syncing flag makes the handler ignore change events raised by its own writes.
 * Activating or deactivating a scale does the same to its partner, and toggling UseSingleTolerance
 * re-spreads limits and captions.
 */
using Lorvenex.Data;
using System;
using System.ComponentModel;
using System.Linq;

namespace Lorvenex.Data.Model.MicroGloss
{
    public class MicroGlossSettings : ToleranceSettingsFascade
    {
        #region Fields
        /// <summary>
        /// True while a sync pass runs; both entry points return at once when it is set, which
        /// stops writes into partner groups from starting a second pass.
        /// </summary>
        private bool syncing = false;
        #endregion Fields

        #region Constructor
        public MicroGlossSettings(InheritanceFascadeRoot root, InheritanceFascadeBase parent, InheritancePropertyCollection propertyCollection, bool withTolerances) : base(root, parent, propertyCollection, withTolerances)
        {
            this.Gloss20 = Add<MicroGlossScaleGloss20Settings>(new MicroGlossScaleGloss20Settings(this));
            this.Gloss45 = Add<MicroGlossScaleGloss45Settings>(new MicroGlossScaleGloss45Settings(this));
            this.Gloss60 = Add<MicroGlossScaleGloss60Settings>(new MicroGlossScaleGloss60Settings(this));
            this.Gloss75 = Add<MicroGlossScaleGloss75Settings>(new MicroGlossScaleGloss75Settings(this));
            this.Gloss85 = Add<MicroGlossScaleGloss85Settings>(new MicroGlossScaleGloss85Settings(this));
            this.Reflectivity20 = Add<MicroGlossScaleReflectivity20Settings>(new MicroGlossScaleReflectivity20Settings(this));
            this.Reflectivity45 = Add<MicroGlossScaleReflectivity45Settings>(new MicroGlossScaleReflectivity45Settings(this));
            this.Reflectivity60 = Add<MicroGlossScaleReflectivity60Settings>(new MicroGlossScaleReflectivity60Settings(this));
            this.Reflectivity75 = Add<MicroGlossScaleReflectivity75Settings>(new MicroGlossScaleReflectivity75Settings(this));
            this.Reflectivity85 = Add<MicroGlossScaleReflectivity85Settings>(new MicroGlossScaleReflectivity85Settings(this));
            this.ThicknessMil = Add<MicroGlossScaleThicknessMilSettings>(new MicroGlossScaleThicknessMilSettings(this));
            this.ThicknessMic = Add<MicroGlossScaleThicknessMicSettings>(new MicroGlossScaleThicknessMicSettings(this));
         
            // Must run after all scales are added, since it only reaches scales already in
            // Children. The handler casts the sender to MicroGlossScaleGroupSettings, so the event
            // has to be raised with a group as sender.
            foreach (var item in Children.OfType<MicroGlossScaleSettings>())
            {
                item.ToleranceChanged += this.SyncTolerances;
            }
            // The thickness and gloss units pick which scales are relevant through IsRelevantFor;
            // they default to Mic and Gu.
            this.ThicknessUnit = AddProp(new InheritancePropertyEnum(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardMicroGlossScaleThicknessUnit),
                ThicknessUnitEnum.Instance, ThicknessUnitEnum.Mic));
            this.GlossUnit = AddProp(new InheritancePropertyEnum(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardMicroGlossScaleGlossUnit),
                GlossUnitEnum.Instance, GlossUnitEnum.Gu));
            this.CountMeasure = AddProp(new InheritancePropertyInt32(propertyCollection, new PropertyIdentifier(NumberRange.Id_StandardCountMeasureMicroGloss), 1, 1, null));
            // Defaults to true, so all tolerance groups of a scale share one set of limits unless
            // this is turned off.
            this.UseSingleTolerance = AddProp(new InheritancePropertyBool(propertyCollection, new PropertyIdentifier(NumberRange.Id_SingleToleranceMicroGloss), true));
            this.UseSingleTolerance.PropertyChanged += this.HandleUseSingleToleranceChanged;
        }

     
        #endregion Constructor

        #region Properties

        public MicroGlossScaleSettings Gloss20 { get; private set; }
        public MicroGlossScaleSettings Gloss45 { get; private set; }
        public MicroGlossScaleSettings Gloss60 { get; private set; }
        public MicroGlossScaleSettings Gloss75 { get; private set; }
        public MicroGlossScaleSettings Gloss85 { get; private set; }
        public MicroGlossScaleSettings Reflectivity20 { get; private set; }
        public MicroGlossScaleSettings Reflectivity45 { get; private set; }
        public MicroGlossScaleSettings Reflectivity60 { get; private set; }
        public MicroGlossScaleSettings Reflectivity75 { get; private set; }
        public MicroGlossScaleSettings Reflectivity85 { get; private set; }


        public MicroGlossScaleSettings ThicknessMil { get; private set; }
        public MicroGlossScaleSettings ThicknessMic { get; private set; }
        public InheritancePropertyEnum ThicknessUnit { get; private set; }
        public InheritancePropertyEnum GlossUnit { get; private set; }
        public InheritancePropertyInt32 CountMeasure { get; private set; }

        public InheritancePropertyBool UseSingleTolerance { get; private set; }

        private void HandleUseSingleToleranceChanged(object sender, PropertyChangedEventArgs e)
        {
            RefreshSingleToleranceSettings();
        }

        #endregion Properties

        /// <summary>
        /// Spreads each scale's limits to its other groups when single tolerance is on, taking the
        /// Horizontal group as the source or, if there is none, the first group. It then updates
        /// the captions. Partner scales are not updated here, because change events raised while
        /// syncing is set return early in SyncTolerances.
        /// </summary>
        public void RefreshSingleToleranceSettings()
        {
            if (this.syncing)
            {
                return;
            }

            this.syncing = true;
            
            foreach (var scaleSetting1 in this.ScaleSettings.OfType<MicroGlossScaleSettings>().Where(s => s.ToleranceGroups.Any()))
            {
                // The Where filter guarantees at least one group, so the fallback to the first
                // group never yields null.
                this.SyncSingleTolerances(scaleSetting1.ToleranceGroups.FirstOrDefault(t => t.ToleranceGroup.Guid == ToleranceGroup.Horizontal.Guid) ?? scaleSetting1.ToleranceGroups.FirstOrDefault());
            }

            this.syncing = false;

            // Runs after the flag is cleared and whatever UseSingleTolerance holds, so captions
            // also change back when single tolerance is turned off.
            this.RefreshSingleToleranceHeaders();
        }

        /// <summary>
        /// Sets every group caption of each MicroGloss scale to the shared All text in
        /// single-tolerance mode, otherwise to the group's own name.
        /// </summary>
        public void RefreshSingleToleranceHeaders()
        {
            foreach (var s in this.ScaleSettings.OfType<MicroGlossScaleSettings>().Where(s => s.ToleranceGroups.Any()))
            {
                foreach (var s1 in s.ToleranceGroups)
                {
                    if (this.UseSingleTolerance.Value)
                    {
                        s1.Caption = Lorvenex.Properties.Resources.All;
                    }
                    else
                    {
                        s1.Caption = s1.ToleranceGroup.Name;
                    }
                }
            }
        }

        /// <summary>
        /// Handler for each scale's ToleranceChanged. A change raised during a running pass returns
        /// at once, so one edit gives one pass.
        /// </summary>
        private void SyncTolerances(object sender, EventArgs e)
        {
            if (this.syncing)
            {
                return;
            }

            this.syncing = true;

            var settings = (MicroGlossScaleGroupSettings)sender;

            this.SyncTolerances(settings);

            this.syncing = false;
        }

        /// <summary>
        /// Spreads within the scale first, so that with single tolerance on every group holds the
        /// new limits before they are carried to the partner. Partner groups are matched by
        /// tolerance group Guid. A group with no counterpart is skipped, and more than one
        /// counterpart makes SingleOrDefault throw.
        /// </summary>
        private void SyncTolerances(MicroGlossScaleGroupSettings groupSettings)
        {
            this.SyncSingleTolerances(groupSettings);

            var scaleSettings = (MicroGlossScaleSettings)groupSettings.Parent;
            var partner = this.GetPartnerScaleWithFactor(scaleSettings);

            foreach (var toleranceGroup in scaleSettings.ToleranceGroups)
            {
                var partnerTolerance = partner.Item1.ToleranceGroups.SingleOrDefault(t => t.ToleranceGroup.Guid == toleranceGroup.ToleranceGroup.Guid);
                if (partnerTolerance != null)
                {
                    this.SyncTolerances(toleranceGroup, partnerTolerance, partner.Item2);
                }
            }
        }

        /// <summary>
        /// Copies with factor 1, so values stay unchanged, and the source group is excluded by
        /// reference. A UseSingleTolerance with no value counts as off.
        /// </summary>
        private void SyncSingleTolerances(MicroGlossScaleGroupSettings groupSettings)
        {
            var scaleSettings = (MicroGlossScaleSettings)groupSettings.Parent;

            if (this.UseSingleTolerance.HasValue && this.UseSingleTolerance.Value)
            {
                foreach (var otherTolerance in scaleSettings.ToleranceGroups.Where(t => t != groupSettings))
                {
                    this.SyncTolerances(groupSettings, otherTolerance, 1);
                }
            }
        }

        /// <summary>
        /// Only the four limits are copied; Target, Mode and symmetry are left as they are. Nothing
        /// happens unless both groups have a Tolerance.
        /// </summary>
        private void SyncTolerances(MicroGlossScaleGroupSettings settings, MicroGlossScaleGroupSettings partner, float factor)
        {
            if (partner.Tolerance != null && settings.Tolerance != null)
            {
                partner.Tolerance.MaxFailed = this.CalculateValue(settings.Tolerance.MaxFailed, factor);
                partner.Tolerance.MinFailed = this.CalculateValue(settings.Tolerance.MinFailed, factor);
                partner.Tolerance.MaxWarning = this.CalculateValue(settings.Tolerance.MaxWarning, factor);
                partner.Tolerance.MinWarning = this.CalculateValue(settings.Tolerance.MinWarning, factor);
            }
        }

        /// <summary>
        /// A missing limit stays missing instead of becoming zero; a set one is multiplied, e.g. 10
        /// with factor 2.5 gives 25.
        /// </summary>
        private float? CalculateValue(float? value, float factor)
        {
            if (!value.HasValue)
            {
                return null;
            }

            return value.Value * factor;
        }

        /// <summary>
        /// Keeps the pair in step: activating a scale also activates its partner.
        /// </summary>
        internal override void OnScaleSettingsActivated(ToleranceScaleSettingsFascade scaleSettings)
        {
            base.OnScaleSettingsActivated(scaleSettings);
            this.GetPartnerScaleWithFactor((MicroGlossScaleSettings)scaleSettings).Item1.Activate();
        }

        internal override void OnScaleSettingsDeactivated(ToleranceScaleSettingsFascade scaleSettings)
        {
            base.OnScaleSettingsDeactivated(scaleSettings);

            this.GetPartnerScaleWithFactor((MicroGlossScaleSettings)scaleSettings).Item1.Deactivate();

            // Gloss20 is assigned first in the constructor, so this check skips the cleanup before
            // any scale has been assigned. After that, once none of the MicroGloss scales has a
            // current property collection, ClearDescendantsWithCurrent is called on this node.
            if (this.Gloss20 != null)
            {
                if(this.Children.OfType<MicroGlossScaleSettings>().All(c => c.PropertyCollection?.GetCurrentCollection() == null))
                {
                    this.PropertyCollection.ClearDescendantsWithCurrent(this);
                }
            }
        }

        public MicroGlossScaleSettings GetPartnerScale(MicroGlossScaleSettings scaleSettings)
        {
            return GetPartnerScaleWithFactor(scaleSettings).Item1;
        }

        /// <summary>
        /// Asks the math library for the partner's device scale parameter id and the conversion
        /// factor for this scale, then picks the one child whose DeviceScaleParameter.Id matches.
        /// Single throws if no child or more than one child matches. The factor converts this
        /// scale's values into the partner's, since SyncTolerances multiplies by it.
        /// </summary>
        public Tuple<MicroGlossScaleSettings, float> GetPartnerScaleWithFactor(MicroGlossScaleSettings scaleSettings)
        {
            var conversion = Math.BYKmacMath.Instance.GetMicroGlossUnitConversionFactor(scaleSettings.DeviceScaleParameter.Id);
            return new Tuple<MicroGlossScaleSettings, float>(this.Children.OfType<MicroGlossScaleSettings>().Single(s => s.DeviceScaleParameter.Id == conversion.Item1), conversion.Item2);
        }
    }
}
