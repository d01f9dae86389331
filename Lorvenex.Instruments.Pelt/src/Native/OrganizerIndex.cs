/*
 * Maps integer slots to organizer entries: Add puts each new entry in the lowest free slot and
 * returns that slot, and GetEntry looks a slot up.
 */
using System;
using System.Collections.Generic;

namespace Lorvenex.Instruments.Pelt.Native
{
    internal class OrganizerIndex
    {
        public OrganizerIndex(Dictionary<int, OrganizerIndexEntry> entries)
        {
            Entries = entries;
        }

        public Dictionary<int, OrganizerIndexEntry> Entries { get; }

        public int Add(Guid organizerGuid, string parameter1, string parameter3, DateTimeOffset timestamp)
        {
            var nextIndex = 0;

            // The scan starts at 0, so freed slots are reused: with keys 0, 1 and 3 taken, the new
            // entry gets 2.
            while (Entries.ContainsKey(nextIndex))
            {
                nextIndex++;
            }

            Entries.Add(nextIndex, new OrganizerIndexEntry(organizerGuid, parameter1, parameter3, timestamp));

            return nextIndex;
        }

        public OrganizerIndexEntry? GetEntry(int index)
        {
            // A missing index leaves entry null, and that null is returned.
            Entries.TryGetValue(index, out var entry);
            return entry;
        }
    }

    internal record OrganizerIndexEntry(Guid OrganizerId, string Parameter1, string Parameter3, DateTimeOffset Timestamp);
}
