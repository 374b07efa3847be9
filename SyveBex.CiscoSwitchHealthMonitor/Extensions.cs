/*
 * Adds string emptiness checks, a copy of a list with duplicates dropped, and a way to wrap one
 * item as a one-element sequence, which Group uses for single-item events.
 */
using System.Collections.Generic;
using System.Linq;

namespace SyveBex.CiscoSwitchHealthMonitor {
    public static class Extensions {
        public static bool IsNullOrEmpty(this string stringToCheck) {
            return string.IsNullOrEmpty(stringToCheck);
        }
        public static bool NotNullNorEmpty(this string stringToCheck) {
            return !IsNullOrEmpty(stringToCheck);
        }

        /// <summary>
        /// Builds and returns a new list, so the list it is called on stays unchanged.
        /// </summary>
        internal static IList<T> RemoveDuplicates<T>(this IList<T> list) {
            return list.Distinct().ToList();
        }

        public static IEnumerable<T> AsEnumerable<T>(this T item) {
            yield return item;
        }
    }
}
