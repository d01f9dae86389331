/*
 * Holds the film-thickness tolerance settings: layer and optional value sub-settings, a default
 * micron and mil scale plus one scale per configured id, and the unit, measure count and
 * single-tolerance switch. When a tolerance group of a scale child changes, its limits are copied
 * to the other groups of that scale if the single-tolerance switch is on. They are then copied to
 * the matching groups of the partner scale in the other unit, multiplied by a conversion factor.
 * Activating or deactivating a scale does the same to its partner, and a shared syncing flag keeps
 * these copies from re-entering one another.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Lorvenex.Data.Common;
using Lorvenex.Data.Math;

namespace Lorvenex.Data.Model.FilmThickness
{
    public class FilmThicknessSettings : ToleranceSettingsFascade
    {
        /// <summary>
        /// True while tolerances are being copied; the change handler and the refresh method return
        /// at once while it is set, so change events fired by their own writes do not start a
        /// second round of copying.
        /// </summary>
        private bool syncing;

        public FilmThicknessSettings(InheritanceFascadeRoot root, InheritanceFascadeBase parent,
			InheritancePropertyCollection propertyCollection, bool withTolerances, bool supportsValueSettings = false)
            : base(root, parent, propertyCollection, withTolerances)
        {
            this.LayerSettings = this.Add(new FilmThicknessLayerSettingsFascade(this));
            if (supportsValueSettings)
            {
                this.ValueSettings = this.Add(new FilmThicknessValueSettingsFascade((StandardFascade)root, propertyCollection, this));
            }

            this.ThicknessMil = this.Add(new FilmThicknessScaleThicknessMilSettings(this));
            this.ThicknessMic = this.Add(new FilmThicknessScaleThicknessMicSettings(this));

            // Adds one extra micron scale per configured id and, below, one mil scale per id;
            // GetPartnerScaleWithFactor later expects exactly one child per partner id.
            foreach (var plainSettings in NumberRange.FilmThicknessMicScaleIds.Values)
            {
                this.Add(new FilmThicknessScaleThicknessMicSettings(this, plainSettings));
            }
            foreach (var plainSettings in NumberRange.FilmThicknessMilScaleIds.Values)
            {
                this.Add(new FilmThicknessScaleThicknessMilSettings(this, plainSettings));
            }

            // Only scale children present at this point are subscribed, so a scale added later
            // takes no part in syncing. The handler casts its sender to
            // FilmThicknessScaleGroupSettings, so ToleranceChanged must be raised by a group.
            foreach (var fs in this.Children.OfType<FilmThicknessScaleSettings>())
			{
				fs.ToleranceChanged += this.SyncTolerances;
			}

			this.ThicknessUnit = this.AddProp(new InheritancePropertyEnum(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardMicroGlossScaleThicknessUnit), ThicknessUnitEnum.Instance, ThicknessUnitEnum.Mic ));
			this.CountMeasure = this.AddProp(new InheritancePropertyInt32(propertyCollection, new PropertyIdentifier(NumberRange.Id_StandardCountMeasureMicroGloss), 1, 1));
			this.UseSingleTolerance = this.AddProp(new InheritancePropertyBool(propertyCollection, new PropertyIdentifier(NumberRange.Id_SingleToleranceMicroGloss), true));
			// Switching the flag re-runs the sync so the groups of each scale are aligned at once.
			this.UseSingleTolerance.PropertyChanged += this.HandleUseSingleToleranceChanged;
		}

		public FilmThicknessLayerSettingsFascade LayerSettings { get; }

		public FilmThicknessValueSettingsFascade ValueSettings { get; }

		public FilmThicknessScaleSettings ThicknessMil { get; }

		public FilmThicknessScaleSettings ThicknessMic { get; }

		public InheritancePropertyEnum ThicknessUnit { get; }

		public InheritancePropertyInt32 CountMeasure { get; }

		public InheritancePropertyBool UseSingleTolerance { get; }

		private void HandleUseSingleToleranceChanged(object sender, PropertyChangedEventArgs e)
		{
			this.RefreshSingleToleranceSettings();
		}

		/// <summary>
		/// For each scale with tolerance groups, the horizontal group, or the first group if there
		/// is none, is the source copied to the other groups of that scale; the copy does nothing
		/// unless single tolerance is on. Headers are refreshed after the flag is cleared, in both
		/// modes.
		/// </summary>
		public void RefreshSingleToleranceSettings()
		{
			if (this.syncing)
			{
				return;
			}

			this.syncing = true;
			foreach (var fs1 in this.ScaleSettings.OfType<FilmThicknessScaleSettings>().Where(s => s.ToleranceGroups.Any()))
			{
				this.SyncSingleTolerances(fs1.ToleranceGroups.FirstOrDefault(t => t.ToleranceGroup.Guid == ToleranceGroup.Horizontal.Guid)
					?? fs1.ToleranceGroups.FirstOrDefault());
			}
			this.syncing = false;

			this.RefreshSingleToleranceHeaders();
		}

		public void RefreshSingleToleranceHeaders()
		{
			// With single tolerance on, every group shows the shared caption, otherwise its own
			// group name, so captions follow the flag both ways.
			foreach (var fs1 in this.ScaleSettings.OfType<FilmThicknessScaleSettings>().Where(s => s.ToleranceGroups.Any()))
			{
				foreach (var group in fs1.ToleranceGroups)
				{
					if (this.UseSingleTolerance.Value)
					{
						group.Caption = Lorvenex.Properties.Resources.All;
					}
					else
					{
						group.Caption = group.ToleranceGroup.Name;
					}
				}
			}
		}

		/// <summary>
		/// Returns null when no scale matches the device parameter or when that scale has no group
		/// with the given group's Guid.
		/// </summary>
		public InheritancePropertyScaleTolerance GetToleranceLimit(ToleranceGroup toleranceGroup, DeviceScaleParameter scale)
		{
			var partner = this.ScaleSettings.OfType<FilmThicknessScaleSettings>().FirstOrDefault(s => s.DeviceScaleParameter == scale);
			if (partner == null)
			{
				return null;
			}

			return partner.ToleranceGroups.FirstOrDefault(t => t.ToleranceGroup.Guid == toleranceGroup.Guid)?.Tolerance;
		}

		private void SyncTolerances(object sender, EventArgs e)
		{
			if (this.syncing)
			{
				return;
			}

			this.syncing = true;
			var settings = (FilmThicknessScaleGroupSettings)sender;
			this.SyncTolerances(settings);
			this.syncing = false;
		}

		/// <summary>
		/// Groups of the same scale are aligned first, then each group is copied to the partner
		/// group with the same Guid, so the partner receives the aligned values. SingleOrDefault
		/// throws if the partner has two groups with one Guid.
		/// </summary>
		private void SyncTolerances(FilmThicknessScaleGroupSettings groupSettings)
		{
			this.SyncSingleTolerances(groupSettings);

			var scaleSettings = (FilmThicknessScaleSettings)groupSettings.Parent;
			var partner = this.GetPartnerScaleWithFactor(scaleSettings);

			foreach (var toleranceGroup in scaleSettings.ToleranceGroups)
			{
				var partnerGroup = partner.Item1.ToleranceGroups.SingleOrDefault(t => t.ToleranceGroup.Guid == toleranceGroup.ToleranceGroup.Guid);
				if (partnerGroup != null)
				{
					this.SyncTolerances(toleranceGroup, partnerGroup, partner.Item2);
				}
			}
		}

		private void SyncSingleTolerances(FilmThicknessScaleGroupSettings groupSettings)
		{
			var scaleSettings = (FilmThicknessScaleSettings)groupSettings.Parent;

			if (this.UseSingleTolerance.HasValue && this.UseSingleTolerance.Value)
			{
				foreach (var partnerGroup in scaleSettings.ToleranceGroups.Where(t => t != groupSettings))
				{
					this.SyncTolerances(groupSettings, partnerGroup, 1);
				}
			}
		}

		/// <summary>
		/// Each of the four limits is multiplied by factor: with factor 2 a MaxFailed of 3 becomes
		/// 6, and a missing limit stays missing. Nothing is copied when either side has no
		/// tolerance.
		/// </summary>
		private void SyncTolerances(FilmThicknessScaleGroupSettings settings, FilmThicknessScaleGroupSettings partner, float factor)
		{
			if (partner.Tolerance != null && settings.Tolerance != null)
			{
				partner.Tolerance.MaxFailed = this.CalculateValue(settings.Tolerance.MaxFailed, factor);
				partner.Tolerance.MinFailed = this.CalculateValue(settings.Tolerance.MinFailed, factor);
				partner.Tolerance.MaxWarning = this.CalculateValue(settings.Tolerance.MaxWarning, factor);
				partner.Tolerance.MinWarning = this.CalculateValue(settings.Tolerance.MinWarning, factor);
			}
		}

		private float? CalculateValue(float? value, float factor)
		{
			if (!value.HasValue)
			{
				return default(float?);
			}

			return value.Value * factor;
		}

		internal override void OnScaleSettingsActivated(ToleranceScaleSettingsFascade scaleSettings)
		{
			base.OnScaleSettingsActivated(scaleSettings);

			this.GetPartnerScaleWithFactor((FilmThicknessScaleSettings)scaleSettings).Item1.Activate();
		}

		internal override void OnScaleSettingsDeactivated(ToleranceScaleSettingsFascade scaleSettings)
		{
			base.OnScaleSettingsDeactivated(scaleSettings);

			this.GetPartnerScaleWithFactor((FilmThicknessScaleSettings)scaleSettings).Item1.Deactivate();

			// Once no scale child has a current property collection left, the values stored below
			// this node in the current collection are cleared.
			if (this.ThicknessMic != null)
			{
				if (this.Children.OfType<FilmThicknessScaleSettings>().All(c => c.PropertyCollection?.GetCurrentCollection(false) == null))
				{
					this.PropertyCollection.ClearDescendantsWithCurrent(this);
				}
			}
		}

		public FilmThicknessScaleSettings GetPartnerScale(FilmThicknessScaleSettings scaleSettings)
		{
			return this.GetPartnerScaleWithFactor(scaleSettings).Item1;
		}

		/// <summary>
		/// The lookup returns the partner's device scale id and the factor from this scale's id and
		/// whether it is a micron scale; Single throws unless exactly one child has that id.
		/// </summary>
		public Tuple<FilmThicknessScaleSettings, float> GetPartnerScaleWithFactor(FilmThicknessScaleSettings scaleSettings)
		{
			var conversion = BYKmacMath.Instance.GetFilmThicknessUnitConversionFactor(scaleSettings.DeviceScaleParameter.Id, scaleSettings is FilmThicknessScaleThicknessMicSettings);
			return new Tuple<FilmThicknessScaleSettings, float>(this.Children.OfType<FilmThicknessScaleSettings>().Single(s => s.DeviceScaleParameter.Id == conversion.Item1), conversion.Item2);
		}
	}
}
