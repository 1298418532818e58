/*
 * Acts as a hub through which trade controls raise and receive events. One control calls a Fire
 * method, and every subscriber to the matching event receives it, so controls need not reference
 * each other. Each Fire method raises its event only when it has subscribers and otherwise does
 * nothing.
 */
namespace JALRITIA.DORVITEC.Trade.Controls
{
    #region 常用事件类定义

    /// <summary>
    /// 交易窗体事件传递中心类
    /// </summary>
    public class ControlEvents
    {
        /// <summary>
        /// 用户资金头寸列表记录双击事件
        /// </summary>
        public event System.EventHandler<PositionClickEventArgs> PositionRowClicked;

        /// <summary>
        /// 发送用户资金头寸列表记录双击事件的激发函数
        /// </summary>
        /// <param name="sender">事件发送对象</param>
        /// <param name="e">事件参数</param>
        public void FirePositionRowClicked(object sender, PositionClickEventArgs e)
        {
            // The sender and arguments are passed on unchanged.
            if (PositionRowClicked != null) PositionRowClicked(sender, e);

        }

        /// <summary>
        /// 合约项目列表记录双击事件
        /// </summary>
        public event System.EventHandler<DataEventArgs<ContractInfo>> QuotationRowClicked;

        /// <summary>
        /// 发送合约项目列表记录双击事件的激发函数
        /// </summary>
        /// <param name="sender">事件发送对象</param>
        /// <param name="info">合约信息</param>
        public void FireQuotationRowClicked(object sender, ContractInfo info)
        {
            // Wraps the contract in a new DataEventArgs only when someone is subscribed, so
            // callers pass the bare ContractInfo.
            if (QuotationRowClicked != null) QuotationRowClicked(sender, new DataEventArgs<ContractInfo>(info));
        }

        /// <summary>
        /// 行报价项目列表记录双击事件
        /// </summary>
        public event System.EventHandler<ContractQuotationEventArgs> ContractQuotationItemClicked;

        /// <summary>
        /// 发送行报价项目列表记录双击事件的激发函数
        /// </summary>
        /// <param name="sender">事件发送对象</param>
        /// <param name="e">事件参数</param>
        public void FireContractQuotationClicked(object sender, ContractQuotationEventArgs e)
        {
            // The event is named ContractQuotationItemClicked, while this method's name leaves out
            // "Item"; subscribers attach to the event name.
            if (ContractQuotationItemClicked != null) ContractQuotationItemClicked(sender, e);
        }

        /// <summary>
        /// 合约项目列表选择切换
        /// </summary>
        public event System.EventHandler<DataEventArgs<ContractInfo>> ContractSelected;

        /// <summary>
        /// 激发合约项目列表选择切换
        /// </summary>
        /// <param name="sender">事件发送对象</param>
        /// <param name="e">事件参数</param>
        public void FireContractSelected(object sender, DataEventArgs<ContractInfo> e)
        {
            if (ContractSelected != null) ContractSelected(sender, e);
        }


        /// <summary>
        /// Raised with a goods entry and a contract together; unlike ContractSelected, it carries
        /// both in one DataEventArgs.
        /// </summary>
        public event System.EventHandler<DataEventArgs<Data.GoodsInfo, ContractInfo>> GoodsContractSelected;

        public void FireGoodsContractSelected(object sender, DataEventArgs<Data.GoodsInfo, ContractInfo> e)
        {
            if (GoodsContractSelected != null) GoodsContractSelected(sender, e);
        }
    }
    #endregion
}
