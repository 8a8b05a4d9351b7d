/*
 * One goods line of a POS order submission; numeric fields are nullable and stay null until set.
 */
namespace obroLio
{
    public class PosSaveOrderGood
    {
        public int? goodsId { get; set; }
        /// <summary>
        /// Backed by _goodsType, so it defaults to "0" instead of null.
        /// </summary>
        public string goodsType { set { _goodsType = value; } get { return _goodsType; } }
        public int? originalPrice { get; set; }
        public string goodsName { get; set; }
        public string storeId { get; set; }
        public int? inx { get; set; }
        public string deptId { get; set; }
        public int? count { get; set; }
        public int? price { get; set; }
        public int? amount { get; set; }
        public int? discount { get; set; }
        private string _goodsType = "0";
    }

}
