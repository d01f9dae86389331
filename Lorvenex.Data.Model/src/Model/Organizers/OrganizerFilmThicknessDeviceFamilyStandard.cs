/*
 * Family-level standard for film thickness devices. It owns a child property collection under the
 * family settings' collection, which accepts only Standard items and creates new ones through
 * StandardOperations. That collection stores an Interrupt flag and FilmThicknessSettings. Making
 * the standard default also activates the ThicknessMic value.
 */
using Lorvenex.Data.Model.FilmThickness;
using Lorvenex.Properties;

namespace Lorvenex.Data.Model.Organizers
{
    public class OrganizerFilmThicknessDeviceFamilyStandard : InheritanceFascadeBase
    {
        public InheritancePropertyBool Interrupt { get; private set; }

        public FilmThicknessSettings FilmThicknessSettings { get; private set; }
        public InheritancePropertyCollection PropertyCollection { get; protected set; }

        public OrganizerFilmThicknessDeviceFamilyStandard(OrganizerFascade root, OrganizerFilmThicknessDeviceFamilySettings parent)
            : base(parent)
        {
            // The collection has to exist first, because Interrupt and FilmThicknessSettings below
            // are created inside it.
            PropertyCollection = AddCollection(new InheritancePropertyCollection(root, parent.PropertyCollection, new PropertyCollectionIdentifier(IsCollection, this.CreateCollection, NumberRangeResources.OrganizerCloudRunnerDeviceFamilyStandard_Description), this));
            Interrupt = AddProp(new InheritancePropertyBool(this, PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardAdvancedInterrupt), false));
            
            FilmThicknessSettings = Add(new FilmThicknessSettings(root, this, PropertyCollection, false));
        }

        internal override void MakeDefault()
        {
            // Base defaults are applied before ThicknessMic is activated.
            base.MakeDefault();
            
            FilmThicknessSettings.ThicknessMic.Activate();
        }

        /// <summary>
        /// Accepts a collection only if it is a Standard; other types and null give false.
        /// </summary>
        private bool IsCollection(DataValueCollectionBase<DataValueBase> collection)
        {
            if (!(collection is Standard))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Ignores the identifier and returns whatever StandardOperations.CreateStandard produces.
        /// </summary>
        private DataValueCollectionBase<DataValueBase> CreateCollection(PropertyCollectionIdentifier identifier)
        {
            return StandardOperations.CreateStandard();
        }
    }
}
