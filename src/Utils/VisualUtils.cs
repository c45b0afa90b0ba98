/*
 * Searches the WPF visual tree for the first element of a requested type. It can look among a
 * node's children, optionally descending depth-first, or up the chain of ancestors. Both searches
 * return null when nothing matches.
 */
using System.Windows;
using System.Windows.Media;

namespace RenlaRix.WPF.Utils
{
    public static class VisualUtils
    {
        public static T GetVisualChild<T>(DependencyObject d, bool recursive = false) where T : DependencyObject
        {
            var childCount = VisualTreeHelper.GetChildrenCount(d);

            for (int i = 0; i < childCount; i++)
            {
                var ch = VisualTreeHelper.GetChild(d, i);

                if (ch is T child)
                {
                    return child;
                }

                // Descends into this child's subtree before moving to the next sibling, so a match
                // deep under child 0 wins over a direct match at child 1.
                if (recursive)
                {
                    var tv = GetVisualChild<T>(ch, recursive);
                    if (tv is not null)
                    {
                        return tv;
                    }
                }
            }

            return default(T);
        }

        public static T GetVisualParent<T>(DependencyObject d) where T : DependencyObject
        {
            var parent = VisualTreeHelper.GetParent(d);
            // Walks upward until the root, whose parent is null.
            while (parent is not null)
            {
                if (parent is T parentOfTypeT)
                {
                    return parentOfTypeT;
                }

                parent = VisualTreeHelper.GetParent(parent);
            }

            return default(T);
        }
    }
}
