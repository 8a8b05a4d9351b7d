namespace obroLio
{
    public  class XsjlToCrmRequest
    {
        public string sktno;//小票机编号
        public long jlbh;//小票机小票号
        public string content;//小票内容
        public int status;//小票类型 0统一小票 1,个人购物小票 2,销售小票
    }
    public class XsjlToCrmResponse
    {
        public string serverBillid;//CRM平台订单编号，不是小票号
    }
}
