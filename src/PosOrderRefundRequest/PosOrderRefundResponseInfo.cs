namespace obroLio
{
    /// <summary>
    /// POS物理退款反馈BFDDID请求响应
    /// </summary>
    public class PosOrderRefundResponseInfo
    {
    }
}
