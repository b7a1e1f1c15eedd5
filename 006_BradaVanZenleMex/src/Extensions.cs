/*
 * Adds an extension that appends a value to a list only when it is non-null.
 */
using System.Collections.Generic;

namespace BradaVan.ZenleMex
{
    public static class Extensions
    {
        public static void AddIfNotNull<T>(this List<T> lst, T value)
        {
            if (value != null)
            {
                lst.Add(value);
            }
        }

    }
}
