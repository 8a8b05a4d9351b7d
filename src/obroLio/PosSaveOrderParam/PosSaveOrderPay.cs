/*
 * One payment entry of an order, with nullable code, amount and shipping fee.
 */
namespace obroLio
{
    public class PosSaveOrderPay
    {
        public int? payCode { get; set; }
        public int? payAmount { get; set; }
        public string transId { get; set; }
        public int? shippingFee { get; set; }
    }
}
