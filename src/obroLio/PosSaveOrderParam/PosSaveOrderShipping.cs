/*
 * One shipping entry of an order; fee, weight and volumn are nullable ints.
 */
namespace obroLio
{
    public class PosSaveOrderShipping
    {
        public string companyCode { get; set; }
        public string shippingCode { get; set; }
        public int? shippingFee { get; set; }
        public int? weight { get; set; }
        public int? volumn { get; set; }
    }
}
