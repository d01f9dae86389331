/*
 * Stores a MeasureValue's appearance type as an enum item and its appearance files in a child
 * collection. The child collection is created only when GetOrCreateFilesCollection first needs it.
 * The read methods treat a missing collection as no files instead of creating one. Moving and the
 * "including sub samples" read cover the measurement itself and then each measurement returned by
 * GetMeasurementsFromSample.
 */
using System.Collections.Generic;
using System.Linq;
using Lorvenex.Data.Services;

namespace Lorvenex.Data
{
    /// <summary>
    /// Extension methods that keep appearance files in a child collection with Id
    /// NumberRange.Id_MeasureValueAppearanceFile.Id inside a MeasureValue.
    /// </summary>
    public static class AppearanceMeasureValueHelper
    {
        public static DataValueEnum GetAppearanceType(this MeasureValue measureValue)
        {
            return measureValue.GetItem<DataValueEnum>(NumberRange.Id_AppearanceMethod.Id);
        }

        public static void SetAppearanceType(this MeasureValue measureValue, UserTypeValue value)
        {
            measureValue.SetValueEnum(NumberRange.Id_AppearanceMethod.Id, AppearanceMethodEnum.Instance, value);
        }

        /// <summary>
        /// Wraps each measurement in its own MeasureValueAppearanceFileRepository. This
        /// measurement's files move first and each sub-measurement's follow, all into the same
        /// target.
        /// </summary>
        public static void MoveAllAppearanceFilesTo(this MeasureValue measureValue, IAppearanceFileRepository target)
        {
            new MeasureValueAppearanceFileRepository(measureValue).MoveAllAppearanceFilesTo(target);

            // also process sub measurements
            foreach (var subMeas in measureValue.GetMeasurementsFromSample())
            {
                new MeasureValueAppearanceFileRepository(subMeas).MoveAllAppearanceFilesTo(target);
            }
        }

        /// <summary>
        /// Compares the file type's EnumValue with the integer value of the requested
        /// AppearanceFileType. It returns the first match, or the FirstOrDefault default when none
        /// matches or no collection exists.
        /// </summary>
        public static AppearanceFileInformation GetAppearanceFile(this MeasureValue measureValue,
            AppearanceFileType appearanceFileType)
        {
            return measureValue.GetAppearanceFileInformations()
                .FirstOrDefault(f => f.GetAppearanceFileType().EnumValue == (int)appearanceFileType);
        }

        /// <summary>
        /// An iterator, so the child collection is looked up only when the result is enumerated,
        /// not when the method is called. Children that are not AppearanceFileInformation are
        /// skipped.
        /// </summary>
        public static IEnumerable<AppearanceFileInformation> GetAppearanceFileInformations(this MeasureValue measureValue)
        {
            var dataValueCollection = measureValue.GetItem<DataValueCollection>(NumberRange.Id_MeasureValueAppearanceFile.Id);
            if (dataValueCollection == null)
            {
                yield break;
            }
            foreach (var appearanceFile in dataValueCollection.Items.OfType<AppearanceFileInformation>())
            {
                yield return appearanceFile;
            }
        }

        /// <summary>
        /// Lazily yields this measurement's files first, then the files of each sub-measurement in
        /// order.
        /// </summary>
        public static IEnumerable<AppearanceFileInformation> GetAppearanceFilesIncludingSubSamples(this MeasureValue measureValue)
        {
            return GetAppearanceFileInformations(measureValue).Concat(
                MeasureValueExtensions.GetMeasurementsFromSample(measureValue).SelectMany(m => GetAppearanceFileInformations(m)));
        }

        public static void AddAppearanceFileInformation(this MeasureValue measureValue,
            AppearanceFileInformation fileInformation)
        {
            // The first call creates and attaches the child collection.
            measureValue.GetOrCreateFilesCollection().Items.Add(fileInformation);
        }

        public static void ClearAppearanceFileInformations(this MeasureValue measureValue)
        {
            // When the collection is missing, this creates and attaches it only for the next line
            // to remove it, so the measurement ends as it started. Removing the whole collection,
            // rather than emptying it, detaches it from Items entirely.
            var collection = measureValue.GetOrCreateFilesCollection();
            measureValue.Items.Remove(collection);
        }

        /// <summary>
        /// Looks up the child collection by Id_MeasureValueAppearanceFile and adds a new empty one
        /// to Items if none is there, so later calls find the same instance.
        /// </summary>
        private static DataValueCollection GetOrCreateFilesCollection(this MeasureValue measureValue)
        {
            var dataValueCollection = measureValue.GetItem<DataValueCollection>(NumberRange.Id_MeasureValueAppearanceFile.Id);
            if (dataValueCollection==null)
            {
                dataValueCollection = new DataValueCollection(NumberRange.Id_MeasureValueAppearanceFile.Id);
                measureValue.Items.Add(dataValueCollection);
            }
            return dataValueCollection;
        }
    }
}
