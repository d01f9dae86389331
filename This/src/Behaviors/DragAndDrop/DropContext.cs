using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace This.Behaviors.DragAndDrop
{
    /// <summary>
    /// Mutable context sent through the drag: the source fills SourceData, and drop handlers set
    /// the target fields and Effects.
    /// </summary>
    public class DropContext
    {
        public DropContext()
        {
            // None by default, so a context that no handler has touched allows no drop.
            Effects = DragDropEffects.None;
        }

        public bool IsCanceled { get; set; }

        public List<DropContextSource> SourceData { get; set; }

        public object TargetData { get; set; }

        public DragDropEffects Effects { get; set; }

        public DragTargetType DragTarget { get; set; }

        /// <summary>
        /// Engl. Parent data context
        /// </summary>
        public object ParentTargetData { get; set; }

        public string Message { get; set; }

        /// <summary>
        /// True if the target data (dragOver, moving, preDrop) if of the specified type.
        /// </summary>
        /// <typeparam name="T">The type to check.</typeparam>
        public bool HasTargetData<T>()
        {
            return TargetData is T;
        }

        /// <summary>
        /// True if the target data (dragOver, moving, preDrop) if the type matches the specified predicate.
        /// </summary>
        /// <typeparam name="T">The type to check.</typeparam>
        /// <param name="predicate">A predicate to check the casted value for.</param>
        public bool HasTargetData<T>(Func<T, bool> predicate)
        {
            if (TargetData == null)
            {
                return false;
            }

            // The null check above also matters here, because null is not T even when T is
            // nullable.
            if (!HasTargetData<T>())
            {
                return false;
            }

            return predicate((T)TargetData);
        }

        public bool HasParentTargetData<T>()
        {
            return ParentTargetData is T;
        }

        public T GetTargetData<T>()
        {
            if (TargetData == null)
            {
                return default;
            }

            // Throws InvalidCastException if TargetData is not null and not of type T.
            return (T)TargetData;
        }

        public bool HasData(Func<DropContextSource, bool> predicate)
        {
            if (SourceData == null)
            {
                return false;
            }

            // True only if the predicate holds for every entry. An empty SourceData gives true,
            // since 0 equals 0.
            return SourceData.Where(s => predicate(s)).Select(s => s.Data).Count() == SourceData.Count;
        }

        public bool HasValidData<T>(Func<T, bool> predicate)
        {
            if (SourceData == null)
            {
                return false;
            }

            if (!IsDataOffType<T>())
            {
                return false;
            }

            // The type check first makes the cast safe; the predicate must then hold for every
            // entry.
            return SourceData.Where(s => predicate((T)s.Data)).Select(s => s.Data).Count() == SourceData.Count;
        }

        public bool IsDataOffType<T>()
        {
            if (SourceData == null)
            {
                return false;
            }

            // Null data does not count, so one null entry makes the result false. An empty list
            // gives true.
            return SourceData.Where(s => s.Data != null).Select(s => s.Data).OfType<T>().Count() == SourceData.Count;
        }

        public bool IsParentDataOffType<T>()
        {
            if (SourceData == null)
            {
                return false;
            }

            // Every entry needs a non-null ParentData of type T.
            return SourceData
                       .Where(s => s.ParentData != null)
                       .Select(s => s.ParentData)
                       .OfType<T>()
                       .Count() ==
                   SourceData.Count;
        }

        public IEnumerable<T> GetDataOffType<T>()
        {
            if (SourceData == null)
            {
                // Returns null, not an empty sequence, when SourceData is null.
                return default;
            }

            return SourceData
                .Where(s => s.Data != null)
                .Select(s => s.Data)
                .OfType<T>();
        }

        /// <summary>
        /// Prüft, ob im Drop-Kontext genau einmal Daten des angegebenen Typs vorhanden sind.
        /// </summary>
        /// <typeparam name="T">Der erwartete Datentyp.</typeparam>
        /// <returns>
        /// <see langword="true"/> wenn die gedraggten Daten genau ein Element enthalten
        /// und dieses vom Typ <typeparamref name="T"/> ist; andernfalls <see langword="false"/>.
        /// </returns>
        public bool HasSingleData<T>()
        {
            // Keine Daten oder nicht genau ein Element → false
            if (SourceData is null || SourceData.Count != 1)
            {
                return false;
            }

            // Prüfen, ob das einzige Element vom Typ T ist
            return SourceData.First().Data is T;
        }

        /// <summary>
        /// Gibt das Datenobjekt mit gegebenem Typ zurück, wenn HasSingleData true ist.
        /// </summary>
        /// <typeparam name="T">Der erwartete Datentyp.</typeparam>
        /// <returns>
        /// Das Datenobjekt mit gegebenem Typ.
        /// </returns>
        public T GetSingleData<T>()
        {
            // Keine Daten oder nicht genau ein Element → default
            if (SourceData is null || SourceData.Count != 1)
            {
                return default;
            }

            var element = SourceData.First().Data;

            // Beende, falls data == null
            if (element is null)
            {
                return default;
            }

            // Throws if the only entry's data is not of type T; call HasSingleData first.
            return (T)element;
        }
    }

    public class DropContextSource
    {
        public object ParentData { get; set; }

        public object Data { get; set; }
    }
}
