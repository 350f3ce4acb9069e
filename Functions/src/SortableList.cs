using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Functions
{
    /// <summary>
    /// Represents a sortable generic collection.
    /// </summary>
    /// <typeparam name="T">T represents the universal type which will take any Type.</typeparam>
    public class SortableList<T>
       : List<T>
    {
        /// <summary>
        /// the column or property to sort on.
        /// </summary>
        private string _propertyName;
        /// <summary>
        /// sort direction , ascending or descending.
        /// </summary>
        private bool _ascending;

        /// <summary>
        /// Sorts the items of the current collection in a specific way.
        /// </summary>
        /// <param name="propertyName">The property to sort on.</param>
        /// <param name="ascending">Specifies weither the colection is to be sorted in an ascending or descending order.</param>
        public void Sort(string propertyName,
            bool ascending)
        {
            // Calling again with the same property and direction flips the stored direction, so
            // repeated sorts toggle. The flipped value is what gets used below, so a repeat of
            // Sort("Name", true) sorts descending.
            if (_propertyName == propertyName && _ascending == ascending)
                _ascending = !ascending;
            else
            {
                // Record state
                _propertyName = propertyName;
                _ascending = ascending;
            }
            

            // Get property to sort on
            PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(
                typeof(T));
            // Find ignores case here. An unknown name gives null, and the comparer then throws on
            // its first GetValue call, which only happens for lists with two or more items.
            PropertyDescriptor property = pdc.Find(propertyName,
                true);

            // Sort
            PropertyComparer<T> comparer = new
                PropertyComparer<T>(property,
                 _ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);
            // List<T>.Sort is unstable, so items with equal property values may change relative
            // order between calls.
            base.Sort(comparer);
        }
    }
}
