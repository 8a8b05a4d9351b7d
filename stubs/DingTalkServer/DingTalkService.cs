// 替身: 钉钉工作通知服务 (DingTalkServer.DingTalkService) 的简单替身, 不连钉钉.
// GetAccessToken 按 dingdingTokenModel 的格式答复 token; SendWorkMessage 只接受自己发出的 token, 把通知写到标准输出.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DingTalkServer
{
    public class DingTalkService
    {
        private static readonly HashSet<string> tokens = new HashSet<string>();

        public string GetAccessToken(string appKey, string appSecret)
        {
            if (string.IsNullOrEmpty(appKey) || string.IsNullOrEmpty(appSecret))
            {
                return JsonConvert.SerializeObject(new { errcode = 40089, access_token = "", errmsg = "appkey或appsecret为空", expires_in = 0 });
            }
            string token = Guid.NewGuid().ToString("N");
            lock (tokens)
            {
                tokens.Add(token);
            }
            return JsonConvert.SerializeObject(new { errcode = 0, access_token = token, errmsg = "ok", expires_in = 7200 });
        }

        public void SendWorkMessage(string accessToken, string json)
        {
            lock (tokens)
            {
                if (accessToken == null || !tokens.Contains(accessToken))
                {
                    throw new InvalidOperationException("钉钉工作通知: 无效的access_token");
                }
            }
            JObject request = JObject.Parse(json);
            Console.WriteLine("钉钉工作通知 agent_id={0} userid_list={1} content={2}",
                request["agent_id"], request["userid_list"], request.SelectToken("msg.text.content"));
        }
    }
}
