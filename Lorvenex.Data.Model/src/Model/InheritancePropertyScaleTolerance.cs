/*
 * Exposes the fields of a scale tolerance (max and min failed and warning limits, target,
 * symmetric flag, mode, factor) as properties backed by ScaleTolerance records in a parent
 * InheritancePropertyCollection. Reads look each field up through its own identifier and fall back
 * to a default when nothing matches. Writes check their guards and range, then store into the
 * record from GetOrCreateCurrentProperty and notify. Copy and merge helpers move whole tolerances
 * between records. The same file holds a string property and two tolerance-method enum properties
 * whose setters coordinate the change with the owning StandardFascade.
 */
using System;

namespace Lorvenex.Data.Model
{
	public class InheritancePropertyScaleTolerance : InheritanceProperty
	{
		public PropertyIdentifier MaxWarningPropertyIdentifier { get; private set; }
		public PropertyIdentifier MaxFailedPropertyIdentifier { get; private set; }
		public PropertyIdentifier TargetPropertyIdentifier { get; private set; }
		public PropertyIdentifier MinWarningPropertyIdentifier { get; private set; }
		public PropertyIdentifier MinFailedPropertyIdentifier { get; private set; }
		public PropertyIdentifier IsSymmetricPropertyIdentifier { get; private set; }
		public PropertyIdentifier ModePropertyIdentifier { get; private set; }
		public PropertyIdentifier FactorPropertyIdentifier { get; private set; }
		/// <summary>
		/// The constructor points ReturnDefaultValue at the same instance as DefaultValue. Getters
		/// fall back to ReturnDefaultValue, while OnSetDefault copies from DefaultValue, so the
		/// internal setters can make the two differ.
		/// </summary>
		public ScaleTolerance DefaultValue { get; internal set; }
		public ScaleTolerance ReturnDefaultValue { get; internal set; }
		/// <summary>
		/// These are inclusive bounds, checked only by the MaxFailed, MaxWarning, MinWarning and
		/// MinFailed setters. A null value passes the check because lifted comparisons with null
		/// are false: with MinValueAllowed 0, -1 throws but null is accepted.
		/// </summary>
		public float? MaxValueAllowed { get; set; }
		public float? MinValueAllowed { get; set; }

		/// <summary>
		/// With the constructor defaults, every flag is true except CanSetTarget.
		/// </summary>
		public bool CanSetMinFailed { get; set; }
		public bool CanSetMinWarning { get; set; }
		public bool CanSetTarget { get; set; }
		public bool CanSetMaxFailed { get; set; }
		public bool CanSetMaxWarning { get; set; }

		public InheritancePropertyScaleTolerance(InheritancePropertyCollection parentCollection, PropertyIdentifier identifier, ScaleTolerance defaultValue, bool canSetMinFailed = true, bool canSetMinWarning = true, bool canSetMaxWarning = true, bool canSetMaxFailed = true, bool canSetTarget = false)
			: base(parentCollection, identifier)
		{
			// Each predicate casts the candidate to ScaleTolerance and accepts it only when its
			// own field is non-null, so each getter can find its value in a different record from
			// the others.
			MaxWarningPropertyIdentifier = new PropertyIdentifier(p => ((ScaleTolerance)p).MaxWarning != null, Identifier);
			MaxFailedPropertyIdentifier = new PropertyIdentifier(p => ((ScaleTolerance)p).MaxFailed != null, Identifier);
			TargetPropertyIdentifier = new PropertyIdentifier(p => ((ScaleTolerance)p).Target != null, Identifier);
			MinWarningPropertyIdentifier = new PropertyIdentifier(p => ((ScaleTolerance)p).MinWarning != null, Identifier);
			MinFailedPropertyIdentifier = new PropertyIdentifier(p => ((ScaleTolerance)p).MinFailed != null, Identifier);
			IsSymmetricPropertyIdentifier = new PropertyIdentifier(p => ((ScaleTolerance)p).IsSymmetric != null, Identifier);
			ModePropertyIdentifier = new PropertyIdentifier(p => ((ScaleTolerance)p).Mode != null, Identifier);
			FactorPropertyIdentifier = new PropertyIdentifier(p => ((ScaleTolerance)p).Factor != null, Identifier);
			DefaultValue = defaultValue;

			CanSetMinFailed = canSetMinFailed;
			CanSetMinWarning = canSetMinWarning;
			CanSetTarget = canSetTarget;
			CanSetMaxWarning = canSetMaxWarning;
			CanSetMaxFailed = canSetMaxFailed;

			// This stamps the identifier's Id and Name onto the caller's default object itself. A
			// null default is allowed, and getters then return null through the ?. fallback.
			if (DefaultValue != null)
			{
				DefaultValue.Id = identifier.Id;
				DefaultValue.Name = identifier.Name;
			}
			ReturnDefaultValue = DefaultValue;
		}

