/*
 * Gives ObservableCollection an AddRange that appends a sequence of items to it.
 */
using System.Collections.Generic;

namespace Lorvenex.Data
{
    internal static class Extensions
    {
        public static void AddRange<T>(this System.Collections.ObjectModel.ObservableCollection<T> data, IEnumerable<T> items)
        {
            if(data != null && items != null)
            {
                // Items are added one at a time; a null collection or null sequence adds nothing.
                foreach (var item in items)
                    data.Add(item);
            }
        }
    }
}
