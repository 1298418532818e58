/*
 * Generic reply envelope with code, message, success flag, timestamp and a payload of type T.
 */
namespace JALRITIA.DORVITEC.Bank.Data
{ 
    public class RestResponse<T>
    { 
        public int Code 
        {
            set; get;
        }

        public string Msg { set; get; }
        public bool Success { set; get; }
        public long Timestamp { set; get; }
        public T Data { set; get; }
    }
}
