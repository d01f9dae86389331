using System.Reflection;

namespace This.Prototyping
{
    /// <summary>
    /// Registered in the container to create the sketch property of a reflected property; null
    /// leaves it to the next factory or to the built-in kinds.
    /// </summary>
    public interface ISketchPropertyFactory
    {
        SketchProperty Create(object source, SketchPropertyAttribute attribute, PropertyInfo info, bool expandLocalProperty);
    }
}
