/*
 * Models a command as a data value collection that also carries optional source and destination
 * ids, a payload value and an error. It overrides the id check so that a command must have some id
 * value.
 */
using Lorvenex.Internal;
using Lorvenex.Data.Validation;

namespace Lorvenex.Data.Communication
{
    public class DataCommandBase : DataValueCollection
    {
        private int? sourceId;
        private int? destinationId;
        private DataValueBase data;
        private DataCommandError error;

        public DataCommandBase(int id)
            : base(id)
        { }

        public DataCommandBase(int id, string name)
            : base(id)
        {
            Name = name;
        }

        /// <summary>
        /// Chains through the (id, name) constructor and then assigns the id fields directly, so
        /// SetProperty is bypassed during construction.
        /// </summary>
        public DataCommandBase(int id, int sourceId, int destinationId, string name)
            : this(id, name)
        {
            this.sourceId = sourceId;
            this.destinationId = destinationId;
        }

        /// <summary>
        /// The setters pass the backing field as an out argument, so SetProperty always assigns it
        /// unless it throws.
        /// </summary>
        public int? SourceId
        {
            get { return sourceId; }
            set { SetProperty(value, out sourceId, nameof(SourceId)); }
        }

        public int? DestinationId
        {
            get { return destinationId; }
            set { SetProperty(value, out destinationId, nameof(DestinationId)); }
        }

        public DataValueBase Data
        {
            get { return data; }
            set { SetProperty(value, out data, nameof(Data)); }
        }

        public DataCommandError Error
        {
            get { return error; }
            set { SetProperty(value, out error, nameof(Error)); }
        }

        /// <summary>
        /// Accepts any id that has a value, including zero or a negative number; only a missing id
        /// is rejected.
        /// </summary>
        protected override void ValidateId(int? id)
        {
            if (!id.HasValue)
            {
                throw new ValidationException("Missing valid command id.");
            }
        }
    }
}
