/*
 * Serves as the base for one angle's tolerance parameter set. The constructor chain maps the angle
 * to a collection id and caption and creates StdError, while subclasses add the dE and L to H
 * tolerances and Sigma. Every property change re-checks the tolerance order and sets Error, and a
 * change of StdError is copied to every sibling set under the same colour settings.
 * MakeStandardForGroup strips the values shared across a group from the current collection. Helper
 * methods map measured scale values to tolerances and angles to ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Lorvenex.Data;
using Lorvenex.Data.Common;
using Lorvenex.Data.Model;
using Lorvenex.Data.Model.LorvenexMac;
using Lorvenex.Properties;

namespace Lorvenex.Data.Model.LorvenexMac
{
	public class DeltaEColorParameterSet : ScaleSettingsFascade
	{
		public int Angle { get; }

		public InheritancePropertyScaleTolerance DeltaE { get; protected set; }

		public InheritancePropertyScaleTolerance DeltaL { get; protected set; }
		public InheritancePropertyScaleTolerance DeltaA { get; protected set; }
		public InheritancePropertyScaleTolerance DeltaB { get; protected set; }
		public InheritancePropertyScaleTolerance DeltaC { get; protected set; }
		public InheritancePropertyScaleTolerance DeltaH { get; protected set; }

		public InheritancePropertyFloat SFactorPercentage { get; protected set; }
		public InheritancePropertyFloat Sigma { get; protected set; }
		public InheritancePropertyFloat RotationAngle { get; protected set; }
		public InheritancePropertyFloat Coo { get; protected set; }
		public InheritancePropertyFloat Loo { get; protected set; }
		public InheritancePropertyFloat StdError { get; protected set; }
		public string AngleCaption { get; }

		public virtual bool AllowDeltaETargetNullValue => false;

		/// <summary>
		/// This shortest constructor uses the root collection, an id derived from the angle and
		/// enabled-by-default. An unsupported angle throws ArgumentException before the set is
		/// built.
		/// </summary>
		public DeltaEColorParameterSet(StandardFascade standardFascade, InheritanceFascadeBase parent, int angle) :
			this(standardFascade, parent, standardFascade.RootCollection, angle)
		{
		}

		public DeltaEColorParameterSet(StandardFascade standardFascade, InheritanceFascadeBase parent, InheritancePropertyCollection propertyCollection, int angle) :
			this(standardFascade, parent, propertyCollection, angle, CreateIdFromAngle(angle))
		{
		}

		public DeltaEColorParameterSet(StandardFascade standardFascade, InheritanceFascadeBase parent, InheritancePropertyCollection propertyCollection, int angle, NumberRange.NumberRangeId angleCollectionId) :
			this(standardFascade, parent, propertyCollection, angle, angleCollectionId, true)
		{
		}

		public DeltaEColorParameterSet(StandardFascade standardFascade, InheritanceFascadeBase parent, InheritancePropertyCollection propertyCollection, int angle, NumberRange.NumberRangeId angleCollectionId, bool defaultEnabled) :
			base(standardFascade,
		  parent,
		  propertyCollection,
		  new PropertyCollectionIdentifier(angleCollectionId),
				defaultEnabled)
		{
			Angle = angle;

			AngleCaption = angleCollectionId.Caption;

			// StdError, default 0.25, is the only property every subclass inherits ready-made; all
			// the other properties stay null until a subclass assigns them.
			StdError = AddProp(new InheritancePropertyFloat(PropertyCollection, new PropertyIdentifier(NumberRange.Id_ColorParameterSet_StdError), .25f));
		}

		/// <summary>
		/// Coo, Loo and RotationAngle may never be turned back into defaults; every other property
		/// defers to the base rule.
		/// </summary>
		protected override bool OnCanMakeDefault(InheritanceProperty property)
		{
			if (property == Coo || property == Loo || property == RotationAngle)
			{
				return false;
			}

			return base.OnCanMakeDefault(property);
		}

		/// <summary>
		/// Setzt die gemeinsamen werte  auf "Current" um sicherzustellen
		/// das die werte für die Gruppe exprot wird.
		/// Diese Werte müssen im Grundstandard immer gesetzt und in der Gruppe nicht verändert sein.
		/// </summary>
		internal override void MakeStandardForGroup()
		{
			base.MakeStandardForGroup();

			// With no current collection there is no own value to strip, so the method stops after
			// the base work.
			if (PropertyCollection.GetCurrentCollection(false) == null)
			{
				return;
			}

			if (DeltaE != null)
			{
				// Setting each part to null removes this set's own value for it. Per the summary
				// above, these values then come from the base standard.
				DeltaE.Mode = null;
				DeltaE.IsSymmetric = null;
				DeltaE.MaxFailed = null;
				DeltaE.MaxWarning = null;
			}

			StdError?.ClearCurrent();

			// For L to H only Mode and Factor are cleared. The loop below also clears IsSymmetric
			// for those deltas that are sync-factor tolerances.
			foreach (var colorDelta in GetColorDelta())
			{
				colorDelta.Mode = null;
				colorDelta.Factor = null;
			}

			foreach (var deltaEScaleTolerance in Properties.OfType<DeltaESyncFactorScaleTolerance>())
			{
				deltaEScaleTolerance.Mode = null;
				deltaEScaleTolerance.IsSymmetric = null;
				deltaEScaleTolerance.Factor = null;
			}

			RemoveIsEnabled();

			// The S-factor percentage is cleared only when it equals exactly 1.
			if (SFactorPercentage != null && SFactorPercentage.Value == 1f)
			{
				SFactorPercentage.ClearCurrent();
			}
		}

		internal override void OnInheritancePropertyChanged(InheritanceProperty property, string propertyName)
		{
			base.OnInheritancePropertyChanged(property, propertyName);

			// The check is re-run on any property change, so Error clears itself once limits are
			// back in order. Example: MinFailed 1.5 and MaxFailed 1.3 differ by 0.2 and set the
			// error, while a gap of 0.05 is tolerated.
			var error = false;
			foreach (var tol in new[] { DeltaL, DeltaA, DeltaB, DeltaC, DeltaH, DeltaE })
			{
				if (tol != null && tol.MinFailed.HasValue && tol.MaxFailed.HasValue && (tol.MinFailed.Value - tol.MaxFailed.Value) > 0.1)
				{
					error = true;
				}
			}

			Error = error ? Lorvenex.Properties.Resources.SFactorTolerancesOutOfOrder : null;

			// StdError is kept equal across all sibling sets. The equality check skips siblings
			// that already hold the value, so a round of copying stops once all agree.
			if (StdError == property)
			{
				var parent = Parent as DeltaEColorSettings;
				if (parent != null)
				{
					foreach (var parameterSet in parent.Children.OfType<DeltaEColorParameterSet>())
					{
						if (parameterSet != this)
						{
							if (!parameterSet.StdError.Value.Equals(StdError.Value))
							{
								parameterSet.StdError.Value = StdError.Value;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// CHL and Lab variants map to the same tolerance, and only DeltaE_CHLDiff maps to DeltaE.
		/// The result is null for a delta the subclass never created. Any other value throws.
		/// </summary>
		public InheritancePropertyScaleTolerance GetColorDelta(ScaleMeasureValue scaleType)
		{
			switch (scaleType)
			{
				case ScaleMeasureValue.L_CHLDiff:
				case ScaleMeasureValue.L_LabDiff:
					return DeltaL;
				case ScaleMeasureValue.a_CHLDiff:
				case ScaleMeasureValue.a_LabDiff:
					return DeltaA;
				case ScaleMeasureValue.b_CHLDiff:
				case ScaleMeasureValue.b_LabDiff:
					return DeltaB;
				case ScaleMeasureValue.C_CHLDiff:
				case ScaleMeasureValue.C_LabDiff:
					return DeltaC;
				case ScaleMeasureValue.H_CHLDiff:
				case ScaleMeasureValue.H_LabDiff:
					return DeltaH;
				case ScaleMeasureValue.DeltaE_CHLDiff:
					return DeltaE;
				default:
					throw new ArgumentOutOfRangeException(nameof(scaleType), scaleType, null);
			}
		}

		/// <summary>
		/// Yields L, A, B, C, H in that order and skips any a subclass left null.
		/// </summary>
		protected IEnumerable<InheritancePropertyScaleTolerance> GetColorDelta()
		{
			if (DeltaL != null)
			{
				yield return DeltaL;

			}

			if (DeltaA != null)
			{
				yield return DeltaA;

			}

			if (DeltaB != null)
			{
				yield return DeltaB;
			}

			if (DeltaC != null)
			{
				yield return DeltaC;
			}

			if (DeltaH != null)
			{
				yield return DeltaH;
			}
		}

		internal static PropertyCollectionIdentifier CreateIdentifierFromAngle(int angle)
		{
			return new PropertyCollectionIdentifier(CreateIdFromAngle(angle));
		}

		/// <summary>
		/// Only these six angles are valid; every constructor overload that does not take an
		/// explicit id passes through here.
		/// </summary>
		internal static NumberRange.NumberRangeId CreateIdFromAngle(int angle)
		{
			switch (angle)
			{
				case -15: return NumberRange.Id_ColorParameterSetsN15;
				case 15: return NumberRange.Id_ColorParameterSets15;
				case 25: return NumberRange.Id_ColorParameterSets25;
				case 45: return NumberRange.Id_ColorParameterSets45;
				case 75: return NumberRange.Id_ColorParameterSets75;
				case 110: return NumberRange.Id_ColorParameterSets110;
				default:
					throw new ArgumentException("angle");
			}
		}

		#region Error/HasError

		private string error;
		public bool HasError
		{
			get => hasError;
			set
			{
				hasError = value;
				RaisePropertyChanged(() => HasError);
			}
		}

		private bool hasError;

		/// <summary>
		/// HasError follows Error, so an empty string counts as no error and raises both change
		/// notifications.
		/// </summary>
		public string Error
		{
			get => error;
			set
			{
				error = value;
				HasError = !string.IsNullOrEmpty(error);
				RaisePropertyChanged(() => Error);
			}
		}

		#endregion

		/// <summary>
		/// With Sigma null, both IsLab and IsLCH return false, because the lifted comparison on a
		/// null value yields false.
		/// </summary>
		public bool IsLab()
		{
			return Sigma?.Value > 0.5;
		}

		public bool IsLCH()
		{
			return Sigma?.Value <= 0.5;
		}

	}
}
