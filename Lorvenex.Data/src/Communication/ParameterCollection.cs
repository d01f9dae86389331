/*
 * Groups data values as parameters, either empty, keyed by an id, or filled from the values passed
 * in.
 */
namespace Lorvenex.Data.Communication
{
    public class ParameterCollection : DataValueCollection
    {
        public ParameterCollection()
        { }

        public ParameterCollection(params DataValueBase[] parameter)
        {
            // An explicit null argument arrives as a null array and is ignored. A call with no
            // arguments gives an empty array.
            if (parameter != null)
            {
                Items.AddRange(parameter);
            }
        }

        public ParameterCollection(int id)
            : base(id)
        { }
    }
}
