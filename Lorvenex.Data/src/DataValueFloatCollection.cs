using System.Linq;

namespace Lorvenex.Data
{
    public class DataValueFloatCollection : DataValueCollectionBase<DataValueFloat>
    {
        public DataValueFloatCollection()
        {
        }

        public DataValueFloatCollection(int id)
            : base(id)
        {
        }

        /// <summary>
        /// The values of the items, in item order.
        /// </summary>
        public float[] GetValues()
        {
            return Items.Select(i => i.Value).ToArray();
        }
    }
}
