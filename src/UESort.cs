/*
 * Provides generic array sorting and searching over inclusive index ranges. Each has overloads
 * that default to Comparer<T>.Default and to the whole array. QuickSort partitions around the
 * middle element and hands small ranges to InsertSort. BinarySearch expects an array already
 * sorted ascending by the same comparer.
 */
using System.Collections.Generic;

public static class UESort<T>
{
    /// <summary>
    /// Each pass scans lo..hi for the largest element, swaps it to position hi, then shrinks hi, so
    /// the array ends ascending. On ties the first one found is kept, because only a strictly
    /// greater compare moves the index.
    /// </summary>
    public static void InsertSort(ref T[] list, int lo, int hi, IComparer<T> comparer)
    {
        for (; hi >= lo; hi--)
        {
            int count = lo;
            for (int i = lo; i <= hi; i++)
            {
                if (comparer.Compare(list[i], list[count]) > 0)
                {
                    count = i;
                }
            }

            //swap
            T item = list[count];
            list[count] = list[hi];
            list[hi] = item;
        }
    }
    public static void InsertSort(ref T[] list, int lo, int hi)
    {
        InsertSort(ref list, lo, hi, Comparer<T>.Default);
    }
    public static void InsertSort(ref T[] list)
    {
        InsertSort(ref list, list.GetLowerBound(0), list.GetUpperBound(0));
    }

    public static void QuickSort(ref T[] list, int lo, int hi, IComparer<T> comparer)
    {
        if (hi <= lo) { return; }
        // Ranges of at most nine elements (hi - lo <= 8) skip partitioning.
        if (hi - lo <= 8)
        {
            InsertSort(ref list, lo, hi, comparer);
        }
        else
        {
            int i = lo;
            int j = hi;
            // The pivot is the middle element, computed as lo plus half the span so the index sum
            // cannot overflow.
            T item = list[lo + ((hi - lo) >> 1)];
            // Hoare-style partition. When it ends, lo..j holds values not above the pivot and
            // i..hi holds values not below it, and each side is then sorted recursively.
            while (i <= j)
            {
                while (i < hi && comparer.Compare(list[i], item) < 0) { ++i; }
                while (j > lo && comparer.Compare(item, list[j]) < 0) { --j; }
                if (i <= j)
                {
                    //swap
                    T temp = list[i];
                    list[i] = list[j];
                    list[j] = temp;

                    ++i;
                    --j;
                }
            }

            if (lo < j) QuickSort(ref list, lo, j, comparer);
            if (i < hi) QuickSort(ref list, i, hi, comparer);
        }
    }
    public static void QuickSort(ref T[] list, int lo, int hi)
    {
        QuickSort(ref list, lo, hi, Comparer<T>.Default);
    }
    public static void QuickSort(ref T[] list)
    {
        QuickSort(ref list, list.GetLowerBound(0), list.GetUpperBound(0));
    }

    /// <summary>
    /// Returns the index of some element that compares equal to find, not necessarily the first
    /// among duplicates, or -1 when the range holds none.
    /// </summary>
    public static int BinarySearch(T[] list, int lo, int hi, T find, IComparer<T> comparer)
    {
        while (lo <= hi)
        {
            int index = lo + ((hi - lo) >> 1);
            int count = comparer.Compare(list[index], find);

            if (count == 0)
                return index;
            else if (count < 0) { lo = index + 1; }
            else { hi = index - 1; }
        }
        return -1;
    }
    public static int BinarySearch(T[] list, int lo, int hi, T find)
    {
        return BinarySearch(list, lo, hi, find, Comparer<T>.Default);
    }
    public static int BinarySearch(T[] list, T find)
    {
        return BinarySearch(list, list.GetLowerBound(0), list.GetUpperBound(0), find);
    }
}
