namespace obroLio  //POS退换货请求
{
    public class PosOrderReturnGood
    {
        /// <summary>
        /// 订单商品唯一guid
        /// </summary>
        public string goodsGuid { get; set; }
        /// <summary>
        /// 商品名称
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// 条码
        /// </summary>
        public string barcode { get; set; }
        /// <summary>
        /// 序号
        /// </summary>
        public string inx { get; set; }
        /// <summary>
        /// 部门
        /// </summary>
        public string deptId { get; set; }
        /// <summary>
        /// 数量(必填)
        /// </summary>
        public string count { get; set; }
        /// <summary>
        /// 单价（原价）
        /// </summary>
        public string price { get; set; }
        /// <summary>
        /// 金额（必填）
        /// </summary>
        public string amount { get; set; }
        /// <summary>
        /// 折扣
        /// </summary>
        public string discount { get; set; }
        /// <summary>
        /// 商品ID(EWX)
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// 商品内码
        /// </summary>
        public string code { get; set; }
        /// <summary>
        /// 商品总价
        /// </summary>
        public string totalAmount { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string remark { get; set; }
    }
}
