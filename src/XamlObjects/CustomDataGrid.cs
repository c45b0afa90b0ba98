/*
 * Extends DataGrid with a bindable SelectedIndexList property that mirrors the grid's selection,
 * refreshed on every selection change.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace RenlaRix.WPF.XamlObjects
{
    public class CustomDataGrid : DataGrid
    {
        public static readonly DependencyProperty SelectedIndexListProperty =
            DependencyProperty.Register("SelectedIndexList", typeof(IList), typeof(CustomDataGrid),
                new PropertyMetadata(null));

        public CustomDataGrid()
        {
            SelectionChanged += CustomDataGrid_SelectionChanged;
        }

        private void CustomDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A new ArrayList is created each time, so the property value always changes and
            // bindings see an update. It holds the selected items themselves, not their indices.
            SelectedIndexList = new ArrayList(SelectedItems);
        }

        public IList SelectedIndexList
        {
            get
            {
                return (IList)GetValue(SelectedIndexListProperty);
            }
            set
            {
                SetValue(SelectedIndexListProperty, value);
            }
        }
    }
}
