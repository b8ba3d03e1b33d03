using System;
using System.Collections.Generic;

namespace Belrilin
{
    /// <summary>
    /// Orders values by monitoring point and then date (MP), or by date alone (Date), oldest
    /// first. DataStore.sort uses it in a stable sort, so equal values keep their order.
    /// </summary>
    public class DataPointComparer : IComparer<DataPoint>
    {
        public enum SortOrder
        {
            MP,
            Date
        }

        private readonly SortOrder soOrder;

        public DataPointComparer(SortOrder order)
        {
            soOrder = order;
        }

        public int Compare(DataPoint a, DataPoint b)
        {
            if (soOrder == SortOrder.MP && a.MPIndex != b.MPIndex)
            {
                return a.MPIndex.CompareTo(b.MPIndex);
            }
            return a.date.CompareTo(b.date);
        }
    }
}
