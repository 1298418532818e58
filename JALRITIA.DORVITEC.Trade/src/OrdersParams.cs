/*
 * Pairs an order array with the IsBase flag; both are set once by the constructor.
 */
namespace JALRITIA.DORVITEC.Trade
{
    public class OrdersParams
    {
        public OrderInfo[] Orders { get; private set; }

        public bool IsBase { get; private set; }

        public OrdersParams(OrderInfo[] infos, bool @base)
        {
            this.Orders = infos;
            IsBase = @base;
        }
    }
}
