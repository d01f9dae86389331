/*
 * Gives a DataValueCollection a descriptor kind by storing that kind in its Id rather than in a
 * separate field. The typed constructor turns an AnalysisPropertyDescriptorType into a NumberRange
 * Id through GetId and passes it to the base class. The Type property reads that Id back. Header
 * and AreAllImplicit are plain notifying properties, and Values filters the inherited Items down
 * to their string entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvenex.Data.Services;
using System.Linq.Expressions;

namespace Lorvenex.Data
{
    /// <summary>
    /// The Id is the only place the descriptor kind is kept, so changing Id changes what Type
    /// reports.
    /// </summary>
    public class AnalysisPropertyDescriptorConfiguration : DataValueCollection
    {
        private string header;
        private bool areAllImplicit;

        /// <summary>
        /// Type throws ArgumentOutOfRangeException for an instance built this way unless its Id
        /// happens to equal one of the descriptor Ids that Type checks.
        /// </summary>
        public AnalysisPropertyDescriptorConfiguration()
        {
        }

        /// <summary>
        /// Sets the base Id from the kind so that Type can recover it. For example, new
        /// AnalysisPropertyDescriptorConfiguration(Scale) stores the Scale Id, and Type then
        /// returns Scale.
        /// </summary>
        public AnalysisPropertyDescriptorConfiguration(AnalysisPropertyDescriptorType type)
            : base(GetId(type))
        {
        }

        /// <summary>
        /// Maps each of the thirteen enum members to its own NumberRange Id. This must stay in step
        /// with the Type getter: a member added here but not there makes Type throw.
        /// </summary>
        private static int GetId(AnalysisPropertyDescriptorType type)
        {
            switch (type)
            {
                case AnalysisPropertyDescriptorType.Individual:
                    return NumberRange.Id_AnalysisPropertyDescriptorIndividual.Id;
                case AnalysisPropertyDescriptorType.Parameter1:
                    return NumberRange.Id_AnalysisPropertyDescriptorParameter1.Id;
                case AnalysisPropertyDescriptorType.Standard:
                    return NumberRange.Id_AnalysisPropertyDescriptorStandard.Id;
                case AnalysisPropertyDescriptorType.Parameter3:
                    return NumberRange.Id_AnalysisPropertyDescriptorParameter3.Id;
                case AnalysisPropertyDescriptorType.Parameter4:
                    return NumberRange.Id_AnalysisPropertyDescriptorParameter4.Id;
                case AnalysisPropertyDescriptorType.Parameter5:
                    return NumberRange.Id_AnalysisPropertyDescriptorParameter5.Id;
                case AnalysisPropertyDescriptorType.Checkzone:
                    return NumberRange.Id_AnalysisPropertyDescriptorCheckzone.Id;
                case AnalysisPropertyDescriptorType.Scale:
                    return NumberRange.Id_AnalysisPropertyDescriptorScale.Id;
                case AnalysisPropertyDescriptorType.Day:
                    return NumberRange.Id_AnalysisPropertyDescriptorDay.Id;
                case AnalysisPropertyDescriptorType.Week:
                    return NumberRange.Id_AnalysisPropertyDescriptorWeek.Id;
                case AnalysisPropertyDescriptorType.Month:
                    return NumberRange.Id_AnalysisPropertyDescriptorMonth.Id;
                case AnalysisPropertyDescriptorType.Year:
                    return NumberRange.Id_AnalysisPropertyDescriptorYear.Id;
                case AnalysisPropertyDescriptorType.MeasureDate:
                    return NumberRange.Id_AnalysisPropertyDescriptorMeasureDate.Id;
            }
            // Reached only for a value with no case, such as an integer cast to the enum that
            // names no member; the exception names the "type" parameter.
            throw new ArgumentOutOfRangeException("type", type, null);
        }

        public string Header
        {
            get { return header; }
            // Raises the change notification on every assignment, even when the new text equals
            // the old one.
            set
            {
                header = value;
                RaisePropertyChanged(()=>Header);
            }
        }

        public bool AreAllImplicit
        {
            get { return areAllImplicit; }
            // Notifies on every set, with no comparison against the current value, just like
            // Header.
            set
            {
                areAllImplicit = value;
                RaisePropertyChanged(() => AreAllImplicit);
            }
        }

        /// <summary>
        /// Builds a fresh list on each read, so adding to or removing from it does not change
        /// Items. Items that are not DataValueString are left out.
        /// </summary>
        public List<DataValueString> Values
        {
            get { return Items.OfType<DataValueString>().ToList(); }
        }

        /// <summary>
        /// Inverse of GetId. It compares Id against each descriptor Id and returns the first match.
        /// </summary>
        public AnalysisPropertyDescriptorType Type
        {
            get
            {
                if (Id == NumberRange.Id_AnalysisPropertyDescriptorIndividual.Id)
                {
                    return AnalysisPropertyDescriptorType.Individual;
                }
                if (Id == NumberRange.Id_AnalysisPropertyDescriptorParameter1.Id)
                {
                    return AnalysisPropertyDescriptorType.Parameter1;
                }
                if (Id == NumberRange.Id_AnalysisPropertyDescriptorStandard.Id)
                {
                    return AnalysisPropertyDescriptorType.Standard;
                }
                if (Id == NumberRange.Id_AnalysisPropertyDescriptorParameter3.Id)
                {
                    return AnalysisPropertyDescriptorType.Parameter3;
                }
                if (Id == NumberRange.Id_AnalysisPropertyDescriptorParameter4.Id)
                {
                    return AnalysisPropertyDescriptorType.Parameter4;
                }
                if (Id == NumberRange.Id_AnalysisPropertyDescriptorParameter5.Id)
                {
                    return AnalysisPropertyDescriptorType.Parameter5;
                }
                if (Id == NumberRange.Id_AnalysisPropertyDescriptorCheckzone.Id)
                {
                    return AnalysisPropertyDescriptorType.Checkzone;
                }
                if (Id == NumberRange.Id_AnalysisPropertyDescriptorScale.Id)
                {
                    return AnalysisPropertyDescriptorType.Scale;
                }
                if (Id == NumberRange.Id_AnalysisPropertyDescriptorDay.Id)
                {
                    return AnalysisPropertyDescriptorType.Day;
                }
                if (Id == NumberRange.Id_AnalysisPropertyDescriptorWeek.Id)
                {
                    return AnalysisPropertyDescriptorType.Week;
                }
                if (Id == NumberRange.Id_AnalysisPropertyDescriptorMonth.Id)
                {
                    return AnalysisPropertyDescriptorType.Month;
                }
                if (Id == NumberRange.Id_AnalysisPropertyDescriptorMeasureDate.Id)
                {
                    return AnalysisPropertyDescriptorType.MeasureDate;
                }
                if (Id == NumberRange.Id_AnalysisPropertyDescriptorYear.Id)
                {
                    return AnalysisPropertyDescriptorType.Year;
                }
                // Thrown when Id matches none of the thirteen descriptor Ids; unlike GetId, no
                // parameter name is given.
                throw new ArgumentOutOfRangeException();
            }
        }
    }
}
