/*
 * Holds the settings of one date filter as numbered entries in a DataValueCollection. Entry 0
 * carries the filter kind as a DateFilterConfigurationTypeEnum value, and each other property
 * reads and writes its own entry keyed by an id from NumberRange. The constructor that takes a
 * DateFilterConfigurationType converts it to the matching UserTypeValue through GetUserType. The
 * numeric and date properties share one pattern: the getter falls back to the type's default when
 * the entry is missing, and the setter reuses or creates the entry, stores it through Replace and
 * raises a change notification.
 */
using System;
using NumberRange = Lorvenex.Data.NumberRange;

namespace Lorvenex.Data
{
    public class DateFilterConfiguration : DataValueCollection
    {
        /// <summary>
        /// Leaves entry 0 unset, so Type reads whatever GetValueEnum yields for a missing entry.
        /// </summary>
        public DateFilterConfiguration()
        {
        }

        public DateFilterConfiguration(DateFilterConfigurationType configurationType)
        {
            Type = GetUserType(configurationType);
        }

        /// <summary>
        /// Maps each DateFilterConfigurationType member to the static value of the same name on
        /// DateFilterConfigurationTypeEnum. A value outside the nine handled cases, such as an
        /// integer cast to the enum, throws ArgumentOutOfRangeException instead of falling back to
        /// Nothing.
        /// </summary>
        private UserTypeValue GetUserType(DateFilterConfigurationType configurationType)
        {
            switch (configurationType)
            {
                case DateFilterConfigurationType.Nothing:
                    return DateFilterConfigurationTypeEnum.Nothing;
                case DateFilterConfigurationType.ThisWeek:
                    return DateFilterConfigurationTypeEnum.ThisWeek;
                case DateFilterConfigurationType.ThisMonth:
                    return DateFilterConfigurationTypeEnum.ThisMonth;
                case DateFilterConfigurationType.LastImport:
                    return DateFilterConfigurationTypeEnum.LastImport;
                case DateFilterConfigurationType.Delta:
                    return DateFilterConfigurationTypeEnum.Delta;
                case DateFilterConfigurationType.BeginEnd:
                    return DateFilterConfigurationTypeEnum.BeginEnd;
                case DateFilterConfigurationType.Today:
                    return DateFilterConfigurationTypeEnum.Today;
                case DateFilterConfigurationType.LatestN:
                    return DateFilterConfigurationTypeEnum.LatestN;
                case DateFilterConfigurationType.DeltaHours:
                    return DateFilterConfigurationTypeEnum.DeltaHours;
                default:
                    throw new ArgumentOutOfRangeException(nameof(configurationType), configurationType, null);
            }
        }

        /// <summary>
        /// The setter passes DateFilterConfigurationTypeEnum.Instance with the value, so entry 0 is
        /// written as that user type.
        /// </summary>
        public UserTypeValue Type
        {
            get { return GetValueEnum(0); }
            set { SetValueEnum(0, DateFilterConfigurationTypeEnum.Instance, value); }
        }

        /// <summary>
        /// A missing entry reads as 0. The setter casts the existing item to DataValueInt32, so an
        /// entry of another type under this id throws InvalidCastException. When there is no item,
        /// the setter makes a fresh DataValueInt32 with the same id, which Replace then stores.
        /// </summary>
        public int DeltaFrom
        {
            get { return GetValueInt32(NumberRange.Id_AnalysisFilterDateDeltaFrom.Id) ?? default(int); }
            set
            {
                var dataValue = (DataValueInt32) GetItem(NumberRange.Id_AnalysisFilterDateDeltaFrom.Id) ?? new DataValueInt32(NumberRange.Id_AnalysisFilterDateDeltaFrom.Id);
                dataValue.Value = value;
                Replace(NumberRange.Id_AnalysisFilterDateDeltaFrom.Id, dataValue);
                RaisePropertyChanged(() => DeltaFrom);
            }
        }

        public int DeltaFromInHours
        {
            get { return GetValueInt32(NumberRange.Id_AnalysisFilterDateDeltaFromInHours.Id) ?? default(int); }
            set
            {
                var dataValue = (DataValueInt32) GetItem(NumberRange.Id_AnalysisFilterDateDeltaFromInHours.Id) ?? new DataValueInt32(NumberRange.Id_AnalysisFilterDateDeltaFromInHours.Id);
                dataValue.Value = value;
                Replace(NumberRange.Id_AnalysisFilterDateDeltaFromInHours.Id, dataValue);
                RaisePropertyChanged(() => DeltaFromInHours);
            }
        }


        public int DeltaTo
        {
            get { return GetValueInt32(NumberRange.Id_AnalysisFilterDateDeltaTo.Id) ?? default(int); }
            set
            {
                var dataValue = (DataValueInt32) GetItem(NumberRange.Id_AnalysisFilterDateDeltaTo.Id) ?? new DataValueInt32(NumberRange.Id_AnalysisFilterDateDeltaTo.Id);
                dataValue.Value = value;
                Replace(NumberRange.Id_AnalysisFilterDateDeltaTo.Id, dataValue);
                RaisePropertyChanged(() => DeltaTo);
            }
        }

        /// <summary>
        /// Backed by the LatestN id and follows the same rules as DeltaFrom: a missing entry reads
        /// as 0, and the setter reuses or creates the entry.
        /// </summary>
        public int Take
        {
            get { return GetValueInt32(NumberRange.Id_AnalysisFilterDateLatestN.Id) ?? default(int); }
            set
            {
                var dataValue = (DataValueInt32) GetItem(NumberRange.Id_AnalysisFilterDateLatestN.Id) ?? new DataValueInt32(NumberRange.Id_AnalysisFilterDateLatestN.Id);
                dataValue.Value = value;
                Replace(NumberRange.Id_AnalysisFilterDateLatestN.Id, dataValue);
                RaisePropertyChanged(() => Take);
            }
        }

        /// <summary>
        /// A missing entry reads as default(DateTimeOffset), which is DateTimeOffset.MinValue with
        /// zero offset. The setter follows the same reuse-or-create pattern, using
        /// DataValueDateTime.
        /// </summary>
        public DateTimeOffset Begin
        {
            get { return GetValueDateTime(NumberRange.Id_AnalysisFilterDateBegin.Id) ?? default(DateTimeOffset); }
            set
            {
                var dataValue = (DataValueDateTime) GetItem(NumberRange.Id_AnalysisFilterDateBegin.Id) ?? new DataValueDateTime(NumberRange.Id_AnalysisFilterDateBegin.Id);
                dataValue.Value = value;
                Replace(NumberRange.Id_AnalysisFilterDateBegin.Id, dataValue);
                RaisePropertyChanged(() => Begin);
            }
        }

        public DateTimeOffset End
        {
            get { return GetValueDateTime(NumberRange.Id_AnalysisFilterDateEnd.Id) ?? default(DateTimeOffset); }
            set
            {
                var dataValue = (DataValueDateTime) GetItem(NumberRange.Id_AnalysisFilterDateEnd.Id) ?? new DataValueDateTime(NumberRange.Id_AnalysisFilterDateEnd.Id);
                dataValue.Value = value;
                Replace(NumberRange.Id_AnalysisFilterDateEnd.Id, dataValue);
                RaisePropertyChanged(() => End);
            }
        }
    }
}
