using System;

namespace This.Data
{
    /// <summary>
    /// Base comparison rule; it treats every pair as equal (returns 0) and always allows sorting.
    /// </summary>
    internal class SortOperator
    {
        protected SortOperator() { }

        /// <summary>
        /// Метод который определяет производить ли сортировку по заданному в методе Compare условию.
        /// Данный метод необходим для запрета сортировки при возникновении коллизии.
        /// </summary>
        /// <returns>Возвращает true если сортировка разрешена. 
        /// Возвращает false если сортировка запрещена и не должна быть выполнена.</returns>
        public virtual bool CanSort()
        {
            return true;
        }

        /// <summary>
        /// Метод, который определяет условие сортировки.
        /// </summary>
        /// <param name="extension1">Первый сравниваемый объект.</param>
        /// <param name="extension2">Второй сравниваемый объект.</param>
        /// <returns>0 - объекты равны; 
        /// 1 - первый объект больше второго;
        /// -1 - первый объект меньше второго.</returns>
        public virtual int Compare(IObjectExtension extension1, IObjectExtension extension2)
        {
            // default(int) is 0, so every pair compares as equal.
            return default(int);
        }
    }

    internal class SortOperator<T> : SortOperator
    {
        protected Func<T, T, int> compare;
        protected Func<bool> canSort;

        public SortOperator(Func<T, T, int> compare) :
            this(compare, () => { return true; })
        {
        }

        public SortOperator(Func<T, T, int> compare, Func<bool> canSort)
        {
            // Both delegates are required; the one-argument constructor supplies a canSort that
            // always returns true.
            this.compare = compare ?? throw new ArgumentNullException("compare");
            this.canSort = canSort ?? throw new ArgumentNullException("canSort");
        }

        public override bool CanSort()
        {
            return canSort();
        }

        /// <summary>
        /// Unwraps both extensions to their source items and casts to T; a source item of another
        /// type makes the cast throw.
        /// </summary>
        public override int Compare(IObjectExtension extension1, IObjectExtension extension2)
        {
            var obj1 = (T)extension1.GetSourceItem();
            var obj2 = (T)extension2.GetSourceItem();
            return compare(obj1, obj2);
        }
    }

    /// <summary>
    /// Compares the extensions themselves instead of their source items, so the compare delegate
    /// can use extension state.
    /// </summary>
    internal class SortOperatorWithExtension : SortOperator<IObjectExtension>
    {
        public SortOperatorWithExtension(Func<IObjectExtension, IObjectExtension, int> compare) : base(compare)
        {
        }

        public SortOperatorWithExtension(Func<IObjectExtension, IObjectExtension, int> compare, Func<bool> canSort) : base(compare, canSort)
        {
        }

        public override int Compare(IObjectExtension extension1, IObjectExtension extension2)
        {
            return compare(extension1, extension2);
        }
    }
}
