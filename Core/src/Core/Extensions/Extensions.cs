/*
 * Splits a sequence into groups at each element equal to a separator key and drops the separators,
 * so [1, sep, 2, 3] yields [1] and [2, 3].
 */
using System.Collections.Generic;
using System.Linq;
using Core.Enums;

namespace Core
{
    /// <summary>
    /// 共通Extensions
    /// </summary>
    public static class Extensions
    {
        public static IEnumerable<IEnumerable<T>> Slice<T>(this IEnumerable<T> source, Keys separator)
        {
            var result = new List<T>();

            while (source.Any())
            {
                var val = source.First();

                if (val.Equals(separator))
                {
                    yield return result;
                    result = new List<T>();
                }
                else
                {
                    result.Add(val);
                }

                source = source.Skip(1);
            }

            // A final empty group is not yielded, though leading or adjacent separators do yield
            // empty groups.
            if (0 < result.Count)
            {
                yield return result;
            }
        }
    }
}
