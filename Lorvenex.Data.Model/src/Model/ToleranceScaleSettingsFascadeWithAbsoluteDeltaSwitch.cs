/*
 * Adds two inherited bool switches to a tolerance scale: ShowAbsolute, which defaults to true, and
 * ShowDelta, which defaults to false. Both are stored in the scale's own property collection.
 * CanAddDeltaOrAbsolute is only stored here for callers to read.
 */
using Lorvenex.Data;
using Lorvenex.Data.Model;
using Lorvenex.Properties;

namespace Lorvenex.Data.Model
{
    public class ToleranceScaleSettingsFascadeWithAbsoluteDeltaSwitch : ToleranceScaleSettingsFascade
    {
        public ToleranceScaleSettingsFascadeWithAbsoluteDeltaSwitch(InheritanceFascadeRoot root, ToleranceSettingsFascade parent, NumberRange.NumberRangeId id, bool canAddDeltaOrAbsolute) : base(root, parent, id)
        {
            CanAddDeltaOrAbsolute = canAddDeltaOrAbsolute;

            ShowAbsolute = AddProp(new InheritancePropertyBool(PropertyCollection, new PropertyIdentifier(NumberRange.Id_ScaleShowAbsolute), true));
            ShowDelta = AddProp(new InheritancePropertyBool(PropertyCollection, new PropertyIdentifier(NumberRange.Id_ScaleShowDelta), false));
        }

        public bool CanAddDeltaOrAbsolute { get; }

        public InheritancePropertyBool ShowDelta { get; }
        public InheritancePropertyBool ShowAbsolute { get; }

    }
}
