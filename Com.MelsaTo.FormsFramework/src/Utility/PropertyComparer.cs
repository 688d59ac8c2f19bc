/*
 * Orders objects by the value of one property, read by name through reflection on each object's
 * runtime type. Compare reads both values and applies the ascending rules: nulls first, then
 * IComparable, then equality, then string comparison. For a descending sort it negates that
 * result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Com.MelsaTo.FormsFramework.Utility
{
    /// <summary>
    /// Vergleicht Objekte anhand des Wertes einer Property in der angegebenen Sortierrichtung
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class PropertyComparer<T> : IComparer<T>
    {
        /// <summary>
        /// Only the descriptor's Name is used. Values come from reflection on each item's runtime
        /// type.
        /// </summary>
        private PropertyDescriptor _property;
        private ListSortDirection _direction;

        public PropertyComparer(PropertyDescriptor property, ListSortDirection direction)
        {
            _property = property;
            _direction = direction;
        }
        public int Compare(T x, T y)
        {
            // A null item, or a runtime type without a public property of this name, throws here.
            object xValue = GetPropertyValue(x, _property.Name);
            object yValue = GetPropertyValue(y, _property.Name);

            if (_direction == ListSortDirection.Ascending)
            {
                return CompareAscending(xValue, yValue);
            }
            else
            {
                return CompareDescending(xValue, yValue);
            }
        }

        /// <summary>
        /// These members are not part of IComparer&lt;T&gt;. A null x throws.
        /// </summary>
        public bool Equals(T x, T y)
        {
            return x.Equals(y);
        }
        public int GetHashCode(T obj)
        {
            return obj.GetHashCode();
        }
        private int CompareAscending(object xValue, object yValue)
        {
            int result;
            // In ascending order nulls sort first, and two nulls are equal.
            if (xValue != null && yValue != null)
            {
                //If values implement IComparable
                if (xValue is IComparable)
                {
                    // x's own CompareTo decides. Many IComparable implementations throw
                    // ArgumentException when y has a different type.
                    result = ((IComparable)xValue).CompareTo(yValue);
                }
                else if (xValue.Equals(yValue))
                {
                    result = 0;
                }
                else
                {
                    // String.CompareTo here uses the current culture's comparison.
                    result = xValue.ToString().CompareTo(yValue.ToString());
                }
            }
            else if (xValue == null && yValue != null)
            {
                result = -1;
            }
            else if (xValue != null && yValue == null)
            {
                result = 1;
            }
            else
            {
                result = 0;
            }
            return result;
        }
        private int CompareDescending(object xValue, object yValue)
        {
            // Negating flips every case. For example, a null x returns 1 instead of −1, so nulls
            // go last.
            return CompareAscending(xValue, yValue) * -1;
        }
        private object GetPropertyValue(T value, string property)
        {
            // GetProperty returns null when there is no such public property, and the following
            // GetValue call then throws.
            return value.GetType().GetProperty(property).GetValue(value, null);
        }
    }
}