		/// <summary>
		/// Chains with every CanSet flag as in the first constructor's defaults, then adds the
		/// allowed range.
		/// </summary>
		public InheritancePropertyScaleTolerance(InheritancePropertyCollection parentCollection, PropertyIdentifier identifier, ScaleTolerance defaultValue, float? minValue, float? maxValue)
			: this(parentCollection, identifier, defaultValue, true, true, true, true, false)
		{
			MaxValueAllowed = maxValue;
			MinValueAllowed = minValue;
		}

		/// <summary>
		/// Returns null for an Empty identifier. Otherwise it returns the MaxFailed of the record
		/// the collection resolves, or ReturnDefaultValue's value when none is found (itself null
		/// if there is no default).
		/// </summary>
		public virtual float? MaxFailed
		{
			get
			{
				if (Identifier == PropertyIdentifier.Empty)
				{
					return null;
				}
				var currentProperty = ParentCollection.GetBackProperty<ScaleTolerance>(MaxFailedPropertyIdentifier);
				if (currentProperty == null)
				{
					ModelGuard.LogReturnDefaultValue(this);
					return ReturnDefaultValue?.MaxFailed;
				}
				return currentProperty.MaxFailed;
			}
			set { SetMaxFailed(value, null); }
		}

		/// <summary>
		/// The steps run in this order: Empty guard, range check, get or create the current record
		/// (under root when one is given), assign, then notify. Once a null assignment leaves all
		/// eight fields null, the record is cleared, so an empty record is not left to shadow
		/// defaults. RaisePropertyChanged runs only when a handler is attached, while
		/// OnPropertyChanged always runs.
		/// </summary>
		public void SetMaxFailed(float? value, DataValueCollectionBase<DataValueBase> root)
		{
			if (Identifier == PropertyIdentifier.Empty)
			{
				throw new InvalidOperationException();
			}
			if (MinValueAllowed != null && value < MinValueAllowed)
			{
				throw new ArgumentOutOfRangeException();
			}
			if (MaxValueAllowed != null && value > MaxValueAllowed)
			{
				throw new ArgumentOutOfRangeException();
			}

			var currentProperty = root == null ? ParentCollection.GetOrCreateCurrentProperty<ScaleTolerance>(this, Identifier) : ParentCollection.GetOrCreateCurrentProperty<ScaleTolerance>(this, Identifier, root);
			currentProperty.MaxFailed = value;
			if (value == null && IsEmptyProperty(currentProperty))
			{
				if (root != null)
				{
					ClearCurrent(root);
				}
				else
				{
					ClearCurrent();
				}
			}
			if (HasPropertyChangedHandler)
			{
				RaisePropertyChanged("MaxFailed");
			}
			if (root != null)
			{
				OnPropertyChanged("MaxFailed", root);
			}
			else
			{
				OnPropertyChanged("MaxFailed");
			}
		}

