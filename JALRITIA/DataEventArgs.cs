/*
 * Generic EventArgs carrying one, two or three typed values, set once by the constructor and
 * read-only to handlers through private setters.
 */
using System;

namespace JALRITIA
{
    public class DataEventArgs<T> : EventArgs
    {
        public DataEventArgs(T data) { Data = data; }

        public T Data { get; private set; }
    }

    /// <summary>
    /// Data1 and Data2 keep the constructor's argument order.
    /// </summary>
    public class DataEventArgs<T1, T2> : EventArgs
    {
        public DataEventArgs(T1 data1, T2 data2) { Data1 = data1; Data2 = data2; }

        public T1 Data1 { get; private set; }

        public T2 Data2 { get; private set; }
    }

    public class DataEventArgs<T1, T2, T3> : EventArgs
    {
        public DataEventArgs(T1 data1, T2 data2, T3 data3) { Data1 = data1; Data2 = data2; Data3 = data3; }

        public T1 Data1 { get; private set; }

        public T2 Data2 { get; private set; }

        public T3 Data3 { get; private set; }
    }
}
