/*
 * Wraps an inheritance collection of ScaleSettings items and exposes an inherited IsEnabled flag
 * over it. A read walks the current collection and its ancestors and takes the first ScaleSettings
 * with an explicit value, falling back to false. A write stores the value on the current
 * collection, then notifies the root, then property listeners, then the OnIsEnabledChanged hook.
 * MakeDefault reapplies the constructor default, and merging copies the resolved flag only when
 * some level sets it.
 */
namespace Lorvenex.Data.Model
{
	using System;
	using System.Linq;

	public class ScaleSettingsFascade : InheritanceFascadeBase
	{
		public bool defaultEnabled;

		public InheritancePropertyCollection PropertyCollection { get; protected set; }

		public InheritanceFascadeRoot Root { get; private set; }

		public ScaleSettingsFascade(InheritanceFascadeRoot root, InheritanceFascadeBase parent, InheritancePropertyCollection parentCollection, PropertyCollectionIdentifier identifier, bool defaultEnabled = true)
			: base(parent)
		{
			this.defaultEnabled = defaultEnabled;

			Root = root;
			PropertyCollection = AddCollection(new InheritancePropertyCollection(root, parentCollection, identifier, this, CreateCollection));
		}

		public bool IsEnabled
		{
			get
			{
				var prop = (from a in
							 (from a in PropertyCollection.AncestorWithCurrentCollections
							  where a is ScaleSettings
							  select a).Cast<ScaleSettings>()
						 where a.IsEnabled != null
						 select a).FirstOrDefault();

				// When no level has an explicit value the result is false, whatever defaultEnabled
				// holds.
				if (prop == null)
					return false;

				ModelGuard.LogReturnDefaultValue(this, "IsEnabled");

				return prop.IsEnabled.Value;
			}
			set
			{
				// get the current collection
				var current = PropertyCollection.GetCurrentCollection(true) as ScaleSettings;
				// If the current collection is not a ScaleSettings, the write is dropped without
				// any notification.
				if (current == null)
					return;

				// The old resolved value is captured before the write so that the root
				// notification can report it.
				var oldValue = IsEnabled;

				current.IsEnabled = value;
				Root.OnPropertyChanged(this, PropertyCollection, "IsEnabled", oldValue);
				RaisePropertyChanged("IsEnabled");
				OnIsEnabledChanged();
			}
		}

		protected void RemoveIsEnabled()
		{
			var current = PropertyCollection.GetCurrentCollection(false) as ScaleSettings;

			// Clearing to null makes the flag resolve from ancestors again.
			if (current != null)
				current.IsEnabled = null;
		}

		protected virtual void OnIsEnabledChanged()
		{
		
		}

		internal override void MakeDefault()
		{
			base.MakeDefault();

			IsEnabled = defaultEnabled;
		}

		protected override void MergeProperties(Standard standard, StandardFascadeMergeType type, StandardFascadeMergeOptions options)
		{
			base.MergeProperties(standard, type, options);

			// A merge only writes when some level holds an explicit value, so an entirely
			// inherited default is not materialised.
			if (PropertyCollection.AncestorWithCurrentCollections.OfType<ScaleSettings>().Any(a => a.IsEnabled != null))
			{
				var col = PropertyCollection.GetMergeCollection(standard, options) as ScaleSettings;
				if (col == null)
					throw new System.InvalidOperationException("Missing merge collection");


				col.IsEnabled = IsEnabled;
			}
		}

		private DataValueCollectionBase<DataValueBase> CreateCollection(PropertyCollectionIdentifier identifier)
		{
			return new ScaleSettings(null);
		}
	}
}
