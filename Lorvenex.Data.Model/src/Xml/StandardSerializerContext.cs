/*
 * Holds one Standard, passed to the constructor and exposed as Group, which only this class can
 * set.
 */
namespace Lorvenex.Data.Xml
{
    public class StandardSerializerContext
    {

        public Standard Group
        {
            get;
            private set;
        }

        public StandardSerializerContext(Standard group)
        {
            this.Group = group;
        }
    }
}
