using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using obroLio;
using Xunit;

namespace obroLio.Tests
{
    public class FulfilmentTests
    {
        [Fact]
        public void CanDaoOrderCheck_AcceptsOrder()
        {
            Assert.True(telvotixUtil.CanDaoOrderCheck(new CandDaoOrderCheckRequest { orderId = "CD20261211001" }, Platform.Company, out string rMsg), rMsg);
        }

        [Fact]
        public void CanDaoOrderCheck_EmptyOrderId_GivesPlatformReason()
        {
            Assert.False(telvotixUtil.CanDaoOrderCheck(new CandDaoOrderCheckRequest { orderId = "" }, Platform.Company, out string rMsg));
            Assert.Contains("orderId为空", rMsg);
        }

        [Fact]
        public void CanDaoOrderCancel_CancelsOrder()
        {
            Assert.True(telvotixUtil.CanDaoOrderCancel(new CandDaoOrderCancelRequest { orderId = "CD20261211002", cancelReason = "顾客取消" }, Platform.Company, out string rMsg), rMsg);
        }

        [Fact]
        public void CanDaoRefundAgreeOrReject_AnswersRefund()
        {
            Assert.True(telvotixUtil.CanDaoRefundAgreeOrReject(new CandDaoRefundAgreeOrRejectRequest { orderId = "CD20261211003", status = 1 }, Platform.Company, out string rMsg), rMsg);
        }

        [Fact]
        public void CanDaoShippingOrderCreate_ShipsKeptOrder()
        {
            Assert.True(telvotixUtil.CanDaoShippingOrderCreate(new CandDaoOrderShippingCreateRequest { orderNum = Platform.NewTradeNo() }, Platform.Company, out string rMsg), rMsg);
        }

        [Fact]
        public void CanDaoShippingOrderCreate_UnknownOrder_GivesPlatformReason()
        {
            Assert.False(telvotixUtil.CanDaoShippingOrderCreate(new CandDaoOrderShippingCreateRequest { orderNum = "404404" }, Platform.Company, out string rMsg));
            Assert.Contains("订单不存在: 404404", rMsg);
        }

        [Fact]
        public void SfExpressOrderPrecreate_AcceptsKeptOrder()
        {
            Assert.True(telvotixUtil.SfExpressOrderPrecreate(new CandDaoOrderShippingCreateRequest { orderNum = Platform.NewTradeNo() }, Platform.Company, out string rMsg), rMsg);
        }

        [Fact]
        public void SfExpressOrderCreate_ReturnsOrderAndDeliveryNumber()
        {
            string tradeNo = Platform.NewTradeNo();
            // orderNum echoes the kept trade number, and deliveryNo comes from the same counter as
            // trade numbers.
            JObject reply = telvotixUtil.SfExpressOrderCreate(new CandDaoOrderShippingCreateRequest { orderNum = tradeNo }, Platform.Company, out string rMsg);
            Assert.Equal("", rMsg);
            Assert.Equal(tradeNo, (string)reply["orderNum"]);
            Assert.False(string.IsNullOrEmpty((string)reply["deliveryNo"]));
        }

        [Fact]
        public void GetDepponOrderTrace_GivesTraceList()
        {
            Assert.True(telvotixUtil.GetDepponOrderTrace("DPK300012345678", Platform.Company, out List<depponQueryResponseItem> traceList, out string rMsg), rMsg);
            Assert.Equal(new[] { "GOT", "ARRIVAL" }, traceList.Select(t => t.status));
        }

        [Fact]
        public void GetCarryCompanyInfoList_GivesCarriers()
        {
            Assert.True(telvotixUtil.GetCarryCompanyInfoList("0", Platform.Company, out List<CarryCompany> carriers, out string rMsg), rMsg);
            Assert.Equal(new[] { "SF", "DBL" }, carriers.Select(c => c.code));
        }
    }
}
