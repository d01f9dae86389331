/*
 * Wrapper for simple scalar and enum properties that adds nothing to SketchProperty's binding
 * behavior.
 */
using System.Reflection;

namespace This.Prototyping
{
    public class SketchTextProperty : SketchProperty
    {
        public SketchTextProperty(object source, object header, PropertyInfo propertyInfo)
            : base(source, header, propertyInfo)
        { }
    }
}