		public virtual float? MaxWarning
		{
			get
			{
				if (Identifier == PropertyIdentifier.Empty)
				{
					return null;
				}
				var currentProperty = ParentCollection.GetBackProperty<ScaleTolerance>(MaxWarningPropertyIdentifier);
				if (currentProperty == null)
				{
					ModelGuard.LogReturnDefaultValue(this);
					return ReturnDefaultValue?.MaxWarning;
				}
				return currentProperty.MaxWarning;
			}
			// Writes straight into the current record with no root overload. Setting null leaves
			// the record in place even if it is now empty, and only OnPropertyChanged fires.
			set
			{
				if (Identifier == PropertyIdentifier.Empty)
				{
					throw new InvalidOperationException();
				}
				if (MinValueAllowed != null && value < MinValueAllowed)
				{
					throw new ArgumentOutOfRangeException();
				}
				if (MaxValueAllowed != null && value > MaxValueAllowed)
				{
					throw new ArgumentOutOfRangeException();
				}
				ParentCollection.GetOrCreateCurrentProperty<ScaleTolerance>(this, Identifier).MaxWarning = value;
				OnPropertyChanged("MaxWarning");
			}
		}

		public virtual float? Target
		{
			get
			{
				if (Identifier == PropertyIdentifier.Empty)
				{
					return null;
				}
				var currentProperty = ParentCollection.GetBackProperty<ScaleTolerance>(TargetPropertyIdentifier);
				if (currentProperty == null)
				{
					ModelGuard.LogReturnDefaultValue(this);
					return ReturnDefaultValue?.Target;
				}
				return currentProperty.Target;
			}
			set { SetTarget(value, null); }
		}

		/// <summary>
		/// Follows the same sequence as SetMaxFailed but skips the allowed-range check, so any
		/// Target value is stored.
		/// </summary>
		public void SetTarget(float? value, DataValueCollectionBase<DataValueBase> root = null)
		{
			if (Identifier == PropertyIdentifier.Empty)
			{
				throw new InvalidOperationException();
			}

			var currentProperty = root == null ? ParentCollection.GetOrCreateCurrentProperty<ScaleTolerance>(this, Identifier) : ParentCollection.GetOrCreateCurrentProperty<ScaleTolerance>(this, Identifier, root);
			currentProperty.Target = value;
			if (value == null && IsEmptyProperty(currentProperty))
			{
				if (root != null)
				{
					ClearCurrent(root);
				}
				else
				{
					ClearCurrent();
				}
			}
			if (HasPropertyChangedHandler)
			{
				RaisePropertyChanged("Target");
			}
			if (root != null)
			{
				OnPropertyChanged("Target", root);
			}
			else
			{
				OnPropertyChanged("Target");
			}
		}

		public virtual float? MinWarning
		{
			get
			{
				if (Identifier == PropertyIdentifier.Empty)
				{
					return null;
				}
				// While the resolved IsSymmetric is true, the min getters return null whatever is
				// stored, so symmetric tolerances expose only max values.
				if (IsSymmetric != null && IsSymmetric.Value)
				{
					return null;
				}
				var currentProperty = ParentCollection.GetBackProperty<ScaleTolerance>(MinWarningPropertyIdentifier);
				if (currentProperty == null)
				{
					ModelGuard.LogReturnDefaultValue(this);
					return ReturnDefaultValue?.MinWarning;
				}
				return currentProperty.MinWarning;
			}
			set
			{
				if (Identifier == PropertyIdentifier.Empty)
				{
					throw new InvalidOperationException();
				}
				// While symmetric, this refuses any non-null value that NumberRange.IsFloatNull
				// does not flag. Null and values IsFloatNull flags still pass, so clearing always
				// works.
				if ((value != null && !NumberRange.IsFloatNull(value)) && IsSymmetric != null && IsSymmetric.Value)
				{
					throw new InvalidOperationException("Tolerance is symmetric.");
				}
				if (MinValueAllowed != null && value < MinValueAllowed)
				{
					throw new ArgumentOutOfRangeException();
				}
				if (MaxValueAllowed != null && value > MaxValueAllowed)
				{
					throw new ArgumentOutOfRangeException();
				}
				ParentCollection.GetOrCreateCurrentProperty<ScaleTolerance>(this, Identifier).MinWarning = value;
				OnPropertyChanged("MinWarning");
			}
		}

