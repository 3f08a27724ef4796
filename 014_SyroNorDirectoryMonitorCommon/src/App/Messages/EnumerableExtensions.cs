using System;
using System.Collections.Generic;

namespace App.Messages
{
    internal static class EnumerableExtensions
    {
        /// <summary>Yields the items in order, skipping any whose key was already seen.</summary>
        internal static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            var seen = new HashSet<TKey>();
            foreach (var item in source)
            {
                if (seen.Add(keySelector(item)))
                {
                    yield return item;
                }
            }
        }
    }
}
