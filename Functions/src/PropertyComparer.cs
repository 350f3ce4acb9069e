using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Functions
{
    /// <summary>
    /// Represents a comparer to use for sorting list items by property.
    /// </summary>
    /// <typeparam name="TKey">List element Tpye.</typeparam>
    internal class PropertyComparer<TKey> : IComparer<TKey>
    {
        /// <summary>
        /// Property to sort on.
        /// </summary>
        private PropertyDescriptor _property;
        /// <summary>
        /// Sort direction, ascending or descending.
        /// </summary>
        private ListSortDirection _direction;

        /// <summary>
        ///  PropertyComparer constructor.
        /// </summary>
        /// <param name="property">Property to sort on.</param>
        /// <param name="direction">Sort direction, ascending or descending.</param>
        public PropertyComparer(PropertyDescriptor property,
            ListSortDirection direction)
        {
            _property = property;
            _direction = direction;
        }

        #region IComparer<TKey> Members

        /// <summary>
        /// Sort method.
        /// </summary>
        /// <param name="xVal">Compare element x.</param>
        /// <param name="yVal">Compare element y.</param>
        /// <returns>Equal or unequal integer to compare two items used by Sort method.</returns>
        public int Compare(TKey xVal, TKey yVal)
        {
            // Get property values
            object xValue = GetPropertyValue(xVal, _property);
            // The property is read again on every comparison rather than cached, so a getter with
            // side effects or a slow getter runs O(n log n) times.
            object yValue = GetPropertyValue(yVal, _property);

            // Determine sort order
            if (_direction == ListSortDirection.Ascending)
            {
                // Ascending and descending share one code path, and descending only negates it.
                return CompareAscending(xValue, yValue);
            }
            else
            {
                return CompareDescending(xValue, yValue);
            }
        }

        /// <summary>
        /// Compares x and y to ascertain if they are equal.
        /// </summary>
        /// <param name="xVal">Object type x.</param>
        /// <param name="yVal">Object type y.</param>
        /// <returns>True if they are equal else false.</returns>
        public bool Equals(TKey xVal, TKey yVal)
        {
            // Compare x with y for equality.
            return xVal.Equals(yVal);
        }

        /// <summary>
        /// Returns the hash code for this object type.
        /// </summary>
        /// <param name="obj">Object type.</param>
        /// <returns>TheHashCode for T type.</returns>
        public int GetHashCode(TKey obj)
        {
            //  Get hash code for 'T' type.
            return obj.GetHashCode();
        }

        #endregion

        /// <summary>
        /// Comparison in ascending order.
        /// </summary>
        /// <param name="xValue">Object type x.</param>
        /// <param name="yValue">Object type y.</param>
        /// <returns>Comparison result in ascending order.</returns>
        private int CompareAscending(object xValue, object yValue)
        {
            int result;

            // If values implement IComparable
            if (xValue is IComparable)
            {
                // Only x is checked for IComparable. A null x with a non-null y falls to the
                // string branch, and a comparable x is handed y as it is, so a null or mismatched
                // y goes to that type's CompareTo.
                result = ((IComparable)xValue).CompareTo(yValue);
            }
            // If values don't implement IComparable, compare their string forms
            else
            {
                // Nulls become empty strings, so in this branch null sorts as equal to a value
                // whose ToString is empty.
                if (xValue == null)
                    xValue = "";
                if (yValue == null)
                    yValue = "";
                // String.CompareTo uses the current culture, so the order can differ between
                // threads set to different cultures.
                result = xValue.ToString().CompareTo(yValue.ToString());
            }

            // Return result
            return result;
        }

        /// <summary>
        /// Comparison in descending order.
        /// </summary>
        /// <param name="xValue">Object type x.</param>
        /// <param name="yValue">Object type y.</param>
        /// <returns>Comparison result in descending order.</returns>
        private int CompareDescending(object xValue, object yValue)
        {
            // Negating the result reverses the order. This is safe for CompareTo results, which
            // never return int.MinValue in the framework types.
            return CompareAscending(xValue, yValue) * -1;
        }

        /// <summary>
        /// Get property value.
        /// </summary>
        /// <param name="value">T Type element.</param>
        /// <param name="property">Property to sort on.</param>
        /// <returns>Returns value for specified property.</returns>
        private object GetPropertyValue(TKey value, PropertyDescriptor property)
        {
            return property.GetValue(value);
        }
    } 
}
