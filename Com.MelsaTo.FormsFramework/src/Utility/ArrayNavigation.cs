using System;
using Com.MelsaTo.FormsFramework.Constants;

namespace Com.MelsaTo.FormsFramework.Utility
{
    /// <summary>
    /// Diese Klasse stellt Methoden für die Navigation in einer Liste zur Verfügung.
    /// Navigiert wird über die geegebene Liste und einen in ihr liegendenden Index.
    /// </summary>
    public static class ArrayNavigation
    {
        public class ArrayNavigationResult
        {
            private int? _index;
            private object _result;
            /// <summary>
            /// gibt den Index des zu bewegenden Objektes
            /// </summary>
            public int? Index
            {
                get
                {
                    return this._index;
                }
                set
                {
                    this._index = value;
                }
            }

            /// <summary>
            /// Gibt das Ergebniobjekt des neuen Objekts zurück.
            /// </summary>
            public object Result
            {
                get
                {
                    return this._result;
                }
                set
                {
                    this._result = value;
                }
            }
        }

        /// <summary>
        /// Zu der angegebenen Liste und Index wird festgstellt, ob es sich
        /// um den Anfang, um das Ende oder um ein Element aus der Mitte der Liste handelt.
        /// </summary>
        /// <param name="array">die angegebene Liste</param>
        /// <param name="index">der Index im Array um die Position zu ermitteln</param>
        /// <returns></returns>
        public static NavigateEnumeration.PositionType GetNavigation(Array array, int? index)
        {
            NavigateEnumeration.PositionType navigation = NavigateEnumeration.PositionType.undefined;

            if (array != null && array.Length > 0 && index != null)
            {
                int currentIndex = index.Value;

                // An index strictly between the first and last element gives ELSE. A
                // single-element list matches both 0 and Length-1, so it is tested before FIRST
                // and LAST. An index that is negative or past the end stays undefined, as do a
                // null or empty array and a null index.
                if (currentIndex >= 0 && currentIndex > 0 && currentIndex < array.Length - 1)
                {
                    navigation = NavigateEnumeration.PositionType.ELSE;
                }
                else if (currentIndex == 0 && currentIndex == array.Length - 1)
                { // liste besteht aus einem Element
                    navigation = NavigateEnumeration.PositionType.FIRSTANDLAST;
                }
                else if (currentIndex == 0)
                {
                    navigation = NavigateEnumeration.PositionType.FIRST;
                }
                else if (currentIndex == array.Length - 1)
                {
                    navigation = NavigateEnumeration.PositionType.LAST;
                }
            }

            return navigation;
        }

        /// <summary>
        /// Auf Grundlage des Arrays und des ArrayIndexPosition.Index werden alle Navigationen berechnet.
        /// </summary>
        /// <param name="navigationType"></param>
        /// <param name="array"></param>
        /// <param name="index"></param>
        /// <returns>object mit dem aktuellen Index/Result. Im Fehlerfall null</returns>
        public static ArrayNavigationResult Navigate(NavigateEnumeration.NavigationType navigationType, Array array, int? index)
        {
            ArrayNavigationResult arrayIndexPosition = new ArrayNavigationResult();

            // A null index is treated as 0, so PREVIOUS then moves to -1 (a null result) and NEXT
            // moves to 1.
            if (index == null)
            {
                index = 0;
            }

            if (navigationType.Equals(NavigateEnumeration.NavigationType.FIRST))
            {
                index = 0;
            }
            else if (navigationType.Equals(NavigateEnumeration.NavigationType.PREVIOUS))
            {
                index = index - 1;
            }
            else if (navigationType.Equals(NavigateEnumeration.NavigationType.NEXT))
            {
                index = index + 1;
            }
            else if (navigationType.Equals(NavigateEnumeration.NavigationType.LAST))
            {
                // LAST on a null or empty array gives -1, so null is returned below.
                index = (array != null ? array.Length : 0) - 1;
            }

            // The result is null for a negative index and when GetValue throws, for example for an
            // index past the end of the array or for a null array.
            if (index >= 0)
            {
                try
                {
                    object arrayResult = array.GetValue(index.Value);
                    arrayIndexPosition.Index = index;
                    arrayIndexPosition.Result = arrayResult;
                }
                catch (Exception)
                {
                    arrayIndexPosition = null;
                }
            }
            else
            {
                arrayIndexPosition = null;
            }

            return arrayIndexPosition;
        }
    }
}
