/*
 * Data shapes for creating, checking, cancelling and shipping orders and for refund decisions. A
 * create request holds the order header and five lists (goods, payments, shipping, invoices and
 * promotions), and OrderInfoClass reuses the same five item types, so changing an item class
 * alters both shapes at once. Header totals are strings, item amounts doubles and shipping figures
 * floats, so values change type between header and lines. No class validates or defaults its
 * fields, and every list stays null until assigned.
 */
using System.Collections.Generic;

namespace obroLio
{
    public class B2COrderCreateRequest
    {
        public string orderNum;
        public string ChannelCode;
        /// <summary>
        /// An int here but a string in OrderInfoClass, so copying between the two needs an explicit
        /// conversion, for example 2 to "2"; paystatus and status differ the same way.
        /// </summary>
        public int DeliveryType;
        public string orderTime;
        public int paystatus;
        public string paymentTime;
        public string storeId;
        public string storeName;
        public string deptId;
        /// <summary>
        /// The totals are strings, so they must be parsed before any arithmetic with the double
        /// item amounts; "12.50" must become 12.5 first.
        /// </summary>
        public string totalAmount;
        public string totalCount;
        public string totalDiscount;
        public string saleAmount;
        public int status;
        public string ddly;
        public string remark;
        public string userId;
        public string userName;
        public string userMphone;
        public string recvUserName;
        public string recvMphone;
        public string recvAddress;
        public string districtCode;
        public string terminal;
        public List<B2COrderItemInfoRequest> goodsList;
        public List<B2COrderPayInfoRequest> payList;
        public List<B2COrderShippingInfoRequest> shippingList;
        public List<B2COrderInvoiceInfoRequest> invoiceList;
        public List<B2COrderPromotionInfoRequest> promotionList;
    }
    public class B2COrderItemInfoRequest
    {
        public int goodsId;
        public string goodstype;
        public string storeId;
        /// <summary>
        /// Promotion entries also carry goodsId and inx as ints, with the same names and types as
        /// here.
        /// </summary>
        public int inx;
        public string deptId;
        public string barcode;
        public string goodsname;
        /// <summary>
        /// Count and price are doubles, so sums carry binary rounding; 0.1 + 0.2 is not exactly
        /// 0.3.
        /// </summary>
        public double count;
        public double price;
        public double originalPrice;
        public double Discount;
        /// <summary>
        /// Unlike amount just below, this item's saleAmount is a string, so the two cannot be
        /// compared without parsing.
        /// </summary>
        public string saleAmount;
        public double amount;
        public string giftFlag;
        public string imgUrl;
    }
    public class B2COrderPayInfoRequest
    {
        public int payCode;
        public double payAmount;
        public string tradeNo;
        public string transId;
        /// <summary>
        /// A shipping fee appears here as a double and again as a float in
        /// B2COrderShippingInfoRequest, so one fee can be carried twice at different precisions.
        /// </summary>
        public double shippingFee;
    }
    public class B2COrderShippingInfoRequest
    {
        public string CompanyCode;
        public string ShippingCode;
        /// <summary>
        /// Float keeps about seven significant digits, so large fees or weights may lose their last
        /// digits.
        /// </summary>
        public float Shippingfee;
        public float Weight;
        public float Volumn;
    }
    public class B2COrderInvoiceInfoRequest
    {
        public int invoicetype;
        public string taxnumber;
        public string address;
        public string phonenumber;
        public string bank;
        public string banknumber;
        public string name;
        public string mobliePhone;
    }
    public class B2COrderPromotionInfoRequest
    {
        public double promotionfee;
        public string coupon;
        public int goodsId;
        public string promotionId;
        public string promotionname;
        public int inx;
        public int payCode;
    }
    public class B2COrderCreateResponse
    {
        public string tradeNo;
    }
    public class CarryCompanyResponse
    {
         /// <summary>
         /// Stays null until filled, so readers must check it before looping.
         /// </summary>
         public List<CarryCompany> companyList;
    }
    public class CarryCompany
    {
        public string code;
        public string name;
    }
    /// <summary>
    /// Every header field here is a string, including those that are int in B2COrderCreateRequest;
    /// it adds orderOriginalNum and channelNum and has no terminal field.
    /// </summary>
    public class OrderInfoClass
    {
        public string orderNum;
        public string orderOriginalNum;
        public string channelNum;
        public string channelCode;
        public string deliveryType;
        public string orderTime;
        public string payStatus;
        public string paymentTime;
        public string storeId;
        public string storeName;
        public string deptId;
        public string totalAmount;
        public string totalCount;
        public string totalDiscount;
        public string saleAmount;
        public string status;
        public string ddly;
        public string remark;
        public string userId;
        public string userName;
        public string userMphone;
        public string recvUserName;
        public string recvMphone;
        public string recvAddress;
        public string districtCode;
        public List<B2COrderItemInfoRequest> goodsList;
        public List<B2COrderPayInfoRequest> payList;
        public List<B2COrderShippingInfoRequest> shippingList;
        public List<B2COrderInvoiceInfoRequest> invoiceList;
        public List<B2COrderPromotionInfoRequest> promotionList;

    }
    public class CandDaoOrderCheckRequest
    {
        public string orderId;
    }
    public class CandDaoOrderCancelRequest
    {
        public string orderId;
        public string cancelReason;
    }
    public class CandDaoRefundAgreeOrRejectRequest
    {
         public string orderId;
          public int status;
          public string refuseReason;
    }
     public class CandDaoOrderShippingCreateRequest
    {
         /// <summary>
         /// Keyed by orderNum, while the other requests in this group name their key orderId.
         /// </summary>
         public string orderNum;
    }
}
