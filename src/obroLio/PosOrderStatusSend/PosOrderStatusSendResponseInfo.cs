namespace obroLio
{
    /// <summary>
    /// POS交易状态(已完成，已关闭）通知BFDDID响应反馈(用于交易状态同步 请求入参: PosOrderStatusSendRequestInfo)
    /// </summary>
    public class PosOrderStatusSendResponseInfo
    {
        public int totalCount;
        /// <summary>
        /// 通知成功记录数
        /// </summary>
        public int successCount;
        /// <summary>
        /// 通知错误订单编号，分号分隔
        /// </summary>
        public string ErrorOrders;
    }
}
