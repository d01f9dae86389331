/*
 * Keeps the S-factors of a SpectroGuide standard, which are the MaxFailed tolerances of the
 * DeltaL/a/b/C/H scales under each DeltaE parameter set of the parent colour settings.
 * CalcSFactors takes per-geometry results from SolidColorMath for one measurement. It writes them,
 * optionally scaled by a percentage, into the D8Spin, D8Spex and Dir45To0 sets, and stamps the
 * measurement's identity into AutoCalcSFactorsSource. BeginEdit and EndEdit bracket an edit:
 * values are rewritten through their setters on entry, and on exit the AutoCalcSFactors flag
 * chooses NaN placeholders or manual defaults before per-scale values are nulled. TryCalcSFactors
 * calculates only where the method allows it, auto-calculation is on and, unless recalc is set,
 * the S-factors are not already complete.
 */
using Lorvenex.Data.Math.SpectroGuide;
using Lorvenex.Data.Model.LorvenexMac;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Lorvenex.Data.Model.SpectroGuide
{
	public class SpectroGuideSFactorsSettings : SFactorsSettingsBase
	{
		#region Propiedades

		/// <summary>
		/// The DeltaE colour settings passed as parent; their Children and AngleChildren supply
		/// every parameter set this class reads and writes.
		/// </summary>
		public SpectroGuideDeltaEColorSettings ColorSettings { get; }

		#endregion Propiedades

		public SpectroGuideSFactorsSettings(StandardFascade standardFascade, SpectroGuideDeltaEColorSettings parent, InheritancePropertyCollection propertyCollection, bool autoCalcDefault = true)
			: base(standardFascade, parent, propertyCollection, autoCalcDefault)
		{
			// The source child is registered through Add. OnCanMakeDefault keeps it out of default
			// handling, and CalcSFactorsParameter writes the source measurement's identity into
			// its collection.
			AutoCalcSFactorsSource = Add(new SpectroGuideSFactorsSettingsAutoCalcSource(standardFascade, this, propertyCollection));

			ColorSettings = parent;
		}

		protected override bool OnCanMakeDefault(InheritanceFascadeBase child)
		{
			if (child == AutoCalcSFactorsSource)
			{
				return false;
			}
			return base.OnCanMakeDefault(child);
		}

		[SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "<Ausstehend>")]
		internal override void MakeDefault()
		{
			// Scales get NaN placeholders only when auto-calculation is on; otherwise they keep
			// what the base defaults produced. Listeners are then told to re-read IsEdit.
			base.MakeDefault();
			if (AutoCalcSFactors.Value)
			{
				MakeAutoCalcDefaults(false);
			}

			RaisePropertyChanged(nameof(IsEdit));
		}

		/// <summary>
		/// Writes value, which may be null, into MaxFailed of each present scale of every angle. It
		/// does so only where that scale already has a current ScaleTolerance for this standard;
		/// other scales are left as they are. A null standard does nothing.
		/// </summary>
		internal void ClearValues(Standard standard, float? value)
		{
			if (standard == null)
			{
				return;
			}

			foreach (var angle in ColorSettings.AngleChildren)
			{
				if (angle.DeltaL != null && angle.PropertyCollection.FindCurrentProperty<ScaleTolerance>(angle.DeltaL.MaxFailedPropertyIdentifier, standard) != null)
				{
					angle.DeltaL.SetMaxFailed(value, standard);
				}
				if (angle.DeltaA != null && angle.PropertyCollection.FindCurrentProperty<ScaleTolerance>(angle.DeltaA.MaxFailedPropertyIdentifier, standard) != null)
				{
					angle.DeltaA.SetMaxFailed(value, standard);
				}
				if (angle.DeltaB != null && angle.PropertyCollection.FindCurrentProperty<ScaleTolerance>(angle.DeltaB.MaxFailedPropertyIdentifier, standard) != null)
				{
					angle.DeltaB.SetMaxFailed(value, standard);
				}
				if (angle.DeltaC != null && angle.PropertyCollection.FindCurrentProperty<ScaleTolerance>(angle.DeltaC.MaxFailedPropertyIdentifier, standard) != null)
				{
					angle.DeltaC.SetMaxFailed(value, standard);
				}
				if (angle.DeltaH != null && angle.PropertyCollection.FindCurrentProperty<ScaleTolerance>(angle.DeltaH.MaxFailedPropertyIdentifier, standard) != null)
				{
					angle.DeltaH.SetMaxFailed(value, standard);
				}
			}
		}

		/// <summary>
		/// OnAutoCalcSFactorsChanged raises this same identifier on the fascade after switching
		/// modes.
		/// </summary>
		protected override Guid AutoCalcSFactorsChangedGuid => StandardFascadeChangeGuids.SpectroGuideAutoCalcSFactorsChanged;

		protected override void BeginEdit(bool value)
		{
			// An edit that is already open is left untouched, so repeated calls do not rewrite
			// values.
			if (IsEdit)
			{
				return;
			}

			// immer machen fuer den Fall, dass der Benutzer einzelne SFactoren fett schreibt
			ColorSettings.Children.OfType<DeltaEColorParameterSet>().ForEach(c => {
				GetScales(c).ForEach(p => {
					// Reads each MaxFailed and writes it back through its setter; the private
					// EndEdit later nulls these per scale, so the two form a bracket.
					p.MaxFailed = p.MaxFailed;
				});
			});
			// The flag, Sigma and SFactorPercentage are rewritten the same way; EndEdit removes
			// their current values with ClearCurrent.
			AutoCalcSFactors.Value = AutoCalcSFactors.Value;

			foreach (var parameter in ColorSettings.Children.OfType<DeltaEColorParameterSet>())
			{
				if (parameter.Sigma != null)
				{
					parameter.Sigma.Value = parameter.Sigma.Value;
				}
				if (parameter.SFactorPercentage != null)
				{
					parameter.SFactorPercentage.Value = parameter.SFactorPercentage.Value;
				}
			}
		}

		protected override void EndEdit(bool value)
		{
			if (!IsEdit)
			{
				return;
			}

			// Order matters here. The flag's current value is cleared first, then its Value read
			// afterwards picks NaN placeholders or manual defaults. Only after that are per-scale
			// values nulled and Sigma and the percentage cleared.
			if (AutoCalcSFactors.Value)
			{
				AutoCalcSFactors.ClearCurrent();    // keep AutoCalcSFactors property clean
			}
			else
			{
				AutoCalcSFactors.ClearCurrent();    // keep AutoCalcSFactors property clean
			}

			if (AutoCalcSFactors.Value)
			{
				MakeAutoCalcDefaults(true);
			}
			else
			{
				MakeManualDefaults();
			}

			ColorSettings.Children.OfType<DeltaEColorParameterSet>().ForEach(c => { EndEdit(c, value); });

			foreach (var parameter in ColorSettings.Children.OfType<DeltaEColorParameterSet>())
			{
				parameter.Sigma?.ClearCurrent();
				parameter.SFactorPercentage?.ClearCurrent();
			}
		}

		/// <summary>
		/// With a plain Standard fascade and auto-calculation on, only scales whose MaxFailed
		/// NumberRange.IsFloatNull reports as empty are nulled, so non-empty values stay. In every
		/// other case (groups, individual standards, manual mode) all present scales are nulled.
		/// </summary>
		private void EndEdit(DeltaEColorParameterSet param, bool value)
		{
			if (StandardFascade.StandardFascadeType == StandardFascadeType.Standard && AutoCalcSFactors.Value)
			{
				GetScales(param).Where(p => NumberRange.IsFloatNull(p.MaxFailed)).ForEach(p => {
					p.MaxFailed = null;
				});
			}
			else
			{
				GetScales(param).ForEach(p => {
					p.MaxFailed = null;
				});
			}
		}

		/// <summary>
		/// Lazily yields the present DeltaL, DeltaA, DeltaB, DeltaC and DeltaH scales in that fixed
		/// order, skipping null ones; each enumeration reads the parameter set afresh.
		/// </summary>
		protected IEnumerable<InheritancePropertyScaleTolerance> GetScales(DeltaEColorParameterSet param)
		{
			if (param.DeltaL != null)
			{
				yield return param.DeltaL;
			}

			if (param.DeltaA != null)
			{
				yield return param.DeltaA;
			}

			if (param.DeltaB != null)
			{
				yield return param.DeltaB;
			}

			if (param.DeltaC != null)
			{
				yield return param.DeltaC;
			}

			if (param.DeltaH != null)
			{
				yield return param.DeltaH;
			}
		}

		public override bool CanCalcSFactors
		{
			get
			{
				var ss = StandardFascade.SpectroGuideSettings;
				// True only for dE2000, dEcmc and dEStar94; a missing tolerance method or any
				// other method gives false.
				if (ss.ToleranceMethode?.Value == null)
				{
					return false;
				}

				if (ss.ToleranceMethode.Value == SpectroGuideToleranceMethodeEnum.dE2000 ||
					ss.ToleranceMethode.Value == SpectroGuideToleranceMethodeEnum.dEcmc ||
					ss.ToleranceMethode.Value == SpectroGuideToleranceMethodeEnum.dEStar94)
				{
					return true;
				}

				return false;
			}
		}

		public override void CalcSFactors(MeasureValue value)
		{
			// Checks run in this order: a null value throws ArgumentNullException, then an
			// unsupported method, a fascade without value settings (such as a group) or missing
			// SpectroGuide settings each throw InvalidOperationException. The calculation then
			// gets null as its standard.
			if (value == null)
			{
				throw new ArgumentNullException(nameof(value));
			}

			if (!CanCalcSFactors)
			{
				throw new InvalidOperationException("CalcSFactors not supported for tolerance methode " + StandardFascade.ToleranceMethode.Value.Caption + ".");
			}

			if (!StandardFascade.SupportsValueSettings)
			{
				throw new InvalidOperationException("CalcSFactors only supported for standards. For example not for standard groups.");
			}

			var ss = StandardFascade.SpectroGuideSettings;
			if (ss?.ToleranceMethode?.Value == null)
			{
				throw new InvalidOperationException("CalcSFactors not supported: missing tolerance methode.");
			}

			CalcSFactors(null, value);
		}

		public void CalcSFactors(Standard standard, MeasureValue value)
		{
			CalcSFactorsParameter(standard, value);
		}

		private void CalcSFactorsParameter(Standard standard, MeasureValue value)
		{
			// This path repeats none of the method or fascade checks, so callers such as
			// TryCalcSFactors must pass CanTryCalcSFactors first.
			if (value == null)
			{
				throw new ArgumentNullException(nameof(value));
			}

			var ss = StandardFascade.SpectroGuideSettings;
			// One call yields results for every geometry. IllObs1, the tolerance method and the
			// k-factors all come from the SpectroGuide settings, which must be present here.
			var result = SolidColorMath.Instance.GetSFactors(value, ss.IllObs1.Value, ss.ToleranceMethode.Value, new SolidColorMathKSFactors(ss), DeviceFamily.SpectroGuideFamily);

			// A geometry is written only when both its result and its parameter set exist; a
			// result without Spex, for example, leaves D8Spex unchanged.
			if (result.Spin != null && ColorSettings.D8Spin != null)
			{
				CopySFactor(standard, ColorSettings.D8Spin, result.Spin);
			}
			if (result.Spex != null && ColorSettings.D8Spex != null)
			{
				CopySFactor(standard, ColorSettings.D8Spex, result.Spex);
			}
			if (result.Dir45To0 != null && ColorSettings.Dir45To0 != null)
			{
				CopySFactor(standard, ColorSettings.Dir45To0, result.Dir45To0);
			}

			var autoCalcSFactors = AutoCalcSFactorsSource;
			// The source collection for this standard is cast to MeasureValue and stamped with the
			// measurement's Guid, serial, catalogue number and timestamp. FindCalcSource later
			// matches that Guid to pick the same measurement again.
			var collection = (MeasureValue)(object)autoCalcSFactors.PropertyCollection.GetCurrentCollection(true, standard);

			collection.Guid = value.Guid;
			collection.SerialNumber = value.SerialNumber;
			collection.CatalogNumber = value.CatalogNumber;
			collection.TimestampWithOffset = value.TimestampWithOffset;
			// IsMaster is copied only when set, so an unset flag keeps the previous value.
			if (value.IsMaster.HasValue)
			{
				collection.IsMaster = value.IsMaster;
			}

			RaisePropertyChanged(nameof(AutoCalcSFactorsSource));
			RaisePropertyChanged(nameof(IsEdit));
		}

		private void CopySFactor(Standard standard, DeltaEColorParameterSet scale, SFactorAngleResult angleResult)
		{
			if (angleResult == null || scale == null)
			{
				return;
			}

			// The percentage is applied only when present and not empty per
			// NumberRange.IsFloatNull. For example, pL 0.8 with percentage 1.5 gives MaxFailed
			// 1.2, and with no usable percentage it stays 0.8.
			float? SFactorPercentage = null;
			if (scale.SFactorPercentage != null)
			{
				float value = scale.SFactorPercentage.GetValue(standard);

				if (!NumberRange.IsFloatNull(value))
				{
					SFactorPercentage = value;
				}
			}

			scale.DeltaL?.SetMaxFailed(SFactorPercentage.HasValue ? angleResult.pL * SFactorPercentage.Value : angleResult.pL, standard);
			scale.DeltaA?.SetMaxFailed(SFactorPercentage.HasValue ? angleResult.pa * SFactorPercentage.Value : angleResult.pa, standard);
			scale.DeltaB?.SetMaxFailed(SFactorPercentage.HasValue ? angleResult.pb * SFactorPercentage.Value : angleResult.pb, standard);
			scale.DeltaC?.SetMaxFailed(SFactorPercentage.HasValue ? angleResult.pc * SFactorPercentage.Value : angleResult.pc, standard);
			scale.DeltaH?.SetMaxFailed(SFactorPercentage.HasValue ? angleResult.ph * SFactorPercentage.Value : angleResult.ph, standard);

			// Sigma is written whenever its parameter exists. RotationAngle, Coo and Loo are
			// written only when the result supplies them, so missing results keep the earlier
			// values.
			scale.Sigma?.SetValue(angleResult.sigma, standard);

			if (scale.RotationAngle != null)
			{
				if (angleResult.rotationAngle != null)
				{
					scale.RotationAngle.SetValue(angleResult.rotationAngle.Value, standard);
				}
			}

			if (scale.Coo != null)
			{
				if (angleResult.coo != null)
				{
					scale.Coo.SetValue(angleResult.coo.Value, standard);
				}
			}
			if (scale.Loo != null)
			{
				if (angleResult.loo != null)
				{
					scale.Loo.SetValue(angleResult.loo.Value, standard);
				}
			}
		}

		public bool HasSFactors()
		{
			// Checks the standard the fascade's cursor currently points at.
			return HasSFactors(StandardFascade.Cursor.CurrentStandard);
		}

		public bool HasSFactors(Standard standard)
		{
			if (standard == null)
			{
				return false;
			}

			// True only when every angle has a current ScaleTolerance for each MaxFailed
			// identifier with a non-empty value; the first missing or empty one returns false.
			// With no angles the loops never run and the result is true.
			foreach (var angle in ColorSettings.AngleChildren)
			{
				foreach (var item in GetSFactorsIdentifier(angle))
				{
					var scale = angle.PropertyCollection.FindCurrentProperty<ScaleTolerance>(item, standard);
					if (scale == null || NumberRange.IsFloatNull(scale.MaxFailed))
					{
						return false;
					}
				}
			}

			return true;
		}

		public bool HasSFactorsValidFields(Standard standard)
		{
			if (standard == null)
			{
				return false;
			}

			// The looser test: true as soon as any one scale holds a non-null, non-empty
			// MaxFailed, and false when all are missing or empty.
			foreach (var angle in ColorSettings.AngleChildren)
			{
				foreach (var item in GetSFactorsIdentifier(angle))
				{
					var scale = angle.PropertyCollection.FindCurrentProperty<ScaleTolerance>(item, standard);
					if (scale != null)
					{
						if (scale.MaxFailed != null && !NumberRange.IsFloatNull(scale.MaxFailed))  // can be NaN -> auto calc model settings
						{
							return true;
						}
					}
				}
			}

			return false;
		}

		protected override void OnAutoCalcSFactorsChanged()
		{
			// Defaults for the new mode are applied first. For groups, descendant standards
			// without their own flag then have their scale values reset, and finally the fascade
			// is notified.
			if (AutoCalcSFactors.Value)
			{
				MakeAutoCalcDefaults(true);
			}
			else
			{
				MakeManualDefaults();
			}

			if (StandardFascade.StandardFascadeType == StandardFascadeType.Group)
			{
				ResetCalcedValuesInStandards();
			}


			StandardFascade.OnPropertyChanged(StandardFascadeChangeGuids.SpectroGuideAutoCalcSFactorsChanged);
		}

		internal void RefreshCanCalcSFactors()
		{
			// Only raises the change notification; nothing is recomputed here.
			RaisePropertyChanged(nameof(CanCalcSFactors));
		}

		private void MakeAutoCalcDefaults(bool withCache)
		{
			// Every present scale of every angle gets NaN in MaxFailed, whatever it held before.
			foreach (var angle in ColorSettings.AngleChildren)
			{
				var value = new float?(float.NaN);
				if (angle.DeltaL != null)
				{
					angle.DeltaL.MaxFailed = value;
				}
				if (angle.DeltaA != null)
				{
					angle.DeltaA.MaxFailed = value;
				}
				if (angle.DeltaB != null)
				{
					angle.DeltaB.MaxFailed = value;
				}
				if (angle.DeltaC != null)
				{
					angle.DeltaC.MaxFailed = value;
				}
				if (angle.DeltaH != null)
				{
					angle.DeltaH.MaxFailed = value;
				}
			}
		}

		private void MakeManualDefaults()
		{
			// CanCalcSFactors is read once before the loop. Only scales whose MaxFailed is empty
			// per NumberRange.IsFloatNull are filled, keeping entered values: they get NaN when
			// the method allows calculation, else the scale's DefaultValue.MaxFailed.
			var canCalcSFactors = CanCalcSFactors;
			float? nanValue = new float?(float.NaN);

			foreach (var angle in ColorSettings.AngleChildren)
			{
				if (angle.DeltaL != null && NumberRange.IsFloatNull(angle.DeltaL.MaxFailed))
				{
					angle.DeltaL.MaxFailed = canCalcSFactors ? nanValue : angle.DeltaL.DefaultValue.MaxFailed;
				}
				if (angle.DeltaA != null && NumberRange.IsFloatNull(angle.DeltaA.MaxFailed))
				{
					angle.DeltaA.MaxFailed = canCalcSFactors ? nanValue : angle.DeltaA.DefaultValue.MaxFailed;
				}
				if (angle.DeltaB != null && NumberRange.IsFloatNull(angle.DeltaB.MaxFailed))
				{
					angle.DeltaB.MaxFailed = canCalcSFactors ? nanValue : angle.DeltaB.DefaultValue.MaxFailed;
				}
				if (angle.DeltaC != null && NumberRange.IsFloatNull(angle.DeltaC.MaxFailed))
				{
					angle.DeltaC.MaxFailed = canCalcSFactors ? nanValue : angle.DeltaC.DefaultValue.MaxFailed;
				}
				if (angle.DeltaH != null && NumberRange.IsFloatNull(angle.DeltaH.MaxFailed))
				{
					angle.DeltaH.MaxFailed = canCalcSFactors ? nanValue : angle.DeltaH.DefaultValue.MaxFailed;
				}
			}
		}

		private void ResetCalcedValuesInStandards()
		{
			// Throws for anything but a group fascade.
			if (StandardFascade.StandardFascadeType != StandardFascadeType.Group)
			{
				throw new InvalidOperationException("Only allowed for groups.");
			}

			foreach (var item in StandardFascade.Cursor.Descendants)
			{
				// A descendant that has no current AutoCalcSFactors property of its own gets its
				// scale values set to null via ClearValues; one with its own flag keeps its
				// values.
				if (PropertyCollection.FindCurrentProperty<DataValueBool>(AutoCalcSFactors.Identifier, item) == null)
				{
					ClearValues(item, null);
				}
			}
		}

		/// <summary>
		/// Same order as GetScales but yields the MaxFailed identifiers, skipping scales without
		/// one; a null set yields nothing.
		/// </summary>
		private IEnumerable<PropertyIdentifier> GetSFactorsIdentifier(DeltaEColorParameterSet param)
		{
			if (param == null)
			{
				yield break;
			}

			if (param.DeltaL?.MaxFailedPropertyIdentifier != null)
			{
				yield return param.DeltaL.MaxFailedPropertyIdentifier;
			}
			if (param.DeltaA?.MaxFailedPropertyIdentifier != null)
			{
				yield return param.DeltaA.MaxFailedPropertyIdentifier;
			}
			if (param.DeltaB?.MaxFailedPropertyIdentifier != null)
			{
				yield return param.DeltaB.MaxFailedPropertyIdentifier;
			}
			if (param.DeltaC?.MaxFailedPropertyIdentifier != null)
			{
				yield return param.DeltaC.MaxFailedPropertyIdentifier;
			}
			if (param.DeltaH?.MaxFailedPropertyIdentifier != null)
			{
				yield return param.DeltaH.MaxFailedPropertyIdentifier;
			}
		}

		/// <summary>
		/// For each standard it builds a cursor (nested under groupStandard when given) and a fresh
		/// Standard fascade, then forces a recalculation through that fascade's own S-factor
		/// settings. A null list does nothing, and the null-conditional chain skips fascades
		/// without such settings.
		/// </summary>
		public void CalcSFactors(Standard groupStandard, IEnumerable<Standard> standards)
		{
			if (standards == null)
			{
				return;
			}

			foreach (var standard in standards)
			{
				StandardFascadeCursor cursor;
				if (groupStandard != null)
				{
					cursor = new StandardFascadeCursor(
						new StandardFascadeCursorPart(groupStandard),
						new StandardFascadeCursorPart(standard, true)
					);
				}
				else
				{
					cursor = new StandardFascadeCursor(
						new StandardFascadeCursorPart(standard, true)
					);
				};

				var fascade = new StandardFascade(StandardFascadeType.Standard, cursor, DeviceFamily.DefaultFamilies, true);
				fascade.SpectroGuideSettings?.ToleranceSettings?.SFactorsSettings?.TryCalcSFactors(standard, true);
			}
		}

		public void TryCalcSFactors(bool recalc = false)
		{
			var fascade = StandardFascade;

			// A group tries every descendant; a Standard or IndividualStandard fascade tries only
			// the cursor's current standard. Any other fascade type does nothing.
			if (fascade.StandardFascadeType == StandardFascadeType.Group)
			{
				foreach (var standard in fascade.Cursor.Descendants)
				{
					TryCalcSFactors(standard, recalc);
				}
			}

			if (fascade.StandardFascadeType == StandardFascadeType.Standard || fascade.StandardFascadeType == StandardFascadeType.IndividualStandard)
			{
				TryCalcSFactors(fascade.Cursor.CurrentStandard, recalc);
			}
		}

		internal void TryCalcSFactors(Standard standard, bool recalc)
		{
			// Each exit is silent: a null standard, a refusal from CanTryCalcSFactors, or no
			// source measurement all return without throwing.
			if (standard == null)
			{
				return;
			}

			if (!CanTryCalcSFactors(standard, recalc))
			{
				return;
			}

			MeasureValue calcSource = FindCalcSource(standard);
			if (calcSource == null)
			{
				// kann passieren, wenn z.B. im Standard 'dissable bei 8° + AutoCalcSFactors=true' gesetzt worden ist.
				return;
			}

			CalcSFactors(standard, calcSource);
		}

		private bool CanTryCalcSFactors(Standard standard, bool recalc)
		{
			// Refuses a null standard, an unsupported method, or S-factors that are already
			// complete unless recalc is set.
			if (standard == null || !CanCalcSFactors || !recalc && HasSFactors(standard))
			{
				return false;
			}

			// The answer is the AutoCalcSFactors value found via GetBackProperty for this
			// standard, or false when none exists.
			DataValueBool autoCalcSFactors = AutoCalcSFactors.ParentCollection.GetBackProperty<DataValueBool>(AutoCalcSFactors.Identifier, standard);
			if (autoCalcSFactors == null)
			{
				return false;
			}

			return autoCalcSFactors.Value;
		}

		private MeasureValue FindCalcSource(Standard standard)
		{
			// SingleOrDefault throws if the standard holds more than one SpectroGuide family
			// settings.
			DeviceFamilySettings settings = standard.Items.OfType<DeviceFamilySettings>().SingleOrDefault(d => d.IsForFamily(DeviceFamily.SpectroGuideFamily.Id));
			// Uses the default group of the first ValueSettings; missing settings, group or
			// measurements return null.
			IList<MeasureValue> measureValues = settings?.Items.OfType<ValueSettings>().FirstOrDefault()?.DefaultGroup?.MeasureValues?.ToList();
			if (measureValues == null || !measureValues.Any())
			{
				return null;
			}

			MeasureValue calcSource = null;

			// Priority of the source: the measurement whose Guid matches the stored auto-calc
			// source, then the first with IsTrafoSource true, then the lowest device group Order
			// (0 without a group). IsMaster breaks ties, with null and false sorting before true.
			// The list is known to be non-empty, so First cannot fail.
			var source = settings.GetItem<MeasureValue>(NumberRange.Id_AutoCalcSFactorsSource.Id);
			if (source != null)
			{
				calcSource = measureValues.FirstOrDefault(m => m.Guid == source.Guid);
			}

			if (calcSource == null)
			{
				calcSource = measureValues.FirstOrDefault(m => m.IsTrafoSource == true);
			}

			if (calcSource == null)
			{
				calcSource = measureValues.OrderBy(m => m.GetDeviceGroup() != null ? m.GetDeviceGroup().Order : 0).ThenBy(m => m.IsMaster).First();
			}

			return calcSource;
		}
	}
}
