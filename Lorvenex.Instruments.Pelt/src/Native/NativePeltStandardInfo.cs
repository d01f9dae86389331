/*
 * Read-only holder for a standard's name, id, change id, modification time and layer hash bytes,
 * all set once by the constructor.
 */
using System;

namespace Lorvenex.Instruments.Pelt.Native
{
    internal class NativePeltStandardInfo
    {
        public NativePeltStandardInfo(string name, Guid id, Guid changeId, DateTimeOffset modifiedTimeStamp, byte[] md5LayerHash)
        {
            Name = name;
            Id = id;
            ChangeId = changeId;
            ModifiedTimeStamp = modifiedTimeStamp;
            Md5LayerHash = md5LayerHash;
        }

        public string Name { get; }

        public Guid Id { get; }

        public Guid ChangeId { get; }

        public DateTimeOffset ModifiedTimeStamp { get; }

        /// <summary>
        /// The array is stored by reference, so later changes the caller makes to it show through
        /// this property.
        /// </summary>
        public byte[] Md5LayerHash { get; }
    }
}
