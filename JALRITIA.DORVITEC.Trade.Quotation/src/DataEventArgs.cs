/*
 * Wraps a payload as event data; the generic subclass also hands it to the base, so the untyped
 * and typed Data views hold the same value.
 */
using System;

namespace JALRITIA.DORVITEC.Trade.Quotation
{
    public class DataEventArgs : EventArgs
    {
        public object Data { get; private set; }

        public DataEventArgs() : this(null) { }

        public DataEventArgs(object data)
        {
            this.Data = data;
        }
    }

    public class DataEventArgs<T> : DataEventArgs
    {
        /// <summary>
        /// Hides rather than overrides the base property, so which Data is read depends on the
        /// reference's static type.
        /// </summary>
        public new T Data { get; private set; }

        public DataEventArgs(T data)
            : base(data)
        {
            this.Data = data;
        }
    }
}
