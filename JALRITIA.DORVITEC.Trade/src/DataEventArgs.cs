/*
 * Event arguments carrying one payload, untyped in the base class and typed in the generic
 * subclass.
 */
using System;

namespace JALRITIA.DORVITEC.Trade
{
    public class DataEventArgs : EventArgs
    {
        public object Data { get; private set; }

        public DataEventArgs()
            : this(null)
        {

        }

        public DataEventArgs(object data)
        {
            Data = data;
        }
    }

    public class DataEventArgs<T> : DataEventArgs
    {
        /// <summary>
        /// Hides the base Data; both are set to the same value.
        /// </summary>
        public new T Data { get; private set; }

        public DataEventArgs(T data)
            : base(data)
        {
            Data = data;
        }
    }
}
