/*
 * Combines several appearance file repositories into one read-only view: reads go through them in
 * the given order, id listings concatenate all of them, and every write throws
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Lorvenex.Data.Services
{
    public class AggregatingReadOnlyAppearenceRepository : IAppearanceFileRepository
    {
        private readonly IList<IAppearanceFileRepository> fileRepositories;

        public AggregatingReadOnlyAppearenceRepository(IEnumerable<IAppearanceFileRepository> fileRepositories)
        {
            this.fileRepositories = fileRepositories.ToList();
        }

        public Stream RetrieveAppearanceFile(Guid id)
        {
            // Select is lazy, so repositories after the first one returning a non-null stream are
            // never queried; the result is null if none holds the id.
            return fileRepositories.Select(f => f.RetrieveAppearanceFile(id)).FirstOrDefault(f => f != null);
        }

        public void StoreAppearanceFile(Guid id, Stream data)
        {
            throw new NotSupportedException();
        }

        public void DeleteAppearanceFile(Guid id)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<Guid> GetAllStoredIds()
        {
            // Ids held by several repositories appear once per repository.
            return fileRepositories.SelectMany(f => f.GetAllStoredIds());
        }

        public void StoreAppearanceFiles(IEnumerable<Tuple<Guid, Stream>> files)
        {
            throw new NotSupportedException();
        }
    }
}
