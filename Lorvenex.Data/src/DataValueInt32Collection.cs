/*
 * A DataValueCollectionBase of DataValueInt32 items that adds nothing; both constructors only
 * forward to the base.
 */
namespace Lorvenex.Data
{
    public class DataValueInt32Collection : DataValueCollectionBase<DataValueInt32>
    {
        public DataValueInt32Collection()
        {
        }

        public DataValueInt32Collection(int id)
            : base(id)
        {
        }
    }
}
