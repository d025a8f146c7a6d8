/*
 * Small LINQ helpers for ordering strings or groups by their position in a reference list, testing
 * for null or empty, and lazily splitting a sequence into chunks.
 */
namespace PrineMex.Syncer.Extensions;

internal static class EnumerableExtensions
{
    public static IEnumerable<string> OrderWithOrderList(this IEnumerable<string> listToOrder, IList<string> order, int defaultValue = int.MaxValue)
    {
        // Items missing from order get defaultValue and, since OrderBy is stable, stay in their
        // original order at the end; order [b,a] sorts [a,c,b] to b,a,c.
        return listToOrder.OrderBy(item =>
        {
            var index = order.IndexOf(item);

            return index > -1 ? index : defaultValue;
        });
    }

    public static IEnumerable<IGrouping<string, T>> OrderWithOrderList<T>(this IEnumerable<IGrouping<string, T>> listToOrder, IList<string> order, int defaultValue = int.MaxValue)
    {
        return listToOrder.OrderBy(item =>
        {
            var index = order.IndexOf(item.Key);

            return index > -1 ? index : defaultValue;
        });
    }

    public static bool IsNullOrEmpty<T>(this IEnumerable<T> list) => list is null || list.Any() == false;
    public static IEnumerable<IEnumerable<TValue>> Slice<TValue>(this IEnumerable<TValue> list, int sliceSize)
    {
        using var enumerator = list.GetEnumerator();
        while (enumerator.MoveNext())
            yield return SlicePart(enumerator, sliceSize);
    }
    private static IEnumerable<TValue> SlicePart<TValue>(IEnumerator<TValue> enumerator, int sliceSize)
    {
        // cnt == 0 skips MoveNext because the outer loop already moved onto the first item. Every
        // slice shares one enumerator, so each must be read fully and in order. Five items with
        // size 2 give [1,2],[3,4],[5].
        for (int cnt = 0; cnt == 0 || cnt < sliceSize && enumerator.MoveNext(); cnt++)
            yield return enumerator.Current;
    }
}
