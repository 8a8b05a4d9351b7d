namespace obroLio
{
    /// <summary>
    /// POS交易状态(已完成，已关闭）通知BFDDID请求参数
    /// </summary>
    public class PosOrderStatusSendRequestInfo
    {
        /// <summary>
        /// 门店编号
        /// </summary>
        public string storeId { get; set; }
        /// <summary>
        /// bfddid订单编号
        /// </summary>
        public string orderNum { get; set; }
        /// <summary>
        /// 是否外部订单编号
        /// </summary>
        public int isTradeNo { get; set; }
        /// <summary>
        /// 交易状态：3已完成  5订单异常关闭
        /// </summary>
        public int status { get; set; }
    }
}
