using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace RenlaRix.WPF.Utils
{
    public static class ObservableCollectionUtils
    {
        /// <summary>
        /// Adds a range of values to <paramref name="collection"/>.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="collection"></param>
        /// <param name="values"></param>
        public static void AddRange<T>(this ObservableCollection<T> collection, IEnumerable<T> values)
        {
            foreach (var item in values)
            {
                collection.Add(item);
            }
        }
    }
}
