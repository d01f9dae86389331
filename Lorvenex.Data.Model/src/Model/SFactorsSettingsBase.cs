/*
 * Base for settings that control automatic S-factor calculation, holding an inherited
 * AutoCalcSFactors flag and an edit mode that derived classes implement. IsEdit is true for group
 * fascades, and otherwise true when the current collection holds its own AutoCalcSFactors value.
 * Setting IsEdit calls BeginEdit or EndEdit and then raises change notifications. The flag is a
 * private bool subclass whose setter stores the value and then calls back through
 * ISFactorsSettings into the abstract OnAutoCalcSFactorsChanged.
 */
namespace Lorvenex.Data.Model
{
	using System;

	public abstract class SFactorsSettingsBase : InheritanceFascadeBase, ISFactorsSettings
	{
		protected abstract System.Guid AutoCalcSFactorsChangedGuid { get; }

		protected abstract void EndEdit(bool value);

		protected abstract void BeginEdit(bool value);

		public StandardFascade StandardFascade { get; private set; }
		public InheritancePropertyBool AutoCalcSFactors { get; protected set; }
		public SFactorsSettingsAutoCalcSource AutoCalcSFactorsSource { get; protected set; }
		public InheritancePropertyCollection PropertyCollection { get; private set; }

		public virtual bool IsEdit
		{
			get
			{
				// Group fascades always report editing and ignore writes, so BeginEdit and EndEdit
				// are never called for them.
				if (StandardFascade.StandardFascadeType == StandardFascadeType.Group)
					return true;

				return PropertyCollection.FindCurrentProperty(this.AutoCalcSFactors.Identifier) != null;
			}
			set
			{
				if (StandardFascade.StandardFascadeType == StandardFascadeType.Group)
					return;

				// An unchanged value returns early, so the hooks and notifications run only on a
				// real transition.
				if (value == IsEdit)
					return;

				if (value)
					BeginEdit(value);
				else
					EndEdit(value);

				this.RaisePropertyChanged("IsEdit");
				StandardFascade.OnPropertyChanged(AutoCalcSFactorsChangedGuid);
			}
		}

		public abstract bool CanCalcSFactors { get; }

		protected SFactorsSettingsBase(StandardFascade standardFascade, InheritanceFascadeBase parent, InheritancePropertyCollection propertyCollection, bool autoCalcDefault = true)
			: base(parent)
		{
			// The parent is checked after base(parent) has already received it.
			if (parent == null)
				throw new ArgumentNullException("parent");
			this.PropertyCollection = propertyCollection ?? throw new ArgumentNullException("propertyCollection");
			this.StandardFascade = standardFascade ?? throw new ArgumentNullException("standardFascade");
			AutoCalcSFactors = AddProp(new NotifyInheritancePropertyBool(this, PropertyCollection, new PropertyIdentifier(NumberRange.Id_AutoCalcSFactors), autoCalcDefault));
		}

		public abstract void CalcSFactors(MeasureValue value);

		private class NotifyInheritancePropertyBool : InheritancePropertyBool
		{
			private readonly ISFactorsSettings parent;

			public NotifyInheritancePropertyBool(ISFactorsSettings parent, InheritancePropertyCollection parentCollection, PropertyIdentifier identifier, bool defaultValue)
				: base(parentCollection, identifier, defaultValue)
			{
				this.parent = parent;
			}

			public override bool Value
			{
				get
				{
					return base.Value;
				}
				set
				{
					base.Value = value;

					// The callback fires on every assignment, even when the value is unchanged,
					// since no comparison is made here.
					parent?.OnAutoCalcSFactorsChanged();
				}
			}
		}

		void ISFactorsSettings.OnAutoCalcSFactorsChanged()
		{
			OnAutoCalcSFactorsChanged();
		}

		protected abstract void OnAutoCalcSFactorsChanged();
	}
}
