using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using obroLio;
using Xunit;

namespace obroLio.Tests
{
    public class PosTests
    {
        [Fact]
        public void GetPosOrderInfo_FindsSaleByStoreTillReceipt()
        {
            PosOrderInfo sale = Platform.Sale("0101", "02", "10001");
            // The expected values are those of the data file's sale for store 0101, cashier 02,
            // flow 10001.
            Assert.Equal(10001, sale.flowNo);
            Assert.Equal(33.33, sale.totalMoney);
            Assert.Equal(new[] { "1", "3" }, sale.payList.Select(p => p.id));
        }

        [Fact]
        public void RefusedOp_ReachesRMsg()
        {
            Assert.False(telvotixUtil.GetPosOrderInfo(new PosOrderRequestInfo { FDBH = "0101", SKTNO = "02", JLBH = "99999" }, Platform.Company, out PosOrderInfo sale, out string rMsg));
            Assert.Null(sale);
            Assert.StartsWith("1;POS销售不存在", rMsg);
        }

        [Fact]
        public void SaasMode_NeedsAKnownCompany()
        {
            Assert.False(telvotixUtil.GetPosOrderInfo(new PosOrderRequestInfo(), "", out _, out string rMsg));
            Assert.Equal("SAAS模式,companyCode不能为空", rMsg);
            Assert.NotNull(Platform.Server);
            Assert.False(telvotixUtil.GetPosOrderInfo(new PosOrderRequestInfo(), "NOSUCH", out _, out rMsg));
            Assert.StartsWith("SAAS模式", rMsg);
            Assert.Contains("公司代码不存在", rMsg);
        }

        [Fact]
        public void SavePosOrderToTelvotix_KeepsOrderUnderTradeNo()
        {
            string tradeNo = Platform.NewTradeNo();
            B2COrderCreateRequest kept = Platform.Server.b2cOrders[tradeNo];
            Assert.Equal("10001", kept.orderNum);
            Assert.Equal("33.33", kept.totalAmount);
            Assert.Equal(3, kept.goodsList.Count);
        }

        [Fact]
        public void SavePosOrderToTelvotix_SharesEachPayOverGoods_LastGoodTakesRemainder()
        {
            B2COrderCreateRequest kept = Platform.Server.b2cOrders[Platform.NewTradeNo()];
            foreach (B2COrderPayInfoRequest pay in kept.payList)
            {
                // Each payment needs one share per good, in goods order, and the shares must add
                // up exactly to the payment; the decimal casts keep the sum exact, e.g. 6.00 +
                // 12.00 + 2.00 = 20.00.
                List<B2COrderPromotionInfoRequest> shares = kept.promotionList.Where(p => p.payCode == pay.payCode).ToList();
                Assert.Equal(kept.goodsList.Select(g => g.goodsId), shares.Select(s => s.goodsId));
                Assert.Equal((decimal)pay.payAmount, shares.Sum(s => (decimal)s.promotionfee));
            }
            //现金20.00: 10/33.33 -> 6.00, 20/33.33 -> 12.00, 最后一件取余数 2.00
            Assert.Equal(new[] { 6.00, 12.00, 2.00 }, kept.promotionList.Where(p => p.payCode == 1).Select(p => p.promotionfee));
        }

        [Fact]
        public void SavePosSaleInfo_SavesB2COrderAsPosOrderInCents()
        {
            string tradeNo = Platform.NewTradeNo("03", "20002");
            Assert.True(telvotixUtil.SavePosSaleInfo(tradeNo, Platform.Company, out string rMsg), rMsg);
            PosSaveOrderParam kept = Platform.Server.posOrders[tradeNo];
            Assert.Equal("20002", kept.orderOriginalNum);
            // Amounts are whole cents and must agree: goods 1229 + 770 and payments 1000 + 999
            // both give the total of 1999.
            Assert.Equal(1999, kept.totalAmount);
            Assert.Equal(new int?[] { 1229, 770 }, kept.goodsList.Select(g => g.amount));
            Assert.Equal(new int?[] { 1000, 999 }, kept.payList.Select(p => p.payAmount));
        }

        [Fact]
        public void SavePosXsjl_SavesOrderGivenAsJson()
        {
            var order = new PosSaveOrderParam { orderNum = "X20261211", storeId = "0101", totalAmount = 500, goodsList = new List<PosSaveOrderGood> { new PosSaveOrderGood { goodsId = 6001, count = 1, amount = 500 } } };
            Assert.True(telvotixUtil.SavePosXsjl(JsonConvert.SerializeObject(order), Platform.Company, out string rMsg, out _), rMsg);
            Assert.Equal(500, Platform.Server.posOrders["X20261211"].goodsList[0].amount);
        }

        [Fact]
        public void SendOrderStatusToPos_ListsUnknownOrders()
        {
            string tradeNo = Platform.NewTradeNo();
            var statusList = new List<PosOrderStatusSendRequestInfo>
            {
                new PosOrderStatusSendRequestInfo { storeId = "0101", orderNum = tradeNo, status = 3 },
                new PosOrderStatusSendRequestInfo { storeId = "0101", orderNum = "404404", status = 3 }
            };
            Assert.True(telvotixUtil.SendOrderStatusToPos(statusList, Platform.Company, out string errorOrders, out string rMsg), rMsg);
            Assert.Equal("404404", errorOrders);
        }

        [Fact]
        public void PosOrderRefund_AcceptsKeptOrder()
        {
            var refund = new PosOrderRefundRequestInfo { storeId = "0101", cashierNo = "02", orderNum = long.Parse(Platform.NewTradeNo()), status = 1, amount = 1000 };
            Assert.True(telvotixUtil.PosOrderRefund(refund, Platform.Company, out string rMsg, out PosOrderRefundResponseInfo response), rMsg);
            Assert.NotNull(response);
        }

        [Fact]
        public void PosOrderReturn_AcceptsKeptOrder()
        {
            var back = new PosOrderReturnRequestInfo { orderNum = Platform.NewTradeNo(), storeId = "0101", returnFlag = "R", goodsList = new List<PosOrderReturnGood> { new PosOrderReturnGood { id = "6001", count = "1", amount = "2.00" } } };
            Assert.True(telvotixUtil.PosOrderReturn(back, Platform.Company, out string rMsg, out PosOrderReturnResponseInfo response), rMsg);
            Assert.NotNull(response);
        }
    }
}
