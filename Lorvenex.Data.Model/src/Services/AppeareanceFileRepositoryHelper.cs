using System;
using System.IO;
using System.Linq;

namespace Lorvenex.Data.Services
{
    public static class AppeareanceFileRepositoryHelper
    {
        /// <summary>
        /// Moves all appearance files to another repository and deletes them from the source.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="target"></param>
        public static void MoveAllAppearanceFilesTo(this IAppearanceFileRepository source, IAppearanceFileRepository target)
        {
            // Copy
            target.StoreAppearanceFiles(source.GetAllStoredIds().Select(f => new Tuple<Guid, Stream>(f, source.RetrieveAppearanceFile(f))).ToList());

            // Delete
            foreach (var id in source.GetAllStoredIds().ToList())
            {
                source.DeleteAppearanceFile(id);
            }
        }
    }
}