		public virtual float? MinFailed
		{
			get
			{
				if (Identifier == PropertyIdentifier.Empty)
				{
					return null;
				}
				if (IsSymmetric != null && IsSymmetric.Value)
				{
					return null;
				}
				var currentProperty = ParentCollection.GetBackProperty<ScaleTolerance>(MinFailedPropertyIdentifier);
				if (currentProperty == null)
				{
					ModelGuard.LogReturnDefaultValue(this);
					return ReturnDefaultValue?.MinFailed;
				}
				return currentProperty.MinFailed;
			}
			set { SetMinFailed(value, null); }
		}

		public void SetMinFailed(float? value, DataValueCollectionBase<DataValueBase> root)
		{
			if (Identifier == PropertyIdentifier.Empty)
			{
				throw new InvalidOperationException();
			}

			// This is the same symmetric rule as the MinWarning setter, applied before the range
			// check, so a symmetric tolerance throws InvalidOperationException even for an
			// out-of-range value.
			if ((value != null && !NumberRange.IsFloatNull(value)) && IsSymmetric != null && IsSymmetric.Value)
			{
				throw new InvalidOperationException("Tolerance is symmetric.");
			}
			if (MinValueAllowed != null && value < MinValueAllowed)
			{
				throw new ArgumentOutOfRangeException();
			}
			if (MaxValueAllowed != null && value > MaxValueAllowed)
			{
				throw new ArgumentOutOfRangeException();
			}

			var currentProperty = root == null ? ParentCollection.GetOrCreateCurrentProperty<ScaleTolerance>(this, Identifier) : ParentCollection.GetOrCreateCurrentProperty<ScaleTolerance>(this, Identifier, root);
			currentProperty.MinFailed = value;
			if (value == null && IsEmptyProperty(currentProperty))
			{
				if (root != null)
				{
					ClearCurrent(root);
				}
				else
				{
					ClearCurrent();
				}
			}
			if (HasPropertyChangedHandler)
			{
				RaisePropertyChanged("MinFailed");
			}
			if (root != null)
			{
				OnPropertyChanged("MinFailed", root);
			}
			else
			{
				OnPropertyChanged("MinFailed");
			}
		}

		public virtual bool? IsSymmetric
		{
			get
			{
				if (Identifier == PropertyIdentifier.Empty)
				{
					return null;
				}
				var currentProperty = ParentCollection.GetBackProperty<ScaleTolerance>(IsSymmetricPropertyIdentifier);
				if (currentProperty == null)
				{
					ModelGuard.LogReturnDefaultValue(this);
					return ReturnDefaultValue?.IsSymmetric;
				}
				return currentProperty.IsSymmetric;
			}
			set { SetIsSymmetric(value, null); }
		}

		/// <summary>
		/// Defaults syncMinValues to true, so the plain IsSymmetric setter always syncs the min
		/// values.
		/// </summary>
		public void SetIsSymmetric(bool? value, DataValueCollectionBase<DataValueBase> root = null)
		{
			SetIsSymmetric(value, true, root);
		}

		/// <summary>
		/// With syncMinValues set, switching to false mirrors the resolved max values into the
		/// record as negatives: MaxFailed 2.5 and MaxWarning null give MinFailed -2.5 and
		/// MinWarning null. Switching to true clears both min fields, and null leaves them alone.
		/// Target and both min names are raised too, because the min getters depend on the flag.
		/// The record is not cleared here even if it ends up empty.
		/// </summary>
		public void SetIsSymmetric(bool? value, bool syncMinValues, DataValueCollectionBase<DataValueBase> root = null)
		{
			if (Identifier == PropertyIdentifier.Empty)
			{
				throw new InvalidOperationException();
			}

			var currentProperty = root == null ? ParentCollection.GetOrCreateCurrentProperty<ScaleTolerance>(this, Identifier) : ParentCollection.GetOrCreateCurrentProperty<ScaleTolerance>(this, Identifier, root);
			currentProperty.IsSymmetric = value;

			if (syncMinValues && value != null && value.Value == false)
			{
				currentProperty.MinFailed = MaxFailed != null ? -MaxFailed.Value : (float?)null;
				currentProperty.MinWarning = MaxWarning != null ? -MaxWarning.Value : (float?)null;
			}
			if (syncMinValues && value != null && value.Value == true)
			{
				currentProperty.MinFailed = null;
				currentProperty.MinWarning = null;
			}

			if (HasPropertyChangedHandler)
			{
				RaisePropertyChanged("Target");
				RaisePropertyChanged("MinFailed");
				RaisePropertyChanged("MinWarning");
				RaisePropertyChanged("IsSymmetric");
			}
			if (root != null)
			{
				OnPropertyChanged("IsSymmetric", root);
			}
			else
			{
				OnPropertyChanged("IsSymmetric");
			}
		}

