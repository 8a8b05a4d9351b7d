using System;
using System.IO;
using obroLio;
using TelvotixServer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace obroLio.Tests
{
    /// <summary>
    /// 测试自己的平台替身, 在 App.config 的 configServerUrl 所指的回环端口上; 第一次用到 Company 时启动
    /// </summary>
    static class Platform
    {
        /// <summary>
        /// Started on the first use of any Platform member, so the listener is up before the first
        /// request made through Platform.
        /// </summary>
        public static readonly TelvotixStandIn Server = Start();
        public static readonly string Company = "TX001";

        private static TelvotixStandIn Start()
        {
            TelvotixStandIn server = new TelvotixStandIn("http://127.0.0.1:18090/", Path.Combine(AppContext.BaseDirectory, "data.json"));
            server.Start();
            return server;
        }

        public static PosOrderInfo Sale(string storeId, string cashierNo, string flowNo)
        {
            Assert.True(telvotixUtil.GetPosOrderInfo(new PosOrderRequestInfo { FDBH = storeId, SKTNO = cashierNo, JLBH = flowNo }, Company, out PosOrderInfo sale, out string rMsg), rMsg);
            return sale;
        }

        /// <summary>
        /// 把一笔POS销售生成B2C订单, 返回tradeNo
        /// </summary>
        public static string NewTradeNo(string cashierNo = "02", string flowNo = "10001")
        {
            // Each call stores a new B2C order under a fresh number, so tests that share one sale
            // still get distinct tradeNos.
            Assert.True(telvotixUtil.SavePosOrderToTelvotix("张三", "广东省深圳市南山区", "440305", "科技园路1号", "518057", "13800138000", "", "", "", "0", Company, "", Sale("0101", cashierNo, flowNo), out string tradeNo, out string rMsg), rMsg);
            return tradeNo;
        }
    }
}
