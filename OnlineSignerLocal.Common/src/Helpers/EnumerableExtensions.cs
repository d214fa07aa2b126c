/*
 * ForEach extensions run an action on each item in enumeration order, for generic sequences and
 * for non-generic ones cast to T.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace OnlineSignerLocal.Common.Helpers
{
    public static class EnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
            {
                action(item);
            }
        }

        /// <summary>
        /// For non-generic collections such as X509ExtensionCollection; T is given explicitly.
        /// </summary>
        public static void ForEach<T>(this IEnumerable source, Action<T> action)
        {
            // The foreach cast throws InvalidCastException when an item is not a T.
            foreach (T item in source)
            {
                action(item);
            }
        }
    }
}
