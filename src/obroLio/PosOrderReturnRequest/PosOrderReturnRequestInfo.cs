using System.Collections.Generic;

namespace obroLio
{
    /// <summary>
    /// POS退货换货请求
    /// </summary>
    public class PosOrderReturnRequestInfo
    {
        /// <summary>
        /// 订单编号
        /// </summary>
        public string orderNum { get; set; }
        /// <summary>
        /// 门店编号
        /// </summary>
        public string storeId { get; set; }
        /// <summary>
        /// R：退货  H：换货  
        /// </summary>
        public string returnFlag { get; set; }
        /// <summary>
        /// 退换货商品信息
        /// </summary>
        public List<PosOrderReturnGood> goodsList { get; set; }
        /// <summary>
        /// ddly：定单来源编号
        /// </summary>
        public string ddly { get; set; }
        /// <summary>
        /// 退货原因
        /// </summary>
        public string remark { get; set; }
        /// <summary>
        /// 外部退款编号
        /// </summary>
        public string tradeNo { get; set; }
        /// <summary>
        /// 是否传了退款外部流水号
        /// </summary>
        public int? isTradeNo { get; set; }
    }
}
