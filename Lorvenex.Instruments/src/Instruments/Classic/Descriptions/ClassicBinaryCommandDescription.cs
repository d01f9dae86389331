/*
 * Base types for binary command descriptions, which only pair an integer command id with a name;
 * the generic subclass adds a return-type parameter but no further members.
 */
namespace Lorvenex.Instruments.Classic.Descriptions
{
    public abstract class ClassicBinaryCommandDescription<TReturn>
        : ClassicBinaryCommandDescription
    {
        protected ClassicBinaryCommandDescription(int commandId, string name)
            : base(commandId, name)
        {
        }
    }

    public abstract class ClassicBinaryCommandDescription
    {
        protected ClassicBinaryCommandDescription(int commandId, string name)
        {
            CommandId = commandId;
            Name = name;
        }

        public string Name { get; }

        public int CommandId { get; }
    }
}
