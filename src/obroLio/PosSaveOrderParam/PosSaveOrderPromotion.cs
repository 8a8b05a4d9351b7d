/*
 * One promotion entry of an order; goodsId uses the same nullable int type as
 * PosSaveOrderGood.goodsId.
 */
namespace obroLio
{
    public class PosSaveOrderPromotion
    {
        public int? promotionFee { get; set; }
        public string coupon { get; set; }
        public int? goodsId { get; set; }
        public string promotionId { get; set; }
        public string promotionName { get; set; }
    }
}
