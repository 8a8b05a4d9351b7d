using System;
using System.IO;
using obroLio;
using Xunit;

namespace obroLio.Tests
{
    public class DingTalkTests
    {
        [Fact]
        public void GetDingDingToken_GivesAccessToken()
        {
            Assert.True(telvotixUtil.GetDingDingToken(out string token, out string rMsg), rMsg);
            new DingTalkServer.DingTalkService().SendWorkMessage(token, "{\"msg\":{\"text\":{\"content\":\"token\"}}}");
        }

        [Fact]
        public void SendDingDingMsg_DeliversToConfiguredAgentAndUsers()
        {
            var request = new dingdingRequest { msg = new dingdingMsgRequest { msgtype = "text", text = new dingdingMsgItemRequest { content = "门店0101日结完成" } } };
            TextWriter console = Console.Out;
            var output = new StringWriter();
            // Console redirection affects the whole process; Platform turns off parallel runs, and
            // the finally block restores the console even if an assertion fails.
            Console.SetOut(output);
            try
            {
                Assert.True(telvotixUtil.SendDingDingMsg(request, out string rMsg));
                Assert.Equal("", rMsg);
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains("agent_id=20261211 userid_list=manager01 content=门店0101日结完成", output.ToString());
        }
    }
}