		/// <summary>
		/// For null or true this clears both min fields of the given record. For false it leaves
		/// them as they are.
		/// </summary>
		protected virtual void OnSetSymmetricValues(ScaleTolerance currentProperty, bool? value)
		{
			if (value == null || value == true)
			{
				currentProperty.MinFailed = null;
				currentProperty.MinWarning = null;
			}
		}

		public virtual ScaleToleranceMode? Mode
		{
			get
			{
				if (Identifier == PropertyIdentifier.Empty)
				{
					return null;
				}
				var currentProperty = ParentCollection.GetBackProperty<ScaleTolerance>(ModePropertyIdentifier);
				if (currentProperty == null)
				{
					ModelGuard.LogReturnDefaultValue(this);
					return ReturnDefaultValue?.Mode;
				}
				return currentProperty.Mode;
			}
			set
			{
				if (Identifier == PropertyIdentifier.Empty)
				{
					throw new InvalidOperationException();
				}
				ParentCollection.GetOrCreateCurrentProperty<ScaleTolerance>(this, Identifier).Mode = value;
				OnPropertyChanged("Mode");
			}
		}

		public virtual float? Factor
		{
			get
			{
				if (Identifier == PropertyIdentifier.Empty)
				{
					return null;
				}
				var currentProperty = ParentCollection.GetBackProperty<ScaleTolerance>(FactorPropertyIdentifier);
				if (currentProperty == null)
				{
					ModelGuard.LogReturnDefaultValue(this);
					return ReturnDefaultValue?.Factor;
				}
				return currentProperty.Factor;
			}
			set
			{
				if (Identifier == PropertyIdentifier.Empty)
				{
					throw new InvalidOperationException();
				}
				ParentCollection.GetOrCreateCurrentProperty<ScaleTolerance>(this, Identifier).Factor = value;
				OnPropertyChanged("Factor");
			}
		}

		/// <summary>
		/// Copies the raw fields of one record, without resolution or defaults. It does nothing if
		/// either side is null. With dropNullFloat, float values that IsFloatNull flags become
		/// null. IsSymmetric and Mode are copied unchanged.
		/// </summary>
		public static void Copy(ScaleTolerance source, ScaleTolerance target, bool dropNullFloat)
		{
			if (source == null || target == null)
			{
				return;
			}

			target.MaxFailed = CopyValue(source.MaxFailed, dropNullFloat);
			target.MaxWarning = CopyValue(source.MaxWarning, dropNullFloat);
			target.Target = CopyValue(source.Target, dropNullFloat);
			target.MinWarning = CopyValue(source.MinWarning, dropNullFloat);
			target.MinFailed = CopyValue(source.MinFailed, dropNullFloat);
			target.IsSymmetric = source.IsSymmetric;
			target.Mode = source.Mode;
			target.Factor = CopyValue(source.Factor, dropNullFloat);
		}

		/// <summary>
		/// Unlike Copy, this reads the resolved getters, including default fallback. The min values
		/// therefore come out null whenever the tolerance is symmetric.
		/// </summary>
		public void CopyTo(ScaleTolerance target, bool dropNullFloat)
		{
			if (target == null)
			{
				return;
			}

			target.MaxFailed = CopyValue(MaxFailed, dropNullFloat);
			target.MaxWarning = CopyValue(MaxWarning, dropNullFloat);
			target.Target = CopyValue(Target, dropNullFloat);
			target.MinWarning = CopyValue(MinWarning, dropNullFloat);
			target.MinFailed = CopyValue(MinFailed, dropNullFloat);
			target.IsSymmetric = IsSymmetric;
			target.Mode = Mode;
			target.Factor = CopyValue(Factor, dropNullFloat);
		}

