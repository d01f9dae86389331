using System.Linq;
using System.Linq.Expressions;

namespace Lorvenex.Data.Model
{
    /// <summary>
    /// Класс для DeltaE чувствительного к синхронизации значения DeltaE.
    /// В случае если синхронизация есть, то значение почле научения не меняется,
    /// в случае если значения разное, то обнуляем значение почле научения на дефолтное
    /// </summary>
    public class DeltaESyncDeltaEWithSymmetricScaleTolerance : InheritancePropertyScaleTolerance
    {
        /// <summary>
        /// Коллекция, которой мы принадлежим
        /// </summary>
        public LorvenexMac.DeltaEColorParameterSet ParameterSet { get; private set; }

        /// <summary>
        /// Конструктор нашей осторожной штучки
        /// </summary>
        public DeltaESyncDeltaEWithSymmetricScaleTolerance(LorvenexMac.DeltaEColorParameterSet parent, PropertyIdentifier identifier, ScaleTolerance defaultValue)
            : base(parent.PropertyCollection, identifier, defaultValue, true, true, true, true, false)
        {
            ParameterSet = parent;
        }

        /// <summary>
        /// Для того чтобы maxFailed задавалась везде автоматом
        /// </summary>
        public override float? MaxFailed
        {
            // Reading goes straight to the base value; only the setter fans out to sibling
            // parameter sets.
            get { return base.MaxFailed; }
            set
            {
                // The own value is set first, then each sibling under the same parent gets the
                // same value through SetMaxFailed, which writes the base directly so siblings do
                // not loop back into this setter.
                base.MaxFailed = value;

                // привяжем ко всем вариациям спектров других стандартов также
                foreach (var item in ParameterSet.Parent.Children.OfType<LorvenexMac.DeltaEColorParameterSet>().Where(p => p != ParameterSet))
                {
                    (item.DeltaE as DeltaESyncDeltaEWithSymmetricScaleTolerance).SetMaxFailed(value);
                }
            }
        }

        
        /// <summary>
        /// Для того чтобы maxWarning задавалась везде автоматом
        /// </summary>
        public override float? MaxWarning
        {
            get { return base.MaxWarning; }
            set
            {
                // Same order as MaxFailed: own value first, then siblings through SetMaxWarning,
                // which does not propagate again.
                base.MaxWarning = value;

                // привяжем ко всем вариациям спектров других стандартов также
                foreach (var item in ParameterSet.Parent.Children.OfType<LorvenexMac.DeltaEColorParameterSet>().Where(p => p != ParameterSet))
                {
                    (item.DeltaE as DeltaESyncDeltaEWithSymmetricScaleTolerance).SetMaxWarning(value);
                }
            }
        }

        /// <summary>
        /// Для установки значения из других вариаций спектра
        /// </summary>
        /// <param name="value"></param>
        private void SetMaxFailed(float? value)
        {
            // Writes only this instance; calling the overridden property here would recurse across
            // all siblings without end.
            base.MaxFailed = value;
        }


        /// <summary>
        /// Для установки значения из других вариаций спектра
        /// </summary>
        /// <param name="value"></param>
        protected void SetMaxWarning(float? value)
        {
            // Writes only this instance, so a sibling update never triggers another round of
            // propagation.
            base.MaxWarning = value;
        }

        /// <summary>
        /// Изменить цель этого значения DeltaE в зависимости от значения синхронизации
        /// </summary>
        /// <param name="value">Значение из одной из двух вариаций спектра</param>
        internal void ChangeTargetFromSyncValue(bool? value)
        {
            // A null sync value counts as synchronised; only an explicit false yields false.
            var sync = (value == null ? true : (bool)value == true);
            var dif = ParentCollection.FindCurrentProperty<ScaleTolerance>(Identifier);
            // если одна из вариаций спектра отличается то цель дэ становится дефолтной
            if ((dif != null) && (sync == true))
            {
                // The target is reset only when a current override exists, sync is on, and the
                // earlier value is missing or its symmetry differs from the given value; a null
                // value never equals a stored bool, so it always resets when an earlier value
                // exists.
                var back = ParentCollection.GetBeforeCurrentProperty<ScaleTolerance>(Identifier);
                if ((back == null) ||
                    (back.IsSymmetric != value))
                {
                    dif.Target = DefaultValue.Target;
                }
            }
            // Raised in every case, even when nothing was reset, so bound views re-read the
            // target.
            RaisePropertyChanged(() => Target);
        }
    }
}
