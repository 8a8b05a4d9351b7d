/*
 * Xunit tests call the static telvotixUtil methods against Platform.Company and assert on their
 * boolean result. Each test passes the returned message as the assertion text, so a failing call
 * shows why. Several tests chain calls and rely on state the platform keeps between them. A token
 * fetched first feeds a print request, and a bill sent first must give the same server id when
 * scored. Confirming a checkout succeeds only after a pre-check, and a second registration of one
 * mobile must fail.
 */
using Newtonsoft.Json;
using obroLio;
using Xunit;

namespace obroLio.Tests
{
    public class PrintCrmTests
    {
        /// <summary>
        /// Builds the serialized bill the CRM tests send. Each test passes the same jlbh to all of
        /// its calls so they refer to one bill, and the tests use different numbers from each
        /// other.
        /// </summary>
        private static string Bill(long jlbh)
        {
            return JsonConvert.SerializeObject(new XsjlToCrmRequest { sktno = "02", jlbh = jlbh, content = "小票内容", status = 2 });
        }

        [Fact]
        public void SendPrintMsgToCloud_PrintsOnXinye()
        {
            Assert.True(telvotixUtil.SendPrintMsgToCloud(new CloudPrintRequest { order_id = "10001", deviceid = "XY0001", content = "<CB>订单10001</CB>" }, Platform.Company, out string rMsg), rMsg);
        }

        [Fact]
        public void YiLianPrint_NeedsTokenThePlatformGave()
        {
            Assert.True(telvotixUtil.GetYiLianToken("1012345678", Platform.Company, out string accessToken, out string rMsg), rMsg);
            Assert.False(string.IsNullOrEmpty(accessToken));
            var print = new YiLianMsgRequest { access_token = accessToken, machine_code = "YL0001", content = "订单10001", origin_id = "10001" };
            Assert.True(telvotixUtil.SendPrintMsgToYiLianCloud(print, Platform.Company, out rMsg), rMsg);
            // Swaps in a token the platform never issued, so the same request must now be refused
            // with the invalid-token message.
            print.access_token = "not-given";
            Assert.False(telvotixUtil.SendPrintMsgToYiLianCloud(print, Platform.Company, out rMsg));
            Assert.Contains("access_token无效", rMsg);
        }

        [Fact]
        public void SendXsjlToErp_SendsSaleRecord()
        {
            string content = JsonConvert.SerializeObject(new XsjlToErpRequest { sktno = "02", jlbh = 10001, content = "小票内容", status = 2 });
            Assert.True(telvotixUtil.SendXsjlToErp(content, Platform.Company, out string rMsg), rMsg);
        }

        [Fact]
        public void SendXsjlToCrm_ThenCalCrmBillCent_GiveTheSameServerBillid()
        {
            Assert.True(telvotixUtil.SendXsjlToCrm(Bill(30001), Platform.Company, out string rMsg, out string serverBillid), rMsg);
            Assert.False(string.IsNullOrEmpty(serverBillid));
            // Scoring bill 30001 must return the id the earlier send returned, which ties both
            // calls to one server-side bill.
            Assert.True(telvotixUtil.CalCrmBillCent(Bill(30001), Platform.Company, out rMsg, out string centBillid), rMsg);
            Assert.Equal(serverBillid, centBillid);
        }

        [Fact]
        public void CrmCheckout_ConfirmNeedsPreCheck()
        {
            // Confirming before any pre-check of bill 30002 must fail, so the order of these three
            // calls is what the test checks.
            Assert.False(telvotixUtil.SendConfirmCheckToCrm(Bill(30002), Platform.Company, out string rMsg));
            Assert.Contains("小票未预结账", rMsg);
            Assert.True(telvotixUtil.SendPreCheckToCrm(Bill(30002), Platform.Company, out rMsg), rMsg);
            Assert.True(telvotixUtil.SendConfirmCheckToCrm(Bill(30002), Platform.Company, out rMsg), rMsg);
        }

        [Fact]
        public void CrmVipRegister2_RegistersMobileOnce()
        {
            var vip = new CrmVipRegisterRequest { mobile = "13900139000", vipName = "李四", hyktype = "2" };
            Assert.True(telvotixUtil.CrmVipRegister2(vip, Platform.Company, out CrmVipRegisterResponse response, out string rMsg), rMsg);
            Assert.False(string.IsNullOrEmpty(response.vipCode));
            Assert.False(string.IsNullOrEmpty(response.vipId));
            Assert.Equal("2", response.vipCardTypeId);
            // Sending the same request again must fail, with a message saying the mobile is
            // already registered.
            Assert.False(telvotixUtil.CrmVipRegister2(vip, Platform.Company, out _, out rMsg));
            Assert.Contains("手机号已注册", rMsg);
        }
    }
}
