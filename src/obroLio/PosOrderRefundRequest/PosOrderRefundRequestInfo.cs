namespace obroLio
{
    /// <summary>
    /// POS物理退款请求参数
    /// </summary>
    public class PosOrderRefundRequestInfo
    {
        /// <summary>
        /// 门店编号
        /// </summary>
        public string storeId { get; set; }
        /// <summary>
        /// 门店收银员编号
        /// </summary>
        public string cashierNo { get; set; }
        /// <summary>
        /// BFDDID订单编号
        /// </summary>
        public long orderNum { get; set; }
        /// <summary>
        /// 是否外部编号
        /// </summary>
        public int isTradeNo { get; set; }
        /// <summary>
        /// 有退款流水号=1，无退款流水号=2，退款失败=3
        /// </summary>
        public int status { get; set; }
        /// <summary>
        /// 状态描述，包括失败描述
        /// </summary>
        public string msg { get; set; }
        /// <summary>
        /// 退款金额，当status=1时用到
        /// </summary>
        public int amount { get; set; }
        /// <summary>
        /// 退运费金额，当status=1时用到
        /// </summary>
        public int transportFee { get; set; }
    }
}
