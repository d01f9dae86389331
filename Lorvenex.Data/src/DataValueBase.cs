/*
 * Holds the identity shared by every data value and sends each change through SetProperty. The Id
 * and Name setters call the virtual ValidateId and ValidateName hooks before the field changes, so
 * an override runs first. Both hooks do nothing here.
 */
namespace Lorvenex.Data
{
    /// <summary>
    /// Base of every data value: an optional numeric id, a name and a description.
    /// </summary>
    public abstract class DataValueBase : NotifyPropertyChanged
    {
        private int? id;
        private string name;
        private string description;

        protected DataValueBase()
        {
        }

        /// <summary>
        /// Stores the id directly, so ValidateId is not called for an id given to the constructor.
        /// </summary>
        protected DataValueBase(int id)
        {
            this.id = id;
        }

        public int? Id
        {
            get { return id; }
            set
            {
                ValidateId(value);
                SetProperty(value, out id, nameof(Id));
            }
        }

        /// <summary>
        /// Setting the name runs ValidateName first; SetNameUnsafe skips that check.
        /// </summary>
        public string Name
        {
            get { return name; }
            set
            {
                ValidateName(value);
                SetProperty(value, out name, nameof(Name));
            }
        }

        public string Description
        {
            get { return description; }
            set { SetProperty(value, out description, nameof(Description)); }
        }

        /// <summary>
        /// DataValueCollection calls this to name the items it creates for a name lookup.
        /// </summary>
        public void SetNameUnsafe(string value)
        {
            SetProperty(value, out name, nameof(Name));
        }

        protected virtual void ValidateId(int? value)
        {
        }

        protected virtual void ValidateName(string value)
        {
        }

        public override string ToString()
        {
            // Uses the short type name; a null Id or Name prints as empty text, for example
            // "DataValueBool {Id=;Name=}".
            return string.Format("{0} {{Id={1};Name={2}}}", GetType().Name, Id, Name);
        }
    }
}
