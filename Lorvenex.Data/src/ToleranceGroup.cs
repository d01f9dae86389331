using System;

namespace Lorvenex.Data
{
    /// <summary>
    /// The tolerance groups a measure value can belong to. No file of the project gives their
    /// guids: None is Guid.Empty, Horizontal and Vertical take the fixed guids ...0001 and ...0002.
    /// </summary>
    public class ToleranceGroup
    {
        public static readonly ToleranceGroup None = new ToleranceGroup(Guid.Empty, "None");
        public static readonly ToleranceGroup Horizontal = new ToleranceGroup(new Guid("00000000-0000-0000-0000-000000000001"), "Horizontal");
        public static readonly ToleranceGroup Vertical = new ToleranceGroup(new Guid("00000000-0000-0000-0000-000000000002"), "Vertical");

        private ToleranceGroup(Guid guid, string name)
        {
            Guid = guid;
            Name = name;
        }

        public Guid Guid { get; }

        public string Name { get; }

        public override string ToString() => Name;
    }
}
