/*
 * Moves a list item to another index by removing it and then reinserting it.
 */
using System.Collections.Generic;

namespace RenlaRix.WPF.Utils
{
    public static class ListUtils
    {
        public static void Move<T>(this List<T> list, int oldIndex, int newIndex)
        {
            var item = list[oldIndex];
            list.RemoveAt(oldIndex);
            // newIndex counts positions in the list after the removal.
            list.Insert(newIndex, item);
        }
    }
}