		/// <summary>
		/// Raises every field name at once, as OnSetDefault needs after replacing a whole record.
		/// </summary>
		public virtual void RaisePropertyChanged()
		{
			if (!HasPropertyChangedHandler)
			{
				return;
			}
			RaisePropertyChanged("MaxFailed");
			RaisePropertyChanged("MaxWarning");
			RaisePropertyChanged("Target");
			RaisePropertyChanged("MinWarning");
			RaisePropertyChanged("MinFailed");
			RaisePropertyChanged("IsSymmetric");
			RaisePropertyChanged("Mode");
			RaisePropertyChanged("Factor");
		}

		protected override DataValueBase CreatePropertyInternal()
		{
			return new ScaleTolerance();
		}

		/// <summary>
		/// Writes the resolved tolerance into the given record. Only the Merge type drops values
		/// that IsFloatNull flags; every other merge type keeps them.
		/// </summary>
		protected override void OnMerge(DataValueBase property, StandardFascadeMergeType type)
		{
			var tolerance = (ScaleTolerance)property;
			CopyTo(tolerance, type == StandardFascadeMergeType.Merge);
		}

		/// <summary>
		/// Returns false and leaves the record untouched when there is no default. Otherwise it
		/// copies the raw default, keeping values that IsFloatNull flags.
		/// </summary>
		protected override bool OnSetDefault(DataValueBase property)
		{
			if (DefaultValue == null)
			{
				return false;
			}
			var tolerance = (ScaleTolerance)property;
			Copy(DefaultValue, tolerance, false);
			RaisePropertyChanged();
			return true;
		}

		/// <summary>
		/// A null record counts as empty. Otherwise the record is empty only when all eight fields
		/// are null, which is the condition the Set methods use to clear it.
		/// </summary>
		private bool IsEmptyProperty(ScaleTolerance currentProperty)
		{
			if (currentProperty == null)
			{
				return true;
			}
			if (currentProperty.MaxFailed == null &&
				currentProperty.MaxWarning == null &&
				currentProperty.Target == null &&
				currentProperty.MinWarning == null &&
				currentProperty.MinFailed == null &&
				currentProperty.Mode == null &&
				currentProperty.IsSymmetric == null &&
				currentProperty.Factor == null
			)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns null only when dropNullFloat is set and IsFloatNull flags the value. Null input
		/// comes back as null, and all other values are returned unchanged.
		/// </summary>
		private static float? CopyValue(float? value, bool dropNullFloat)
		{
			if (dropNullFloat && value != null && NumberRange.IsFloatNull(value.Value))
			{
				return null;
			}
			return value;
		}
	}

	/// <summary>
	/// The setter does nothing when the value is unchanged. Otherwise it first saves the Lab, Lch,
	/// xyY and XYZ tolerance values, then runs Changing, the base assignment, Changed and the
	/// fascade notification in that order. Last, it writes each saved value onto whatever objects
	/// ToleranceSettings holds afterwards, where both the object and the saved value exist. The
	/// Root cast throws if the root is not a StandardFascade.
	/// </summary>
	public class InheritancePropertySpectroGuideToleranceMethode : InheritancePropertyEnum
	{
		public InheritancePropertySpectroGuideToleranceMethode(InheritancePropertyCollection parentCollection, PropertyIdentifier identifier, UserTypeValue defaultValue)
			: base(parentCollection, identifier, SpectroGuideToleranceMethodeEnum.Instance, defaultValue)
		{
		}

