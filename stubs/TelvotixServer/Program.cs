// 替身: TELVOTIX 平台及其 SAAS 配置服务的简单替身 (见 shared/telvotix-standin.md), 不是平台本身.
// 每个答复都由请求和数据文件算出, 除本进程外不保存任何东西; 每个请求写一行: op, data, RetCode.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using obroLio;

namespace TelvotixServer
{
    public class Program
    {
        /// <summary>
        /// 参数: 监听地址 (默认 http://127.0.0.1:8090/), 数据文件 (默认程序旁的 data.json)
        /// </summary>
        public static void Main(string[] args)
        {
            string url = args.Length > 0 ? args[0] : "http://127.0.0.1:8090/";
            string dataPath = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "data.json");
            new TelvotixStandIn(url, dataPath).Start();
            Console.WriteLine("TELVOTIX 平台替身已启动: " + url);
            Thread.Sleep(Timeout.Infinite);
        }
    }

    public class TelvotixStandIn
    {
        private const string ConfigOp = "TELVOTIX.BFLIB.SAASCONFIG.GETLIST";

        private readonly string url;
        private readonly string appKey;
        private readonly string appSecret;
        private readonly JObject data;
        private readonly HttpListener listener = new HttpListener();
        private long lastNumber = long.Parse(DateTime.Now.ToString("yyMMdd")) * 1000000;

        //平台保存的内容(只在本进程内)
        public readonly Dictionary<string, B2COrderCreateRequest> b2cOrders = new Dictionary<string, B2COrderCreateRequest>();
        public readonly Dictionary<string, PosSaveOrderParam> posOrders = new Dictionary<string, PosSaveOrderParam>();
        private readonly HashSet<string> yiLianTokens = new HashSet<string>();
        private readonly Dictionary<string, string> crmBills = new Dictionary<string, string>();
        private readonly HashSet<string> preCheckedBills = new HashSet<string>();
        private readonly HashSet<string> vipMobiles = new HashSet<string>();

        public TelvotixStandIn(string url, string dataPath)
        {
            this.url = url;
            data = JObject.Parse(File.ReadAllText(dataPath));
            appKey = (string)data["appKey"];
            appSecret = (string)data["appSecret"];
        }

        public void Start()
        {
            listener.Prefixes.Add(url);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Answer(context);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string op = context.Request.QueryString["op"] ?? "";
            string body;
            using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            JToken requestData = null;
            string retCode = "0";
            string retMsg = "";
            JToken result;
            try
            {
                if (!string.Equals(context.Request.QueryString["source"], appKey, StringComparison.OrdinalIgnoreCase)
                    || !string.Equals(context.Request.QueryString["verifycode"], BaseUtilsNew.Security.GetMD5(appSecret + body + appSecret, "utf-8"), StringComparison.OrdinalIgnoreCase))
                {
                    throw Refuse("source或verifycode校验失败");
                }
                try
                {
                    requestData = JObject.Parse(body)["data"];
                }
                catch (JsonReaderException)
                {
                    throw Refuse("报文不是JSON");
                }
                result = JToken.FromObject(Handle(op, requestData));
            }
            catch (Exception ex)
            {
                retCode = "1";
                retMsg = ex.Message;
                result = "";
            }
            bool config = op == ConfigOp;
            JObject reply = new JObject
            {
                [config ? "retCode" : "RetCode"] = retCode,
                [config ? "retMsg" : "RetMsg"] = retMsg,
                [config ? "data" : "Data"] = result
            };
            Console.WriteLine("{0} {1} {2}", op, requestData?.ToString(Formatting.None), retCode);
            byte[] bytes = Encoding.UTF8.GetBytes(reply.ToString(Formatting.None));
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private object Handle(string op, JToken request)
        {
            switch (op)
            {
                case ConfigOp:
                    {
                        string companyCode = (string)request["companyCode"];
                        JToken company = data["companies"].FirstOrDefault(c => (string)c["companyCode"] == companyCode)
                            ?? throw Refuse("公司代码不存在: " + companyCode);
                        JArray list = new JArray(new JObject
                        {
                            ["companyCode"] = company["companyCode"],
                            ["companyName"] = company["companyName"],
                            ["sysid"] = company["sysid"],
                            ["telvotixUrl"] = url,
                            ["telvotixAppKey"] = appKey,
                            ["telvotixAppSecret"] = appSecret
                        });
                        return DesEncrypt(list.ToString(Formatting.None), appSecret);
                    }
                case "TELVOTIX.POS.GET.ORDER.INFO":
                    {
                        PosOrderRequestInfo find = request.ToObject<PosOrderRequestInfo>();
                        return data["posSales"].FirstOrDefault(s => (string)s["storeId"] == find.FDBH && (string)s["cashierNo"] == find.SKTNO && (string)s["flowNo"] == find.JLBH)
                            ?? throw Refuse("POS销售不存在: " + find.FDBH + "/" + find.SKTNO + "/" + find.JLBH);
                    }
                case "TELVOTIX.B2CINT.ORDER.CREATE":
                    {
                        B2COrderCreateRequest order = request.ToObject<B2COrderCreateRequest>();
                        if (string.IsNullOrEmpty(order.orderNum) || order.goodsList == null || order.goodsList.Count == 0)
                        {
                            throw Refuse("orderNum或goodsList为空");
                        }
                        string tradeNo = NewNumber();
                        b2cOrders[tradeNo] = order;
                        return new B2COrderCreateResponse { tradeNo = tradeNo };
                    }
                case "TELVOTIX.B2COUT.ORDER.QUERY":
                    {
                        string tradeNo = (string)request["orderNum"];
                        if (tradeNo == null || !b2cOrders.TryGetValue(tradeNo, out B2COrderCreateRequest order))
                        {
                            throw Refuse("订单不存在: " + tradeNo);
                        }
                        OrderInfoClass info = JObject.FromObject(order).ToObject<OrderInfoClass>();
                        info.orderNum = tradeNo;
                        info.orderOriginalNum = order.orderNum;
                        info.channelCode = order.ChannelCode;
                        info.channelNum = order.orderNum;
                        info.deliveryType = order.DeliveryType.ToString();
                        info.payStatus = order.paystatus.ToString();
                        info.status = order.status.ToString();
                        info.totalCount = Math.Round(decimal.Parse(order.totalCount, CultureInfo.InvariantCulture), MidpointRounding.AwayFromZero).ToString("F0");
                        return info;
                    }
                case "TELVOTIX.POS.SAVE.ORDER":
                    {
                        PosSaveOrderParam order = request.ToObject<PosSaveOrderParam>();
                        if (string.IsNullOrEmpty(order.orderNum) || order.goodsList == null || order.goodsList.Count == 0)
                        {
                            throw Refuse("orderNum或goodsList为空");
                        }
                        posOrders[order.orderNum] = order;
                        return "";
                    }
                case "TELVOTIX.POS.SAVE.ORDERSTATUS":
                    {
                        List<PosOrderStatusSendRequestInfo> items = request.ToObject<List<PosOrderStatusSendRequestInfo>>();
                        List<string> errorOrders = items.Where(i => !Kept(i.orderNum) || (i.status != 3 && i.status != 5)).Select(i => i.orderNum).ToList();
                        return new PosOrderStatusSendResponseInfo { totalCount = items.Count, successCount = items.Count - errorOrders.Count, ErrorOrders = string.Join(";", errorOrders) };
                    }
                case "TELVOTIX.POS.SAVE.REFUNDORDER":
                    {
                        PosOrderRefundRequestInfo refund = request.ToObject<PosOrderRefundRequestInfo>();
                        RequireKept(refund.orderNum.ToString());
                        if (refund.status < 1 || refund.status > 3)
                        {
                            throw Refuse("退款状态不对: " + refund.status);
                        }
                        return new JObject();
                    }
                case "TELVOTIX.POS.SAVE.RETURNORDER":
                    {
                        PosOrderReturnRequestInfo back = request.ToObject<PosOrderReturnRequestInfo>();
                        RequireKept(back.orderNum);
                        if (back.returnFlag != "R" && back.returnFlag != "H")
                        {
                            throw Refuse("returnFlag只能是R或H");
                        }
                        if (back.goodsList == null || back.goodsList.Count == 0)
                        {
                            throw Refuse("没有退换货商品");
                        }
                        return new JObject();
                    }
                case "TELVOTIX.CANDAO.EXTACCEPTORDER":
                case "TELVOTIX.CANDAO.EXTAPICANCELORDER":
                case "TELVOTIX.CANDAO.REFUND.STATUS":
                    if (string.IsNullOrEmpty((string)request["orderId"]))
                    {
                        throw Refuse("orderId为空");
                    }
                    return "";
                case "TELVOTIX.CANDAO.ORDERSTANDARD":
                case "TELVOTIX.LOGISTICS.SFEXPRESSCITY.PRECREATEORDER":
                    RequireKept((string)request["orderNum"]);
                    return "";
                case "TELVOTIX.LOGISTICS.SFEXPRESSCITY.CREATEORDER":
                    return new { orderNum = RequireKept((string)request["orderNum"]), deliveryNo = NewNumber() };
                case "TELVOTIX.LOGISTICS.DEPPONORDER.QUERY":
                    {
                        string expressNo = (string)request["expressNo"];
                        return data["depponTraces"].FirstOrDefault(t => (string)t["tracking_number"] == expressNo)
                            ?? throw Refuse("没有该单号的轨迹: " + expressNo);
                    }
                case "TELVOTIX.B2COUT.LOGISTICSCOMPANY.QUERY":
                    return new JObject { ["companyList"] = data["carriers"] };
                case "CPRINT.TELVOTIX.SENDMSG.CREATE":
                    {
                        CloudPrintRequest print = request.ToObject<CloudPrintRequest>();
                        if (string.IsNullOrEmpty(print.deviceid) || string.IsNullOrEmpty(print.content))
                        {
                            throw Refuse("deviceid或content为空");
                        }
                        Console.WriteLine("芯烨云打印 {0} 订单{1}: {2}", print.deviceid, print.order_id, print.content);
                        return "";
                    }
                case "CPRINT.TELVOTIX.YILIANTOKEN.CREATE":
                    {
                        if (string.IsNullOrEmpty((string)request))
                        {
                            throw Refuse("client_id为空");
                        }
                        string token = Guid.NewGuid().ToString("N");
                        yiLianTokens.Add(token);
                        return new YiLianTokenResponse { error = 0, error_description = "success", body = new YiLianTokenResponseItem { access_token = token, refresh_token = Guid.NewGuid().ToString("N"), expires_in = 2592000, scope = "all" } };
                    }
                case "CPRINT.TELVOTIX.YILIANMSG.CREATE":
                    {
                        YiLianMsgRequest print = request.ToObject<YiLianMsgRequest>();
                        if (print.access_token == null || !yiLianTokens.Contains(print.access_token))
                        {
                            throw Refuse("access_token无效");
                        }
                        if (string.IsNullOrEmpty(print.machine_code) || string.IsNullOrEmpty(print.content))
                        {
                            throw Refuse("machine_code或content为空");
                        }
                        Console.WriteLine("易联云打印 {0} {1}: {2}", print.machine_code, print.origin_id, print.content);
                        return "";
                    }
                case "TELVOTIX.ERP.SAVE.XSJL.GET":
                    {
                        XsjlToErpRequest xsjl = request.ToObject<XsjlToErpRequest>();
                        if (string.IsNullOrEmpty(xsjl.sktno) || string.IsNullOrEmpty(xsjl.content))
                        {
                            throw Refuse("sktno或content为空");
                        }
                        return "";
                    }
                case "TELVOTIX.CRM.VIP.SAVERSALEBILLARTICLES":
                    {
                        string bill = CrmBill(request);
                        if (!crmBills.ContainsKey(bill))
                        {
                            crmBills[bill] = NewNumber();
                        }
                        return CrmReply(crmBills[bill]);
                    }
                case "TELVOTIX.CRM.VIP.CALCRSALEBILLCENT":
                    {
                        string bill = CrmBill(request);
                        return crmBills.ContainsKey(bill) ? CrmReply(crmBills[bill]) : throw Refuse("小票未上传: " + bill);
                    }
                case "TELVOTIX.CRM.VIP.PRECHECKOUTBILL":
                    preCheckedBills.Add(CrmBill(request));
                    return "";
                case "TELVOTIX.CRM.VIP.CONFIRMCHECKOUTBILL":
                    {
                        string bill = CrmBill(request);
                        return preCheckedBills.Contains(bill) ? "" : throw Refuse("小票未预结账: " + bill);
                    }
                case "TELVOTIX.CRM.VIP.REGISTER2":
                    {
                        CrmVipRegisterRequest vip = request.ToObject<CrmVipRegisterRequest>();
                        if (string.IsNullOrEmpty(vip.mobile))
                        {
                            throw Refuse("mobile为空");
                        }
                        if (!vipMobiles.Add(vip.mobile))
                        {
                            throw Refuse("手机号已注册: " + vip.mobile);
                        }
                        string vipId = NewNumber();
                        return new CrmVipRegisterResponse { vipCode = "VIP" + vipId, vipId = vipId, vipCardTypeId = vip.hyktype };
                    }
                default:
                    throw Refuse("不支持的op: " + op);
            }
        }

        private bool Kept(string orderNum)
        {
            return orderNum != null && (b2cOrders.ContainsKey(orderNum) || posOrders.ContainsKey(orderNum));
        }

        private string RequireKept(string orderNum)
        {
            return Kept(orderNum) ? orderNum : throw Refuse("订单不存在: " + orderNum);
        }

        /// <summary>
        /// CRM小票: 一个sktno + jlbh 一张
        /// </summary>
        private static string CrmBill(JToken request)
        {
            XsjlToCrmRequest xsjl = request.ToObject<XsjlToCrmRequest>();
            return string.IsNullOrEmpty(xsjl.sktno) ? throw Refuse("sktno为空") : xsjl.sktno + "-" + xsjl.jlbh;
        }

        private static object CrmReply(string serverBillid)
        {
            return new { RetCode = "0", RetMsg = "", data = new XsjlToCrmResponse { serverBillid = serverBillid } };
        }

        private string NewNumber()
        {
            return (++lastNumber).ToString();
        }

        private static Exception Refuse(string reason)
        {
            return new InvalidOperationException(reason);
        }

        /// <summary>
        /// DES-CBC/PKCS7加密: key与IV都取key文本UTF-8的前8个字节, 密文为Base64
        /// </summary>
        private static string DesEncrypt(string text, string key)
        {
            byte[] keyBytes = Encoding.UTF8.GetBytes(key).Take(8).ToArray();
            using (DES des = DES.Create())
            {
                des.Key = keyBytes;
                return Convert.ToBase64String(des.EncryptCbc(Encoding.UTF8.GetBytes(text), keyBytes, PaddingMode.PKCS7));
            }
        }
    }
}
