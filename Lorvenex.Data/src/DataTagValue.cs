namespace Lorvenex.Data
{
    /// <summary>
    /// A string value that also names the catalog it is taken from.
    /// </summary>
    public class DataTagValue : DataValueString
    {
        private string catalog;

        public DataTagValue()
        {
        }

        public DataTagValue(int id)
            : base(id)
        {
        }

        public string Catalog
        {
            get { return catalog; }
            set { SetProperty(value, out catalog, nameof(Catalog)); }
        }
    }
}
