/*
 * Keeps appearance files inside a MeasureValue. All files sit in one DataValueCollection item of
 * the measure value, which is created on first store; each file there is a nested collection
 * pairing its Guid (item GuidId) with its Deflate-compressed bytes as Base64 text (item DataId).
 * Lookups scan that list for the single entry whose Guid matches.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace Lorvenex.Data.Services
{
    public class MeasureValueAppearanceFileRepository : IAppearanceFileRepository
    {
        /// <summary>
        /// Item ids inside each per-file collection; reading and writing must use the same pair.
        /// </summary>
        private const int GuidId = 1;
        private const int DataId = 2;

        public MeasureValue MeasureValue { get; }

        public MeasureValueAppearanceFileRepository(MeasureValue measureValue)
        {
            MeasureValue = measureValue;
        }

        /// <summary>
        /// Iterates all AppearanceFileInformations and tries to find and store the corresponding
        /// appearance files in the measure value.
        /// </summary>
        /// <param name="sourceRepository"></param>
        public void StoreRelevantFilesFromSource(IAppearanceFileRepository sourceRepository)
        {
            // Copied to a list first because storing adds items to the measure value while
            // iterating. Files missing from the source and ids already stored are
            // skipped.
            foreach (var appearanceFileInformation in MeasureValue.GetAppearanceFileInformations().ToList())
            {
                // Because ids already present are skipped here, the private store below is called
                // without its duplicate check.
                if (GetApperanceCollection(appearanceFileInformation.Guid) != null)
                    continue;
                // The source stream is disposed once its content has been compressed into the
                // measure value.
                using (var appearanceFile = sourceRepository.RetrieveAppearanceFile(appearanceFileInformation.Guid))
                {
                    if(appearanceFile != null)
                        StoreAppearanceFile(appearanceFileInformation.Guid, appearanceFile, false);
                }
            }
        }

        public Stream RetrieveAppearanceFile(Guid id)
        {
            var apperanceCollection = GetApperanceCollection(id);
            // Each call decodes the stored Base64 text afresh and returns a new stream that the
            // caller owns; the result is null when the id is not stored.
            return apperanceCollection == null ? null : new DeflateStream(new MemoryStream(GetData(apperanceCollection)), CompressionMode.Decompress);
        }

        public void StoreAppearanceFile(Guid id, Stream data)
        {
            StoreAppearanceFile(id, data, true);
        }

        private void StoreAppearanceFile(Guid id, Stream data, bool checkExists)
        {
            // The public overloads pass true, so storing an id that is already present throws
            // ArgumentException.
            if (checkExists && GetApperanceCollection(id) != null) throw new ArgumentException("Can not add the same id twice.", "id");

            var fileList = MeasureValue.GetItem<DataValueCollection>(NumberRange.Id_MeasureValueAppearanceFile.Id);
            if (fileList == null)
            {
                fileList = new DataValueCollection(NumberRange.Id_MeasureValueAppearanceFile.Id);
                MeasureValue.Items.Add(fileList);
            }

            using (var ms = new MemoryStream())
            using (Stream compress = new DeflateStream(ms, CompressionLevel.Optimal))
            {
                data.CopyTo(compress);
                // Closing the DeflateStream flushes its final block into ms; ToArray still works
                // after the MemoryStream has been closed along with it.
                compress.Close();

                var file = new DataValueCollection();
                file.Items.Add(new DataValueGuid(GuidId, id));
                file.Items.Add(new DataValueString(DataId, Convert.ToBase64String(ms.ToArray())));

                fileList.Items.Add(file);
            }
        }

        public void DeleteAppearanceFile(Guid id)
        {
            var fileList = MeasureValue.GetItem<DataValueCollection>(NumberRange.Id_MeasureValueAppearanceFile.Id);
            var file = GetApperanceCollection(id);
            if (fileList != null && file != null)
            {
                // Deleting an id that is not stored does nothing.
                fileList.Remove(file);
            }
        }

        public IEnumerable<Guid> GetAllStoredIds()
        {
            var fileList = MeasureValue.GetItem<DataValueCollection>(NumberRange.Id_MeasureValueAppearanceFile.Id);
            if (fileList != null)
            {
                // Lazy over the live list, so callers that delete while iterating must copy the
                // ids first; nested collections without a Guid are skipped.
                return fileList.Items.OfType<DataValueCollection>().Select(c => c.GetValueGuid(GuidId)).Where(g => g.HasValue).Select(g => g.Value);
            }

            return new Guid[0];
        }

        public void StoreAppearanceFiles(IEnumerable<Tuple<Guid, Stream>> files)
        {
            // Files are stored one by one with the duplicate check, so a duplicate throws after
            // the earlier files have already been stored.
            foreach (var file in files)
            {
                StoreAppearanceFile(file.Item1, file.Item2);
            }
        }

        private byte[] GetData(DataValueCollection fileCollection)
        {
            return Convert.FromBase64String(fileCollection.GetValueString(DataId));
        }

        private DataValueCollection GetApperanceCollection(Guid id)
        {
            var fileList = MeasureValue.GetItem<DataValueCollection>(NumberRange.Id_MeasureValueAppearanceFile.Id);

            // SingleOrDefault throws if two entries share the Guid, so the duplicate check on
            // store keeps lookups working.
            return fileList?.Items.OfType<DataValueCollection>().SingleOrDefault(c => IsCollectionForId(c, id));
        }

        private bool IsCollectionForId(DataValueCollection col, Guid id)
        {
            var guid = col.GetValueGuid(GuidId);
            return guid == id;
        }
    }
}
