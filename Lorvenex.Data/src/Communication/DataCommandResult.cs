namespace Lorvenex.Data.Communication
{
    /// <summary>
    /// An instrument's answer to a command (written as CommandResult): Data on success, Error
    /// with a non-zero code on failure.
    /// </summary>
    public class DataCommandResult : DataCommandBase
    {
        public DataCommandResult(int id)
            : base(id)
        {
        }

        public DataCommandResult(int id, string name)
            : base(id, name)
        {
        }

        public DataCommandResult(int id, int sourceId, int destinationId, string name)
            : base(id, sourceId, destinationId, name)
        {
        }
    }
}
