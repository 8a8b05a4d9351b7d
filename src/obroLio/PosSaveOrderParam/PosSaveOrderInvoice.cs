/*
 * Invoice details for a POS order submission; only invoiceType is numeric and nullable, and every
 * other field is a string that defaults to null.
 */
namespace obroLio
{
    public class PosSaveOrderInvoice
    {
        public int? invoiceType { get; set; }
        public string taxNumber { get; set; }
        public string address { get; set; }
        public string PhoneNumber { get; set; }
        public string bank { get; set; }
        public string BankNumber { get; set; }
        public string name { get; set; }
        public string mobliePhone { get; set; }
    }
}
