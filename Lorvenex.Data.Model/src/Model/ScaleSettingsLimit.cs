/*
 * Adds a pass/fail flag and a scale tolerance limit to scale settings built on the standard
 * fascade's root collection, with both properties inherited through the base collection. Each
 * change to the enabled state is reported to the parent when the parent implements
 * IScaleSettingsLimitParent.
 */
namespace Lorvenex.Data.Model
{
	public class ScaleSettingsLimit : ScaleSettingsFascade
	{
		private IScaleSettingsLimitParent limitParent;

		public InheritancePropertyScaleTolerance Limit { get; private set; }

		public bool DefaultPassFail { get; private set; }
		public ScaleTolerance DefaultLimit { get; private set; }

		public InheritancePropertyBool PassFail { get; private set; }

		public ScaleSettingsLimit(StandardFascade standardFascade,
			InheritanceFascadeBase parent,
			 string caption,
			PropertyCollectionIdentifier collectionIdentifier,
			ScaleTolerance defaultLimit,
			bool defaultEnabled,
			bool defaultPassFail = true)
			: base(standardFascade,
			parent,
			standardFascade.RootCollection,
			 collectionIdentifier,
			 defaultEnabled)
		{
			// limitParent stays null for other parent types, and OnIsEnabledChanged then skips the
			// callback.
			limitParent = parent as IScaleSettingsLimitParent;

			Caption = caption;

			DefaultPassFail = defaultPassFail;
			DefaultLimit = defaultLimit;

			PassFail = this.AddProp(
				new InheritancePropertyBool(PropertyCollection, new PropertyIdentifier(NumberRange.Id_ScalePassFail), DefaultPassFail)
				);
			// The pass/fail property shows the same caption given to this fascade.
			PassFail.Caption = caption;

			Limit = this.AddProp(new InheritancePropertyScaleTolerance(PropertyCollection,
				new PropertyIdentifier(NumberRange.Id_ScaleLimit), defaultLimit, true, true, true, true, false));
		}

		protected override void OnIsEnabledChanged()
		{
			base.OnIsEnabledChanged();

			if (limitParent != null)
				limitParent.OnLimitChanged(this);
		}

		internal override void MakeDefault()
		{
			base.MakeDefault();

		}
	}
}
