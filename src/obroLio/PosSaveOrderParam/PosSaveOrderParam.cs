/*
 * Root POS order submission, made of header fields plus five child lists of goods, payment,
 * shipping, invoice and promotion entries. Numeric fields are nullable ints, so an unset value is
 * null rather than zero.
 */
using System.Collections.Generic;

namespace obroLio
{
    /// <summary>
    /// POS提交的订单请求报文
    /// </summary>
    public class PosSaveOrderParam
    {
        public string orderNum { get; set; }
        public string orderOriginalNum { get; set; }
        public string channelNum { get; set; }
        public string channelCode { get; set; }
        public int? deliveryType { get; set; }
        public string orderTime { get; set; }
        public string paymentTime { get; set; }
        public string storeId { get; set; }
        public string deptId { get; set; }
        /// <summary>
        /// totalAmount and totalCount are set on their own; nothing here derives them from
        /// goodsList.
        /// </summary>
        public int? totalAmount { get; set; }
        public int? totalCount { get; set; }
        public string userId { get; set; }
        public string userName { get; set; }
        public string userMphone { get; set; }
        public string recvUserName { get; set; }
        public string recvMphone { get; set; }
        public string recvAddress { get; set; }
        public string districtCode { get; set; }
        public string remark { get; set; }
        public int? status { get; set; }
        public int? payStatus { get; set; }
        /// <summary>
        /// Each list starts null, not empty, so code that fills or reads the order must create or
        /// null-check it before adding to it or iterating it.
        /// </summary>
        public List<PosSaveOrderGood> goodsList { get; set; }
        public List<PosSaveOrderPay> payList { get; set; }
        public List<PosSaveOrderShipping> shippingList { get; set; }
        public List<PosSaveOrderInvoice> invoiceList { get; set; }
        public List<PosSaveOrderPromotion> promotionList { get; set; }
    }
}