		public override UserTypeValue Value
		{
			get { return base.Value; }
			set
			{
				if (base.Value == value)
				{
					return;
				}

				var fascade = (StandardFascade)ParentCollection.Root;
				var valueLab = fascade.SpectroGuideSettings.ToleranceSettings?.Lab?.Value;
				var valueLch = fascade.SpectroGuideSettings.ToleranceSettings?.Lch?.Value;
				var valuexyY = fascade.SpectroGuideSettings.ToleranceSettings?.xyY?.Value;
				var valueXYZ = fascade.SpectroGuideSettings.ToleranceSettings?.XYZ?.Value;
				fascade.SpectroGuideSettings.OnToleranceMethodeChanging(value);
				base.Value = value;
				fascade.SpectroGuideSettings.OnToleranceMethodeChanged(value);
				fascade.OnPropertyChanged(StandardFascadeChangeGuids.SpectroGuideToleranceMethodChanged);
				var toleranceSettings = fascade.SpectroGuideSettings.ToleranceSettings; 
				if (toleranceSettings.Lab != null && valueLab != null)
				{
					toleranceSettings.Lab.Value = valueLab.Value;
				}
				if (toleranceSettings.Lch != null && valueLch != null)
				{
					toleranceSettings.Lch.Value = valueLch.Value;
				}
				if (toleranceSettings.xyY != null && valuexyY != null)
				{
					toleranceSettings.xyY.Value = valuexyY.Value;
				}
				if (toleranceSettings.XYZ != null && valueXYZ != null)
				{
					toleranceSettings.XYZ.Value = valueXYZ.Value;
				}
			}
		}
	}


	/// <summary>
	/// The getter returns DefaultValue when the collection finds no string record. Assigning null
	/// clears the current record, which is created first and then removed, instead of storing a
	/// null.
	/// </summary>
	public class InheritancePropertyString : InheritanceProperty
	{
		public string DefaultValue { get; private set; }

		public InheritancePropertyString(InheritancePropertyCollection parentCollection, PropertyIdentifier identifier, string defaultValue = null)
			: base(parentCollection, identifier)
		{
			DefaultValue = defaultValue;
		}

		public string Value
		{
			get
			{
				var dataValue = ParentCollection.GetBackProperty<DataValueString>(Identifier);
				if (dataValue == null)
				{
					return DefaultValue;
				}
				return dataValue.Value;
			}
			set
			{
				var dataValue = ParentCollection.GetOrCreateCurrentProperty<DataValueString>(this, Identifier);
				if (value == null)
				{
					ClearCurrent();
				}
				else
				{
					dataValue.Value = value;
				}
				OnPropertyChanged("Value");
			}
		}

		protected override DataValueBase CreatePropertyInternal()
		{
			return new DataValueString();
		}

		/// <summary>
		/// Writes the resolved value, which may come from DefaultValue, into the record.
		/// </summary>
		protected override void OnMerge(DataValueBase property, StandardFascadeMergeType type)
		{
			var dataValue = (DataValueString)property;
			dataValue.Value = Value;
		}

		/// <summary>
		/// Always reports success, even when DefaultValue is null and null is stored.
		/// </summary>
		protected override bool OnSetDefault(DataValueBase property)
		{
			var dataValue = (DataValueString)property;
			dataValue.Value = DefaultValue;
			return true;
		}
	}

	/// <summary>
	/// The setter does nothing when the value is unchanged. Otherwise it saves the current
	/// ToleranceSubMethode value before the assignment, so OnToleranceMethodeChanged receives the
	/// sub-method that was in effect before the change.
	/// </summary>
	public class InheritancePropertyToleranceMethode : InheritancePropertyEnum
	{
		public InheritancePropertyToleranceMethode(InheritancePropertyCollection parentCollection, PropertyIdentifier identifier, UserTypeValue defaultValue)
			: base(parentCollection, identifier, ToleranceMethodeEnum.Instance, defaultValue)
		{
		}

		public override UserTypeValue Value
		{
			get { return base.Value; }
			set
			{
				if (base.Value == value)
				{
					return;
				}
				var fascade = (StandardFascade)ParentCollection.Root;
				var valueToleranceSubMethode = fascade.ToleranceSettings?.ToleranceSubMethode?.Value;
				fascade.OnToleranceMethodeChanging(value);
				base.Value = value;
				fascade.OnToleranceMethodeChanged(value, valueToleranceSubMethode);
				fascade.OnPropertyChanged(StandardFascadeChangeGuids.ToleranceMethodChanged);
			}
		}
	}
}
