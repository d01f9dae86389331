using System.Linq;

namespace Lorvenex.Data.Model
{
    /// <summary>
    /// Класс для DeltaE чувствительного к синхронизации значения DeltaF.
    /// Значение фактора устанавливается одинаковым во всех стандартах
    /// </summary>
    public class DeltaESyncFactorScaleTolerance : InheritancePropertyScaleTolerance
    {
        /// <summary>
        /// Родительский владелец параметров коллекции dF, нам он нужен чтобы
        /// сохдать связь между деЛЬТАьюшками из разных заготовок дельты У
        /// и уже там указывать им одинаковый фактор
        /// </summary>
        public ScaleSettingsFascade ParameterSet { get;}
        
        /// <summary>
        /// Необходимость уведомить систему об изменении фактора
        /// </summary>
        public bool NotifyFactorChanged { get;}

        /// <summary>
        /// Конструктор
        /// </summary>
        public DeltaESyncFactorScaleTolerance(ScaleSettingsFascade parent, PropertyIdentifier identifier, ScaleTolerance defaultValue, bool notifyFactorChanged = false)
            : base(parent.PropertyCollection, identifier, defaultValue, true, true, true, true, false)
        {
            // Kept so the setter can reach sibling parameter sets under the same parent.
            ParameterSet = parent;
            NotifyFactorChanged = notifyFactorChanged;
        }

        /// <summary>
        /// Для того чтобы фактор задавался везде автоматом
        /// </summary>
        public override float? Factor
        {
            get
            {
                // Reading returns only this instance's factor; the sync happens in the setter
                // alone.
                return base.Factor;
            }

            // The loop includes this instance's own set, so its own factor is written through
            // SetFactor like the others; nothing else assigns it.
            set
            {
                // привяжем ко всем вариациям спектров других стандартов также
                foreach (var item in ParameterSet.Parent.Children.OfType<LorvenexMac.DeltaEColorParameterSet>())
                {
                    // The matching slot is found by identifier id, so DeltaL, DeltaA, DeltaB,
                    // DeltaC and DeltaH are synced only with the same slot in each sibling; a null
                    // slot is skipped.
                    if ((item.DeltaL != null) && (Identifier.Id == item.DeltaL.Identifier.Id))
                    {
                        ((item.DeltaL as DeltaESyncFactorScaleTolerance)).SetFactor(value);
                    }
                    else if ((item.DeltaA != null) && (Identifier.Id == item.DeltaA.Identifier.Id))
                    {
                        ((item.DeltaA as DeltaESyncFactorScaleTolerance)).SetFactor(value);
                    }
                    else if ((item.DeltaB != null) && Identifier.Id == item.DeltaB.Identifier.Id)
                    {
                        ((item.DeltaB as DeltaESyncFactorScaleTolerance)).SetFactor(value);
                    }
                    else if ((item.DeltaC != null) && Identifier.Id == item.DeltaC.Identifier.Id)
                    {
                        ((item.DeltaC as DeltaESyncFactorScaleTolerance)).SetFactor(value);
                    }
                    else if ((item.DeltaH != null) && Identifier.Id == item.DeltaH.Identifier.Id)
                    {
                        ((item.DeltaH as DeltaESyncFactorScaleTolerance)).SetFactor(value);
                    }
                }

                // The change notice is sent once after all siblings are updated; a missing parent
                // set or root is skipped quietly.
                if(NotifyFactorChanged)
                {
                    ParameterSet?.Root?.OnPropertyChanged(StandardFascadeChangeGuids.CFactorChanged);
                }
            }
        }

        /// <summary>
        /// Для установки значения из других вариаций спектра
        /// </summary>
        /// <param name="value"></param>
        public void SetFactor(float? value)
        {
            // Writes only this instance, so sibling updates do not re-enter the propagating
            // setter.
            base.Factor = value;
        }
    }
}
