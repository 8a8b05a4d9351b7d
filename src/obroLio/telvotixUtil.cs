/*
 * Sends signed JSON requests to a remote gateway and turns its replies into typed results, a bool,
 * and an error message. Every public wrapper picks an op code and calls ProcessTELVOTIXFun, which
 * resolves credentials, builds and signs the envelope through SignMd5, posts it with
 * RequestPostData, and unwraps the RetCode/Data reply. Credentials come either from static fields
 * read once from app settings or, in multi-tenant mode, from a per-company lookup keyed by
 * companyCode. Across the wrappers, an empty rMsg is the only success signal.
 * SavePosOrderToTelvotix converts a POS sale into an order and spreads each payment over its
 * goods, and SavePosSaleInfo reads such an order back and re-posts it with money in cents.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;

namespace obroLio
{
    public class telvotixUtil
    {
        /// <summary>
        /// Multi-tenant mode is on only when the setting exists and equals "TRUE" ignoring case,
        /// since it is upper-cased before comparing; a missing key means off. Like the other static
        /// fields, it is read once when the type is initialized, so later edits to the setting are
        /// not seen.
        /// </summary>
        private static bool isSaasVersion = (ConfigurationManager.AppSettings["IsSaasVersion"] != null && ConfigurationManager.AppSettings["IsSaasVersion"].ToUpper().Equals("TRUE"));
        //开启多租户模式：应用 系统平台分开设置配置文件

        //未开启多租户模式下，读取appset中的配置信息
        private static string _telvotixServerUrl = ConfigurationManager.AppSettings["telvotixServerUrl"] == null ? "" : ConfigurationManager.AppSettings["telvotixServerUrl"].Trim();
        /// <summary>
        /// Non-multi-tenant credentials; a missing key becomes an empty string and present values
        /// are trimmed, so a blank secret still produces a signature rather than an error.
        /// </summary>
        private static string _telvotixAppSecret = ConfigurationManager.AppSettings["telvotixAppSecret"] == null ? "" : ConfigurationManager.AppSettings["telvotixAppSecret"].Trim();
        private static string _telvotixAppKey = ConfigurationManager.AppSettings["telvotixAppKey"] == null ? "" : ConfigurationManager.AppSettings["telvotixAppKey"].Trim();
        /// <summary>
        /// Used as the dest query value outside multi-tenant mode; the multi-tenant branch of
        /// ProcessTELVOTIXFun assigns the same literal.
        /// </summary>
        private static string _telvotixAppDestKey = "TELVOTIX"; //默认db后台

        /// <summary>
        /// These four settings feed only GetDingDingToken and SendDingDingMsg; dingAgencyId is
        /// converted to a number at send time, not here.
        /// </summary>
        private static string dingAppSecret = ConfigurationManager.AppSettings["dingAppSecret"] == null ? "" : ConfigurationManager.AppSettings["dingAppSecret"].Trim();
        private static string dingAppKey = ConfigurationManager.AppSettings["dingAppKey"] == null ? "" : ConfigurationManager.AppSettings["dingAppKey"].Trim();
        private static string dingUserId = ConfigurationManager.AppSettings["dingUserId"] == null ? "" : ConfigurationManager.AppSettings["dingUserId"].Trim();
        private static string dingAgencyId = ConfigurationManager.AppSettings["dingAgencyId"] == null ? "" : ConfigurationManager.AppSettings["dingAgencyId"].Trim();

        /// <summary>
        /// Written as ChannelCode on every order built by SavePosOrderToTelvotix.
        /// </summary>
        private static string channelCode = "100002";//线下渠道
        /// <summary>
        /// 通用业务处理函数
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="op"></param>
        /// <param name="jsonDataObject"></param>
        /// <param name="rMsg"></param>
        /// <returns></returns>
        private static T ProcessTELVOTIXFun<T>(string op, string companyCode, object jsonDataObject, out string rMsg) where T : class
        {
            // The credential set is resolved per call, so in multi-tenant mode two calls with
            // different company codes reach different servers with different keys.
            string serverUrl = string.Empty;
            string appSecret = string.Empty;
            string appKey = string.Empty;
            string appDestKey = string.Empty;

            // In multi-tenant mode the company code is mandatory and the server URL, secret and
            // key come from ConfigUtils.GetConfigInfoList; a null result there ends the call with
            // that lookup's message prefixed by a mode tag.
            if (isSaasVersion)
            {
                //开启多租户
                if (string.IsNullOrEmpty(companyCode))
                {
                    // Returning null with a non-empty rMsg is the failure shape every caller
                    // checks, since callers test rMsg and not the return value.
                    rMsg = "SAAS模式,companyCode不能为空";
                    return null;
                }

                //开启多租户模式，通过汇通转换要执行bfplat提供的系统id
                string sysid = ConfigurationManager.AppSettings["sysid"];
                // The lookup writes straight into rMsg, which is why rMsg must be reset further
                // down on the success path.
                ConfigInfoResponse configInfoResponse = ConfigUtils.GetConfigInfoList(companyCode, sysid, out rMsg);
                if (configInfoResponse == null)
                {
                    rMsg = "SAAS模式 " + rMsg;
                    return null;
                }

                serverUrl = configInfoResponse.telvotixUrl;
                appSecret = configInfoResponse.telvotixAppSecret;
                appKey = configInfoResponse.telvotixAppKey;
                appDestKey = "TELVOTIX";
            }
            else
            {
                serverUrl = _telvotixServerUrl;
                appSecret = _telvotixAppSecret;
                appKey = _telvotixAppKey;
                appDestKey = _telvotixAppDestKey;

            }

            // Clears any text the config lookup left in rMsg when it still returned a config;
            // without this reset a successful call could look failed to the wrappers, which test
            // only IsNullOrEmpty(rMsg).
            rMsg = string.Empty;
            string data = string.Empty;

            // A string payload is inserted into the envelope verbatim, so it must already be JSON
            // text (an object, array, number or quoted string); any other object is serialized by
            // Json.NET. A null payload throws here on GetType.
            if (jsonDataObject.GetType().FullName == "System.String")
            {
                data = jsonDataObject.ToString();
            }
            else
            {
                data = JsonConvert.SerializeObject(jsonDataObject);
            }
            // Local time to the second with no zone; it is part of the signed body, so it must be
            // built before signing.
            string timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // The envelope is built by string concatenation with data inserted raw, for example
            // data {"a":1} gives {"format":"json","timestamp":"<timestamp>","data":{"a":1}}; a
            // payload that is not valid JSON makes the whole body invalid.
            string postdata = @"{""format"":""json"",""timestamp"":""" + timestamp + @""",""data"":" + data + "}";
            // The signature is the uppercase hex MD5 of secret + body + secret, taken over the
            // exact string posted. RequestPostData also encodes it as UTF-8, so the bytes signed
            // and sent match; changing the body after this line would break the match.
            var signature = SignMd5(Encoding.UTF8, appSecret + postdata + appSecret);

            // The URL is serverUrl?source=appKey&dest=destKey&op=op&verifycode=signature, with
            // each value inserted as is, without URL escaping.
            var postdataUrl = string.Format("{0}?source={1}&dest={2}&op=" + op + "&verifycode=" + signature, serverUrl, appKey, appDestKey);
            // Exceptions from the HTTP call, such as a timeout or a WebException on an error
            // status, are not caught here or in the gateway wrappers, so they reach the wrappers'
            // callers.
            var resStr = RequestPostData(postdataUrl, postdata);
            // The reply must be a JSON object with a RetCode; a non-object reply makes
            // JObject.Parse throw, and a missing RetCode makes the indexer return null and the
            // ToString call throw.
            var resObj = JObject.Parse(resStr);
            if (resObj["RetCode"].ToString() != "0")
            {
                // The message is code;message;sub-message, for example RetCode 12 and RetMsg x
                // with no SubRetMsg gives "12;x;", keeping the trailing separator when the
                // sub-message is absent.
                rMsg = resObj["RetCode"].ToString() + ";" + resObj["RetMsg"].ToString() + ";" + (resObj.Property("SubRetMsg") != null ? resObj["SubRetMsg"].ToString() : "");
                return null;
            }

            // For T string the Data token's text is returned as is: an object or array as JSON
            // text, and a string value without its quotes. For any other T, including JObject, the
            // text is deserialized into T by Json.NET.
            T t = default(T);
            if (typeof(T).FullName == "System.String")
            {
                t = resObj["Data"].ToString() as T;
            }
            else
            {
                t = JsonConvert.DeserializeObject<T>(resObj["Data"].ToString());
            }
            return t;
        }

        /// <summary>
        /// Hashes the encoded bytes and appends each of the 16 bytes as two uppercase hex digits,
        /// so the result is always 32 characters; for example byte 0x0A becomes "0A".
        /// </summary>
        private static string SignMd5(Encoding encode, string str)
        {
            string sSign = "";

            MD5 md5 = MD5.Create();
            byte[] result = md5.ComputeHash(encode.GetBytes(str));
            for (int i = 0; i < result.Length; i++)
            {
                sSign = sSign + result[i].ToString("X2");
            }
            return sSign;
        }

        /// <summary>
        /// Posts PostData as a UTF-8 body with the given content type and returns the whole
        /// response body decoded as UTF-8. ContentLength is the byte count, not the character
        /// count, so a three-byte UTF-8 character adds three.
        /// </summary>
        private static string RequestPostData(string POSTURL, string PostData, string contentType = "application/json")
        {
            HttpWebRequest hr = (HttpWebRequest)WebRequest.Create(POSTURL);
            hr.Method = "POST";

            var encoder = new System.Text.UTF8Encoding();
            byte[] bytes = encoder.GetBytes(PostData);
            //设置请求的 ContentType
            hr.ContentType = contentType;
            //设置发送的 Body
            hr.ContentLength = bytes.Length;
            // 30000 ms is 30 seconds; it bounds both opening the request stream and waiting for
            // the response.
            hr.Timeout = 30000;
            // The request stream is disposed before GetResponse so the full body has been written
            // when the response is requested.
            using (Stream reqStream = hr.GetRequestStream())
            {
                reqStream.Write(bytes, 0, bytes.Length);
            }
            //GetResponse并返回HttpWebResponse，进一步得到数据内容：
            HttpWebResponse res = (HttpWebResponse)hr.GetResponse();
            {
                string ReturnVal = string.Empty;

                // The response is decoded as UTF-8 whatever charset the server declares.
                System.Text.Encoding encoding = System.Text.Encoding.GetEncoding("UTF-8");
                using (StreamReader sr = new StreamReader(res.GetResponseStream(), encoding))
                {
                    ReturnVal = sr.ReadToEnd();
                    sr.Close();
                }
                return ReturnVal;
            }
        }

        /// <summary>
        /// 提交订单审核处理结果
        /// </summary>
        /// <param name="candDaoOrderCheckRequest"></param>
        /// <param name="rMsg"></param>
        /// <returns></returns>
        public static bool CanDaoOrderCheck(CandDaoOrderCheckRequest candDaoOrderCheckRequest, string companyCode, out string rMsg)
        {
            rMsg = string.Empty;
            bool bRes = false;
            // The unwrapped Data is discarded; the bool comes only from whether rMsg stayed empty.
            ProcessTELVOTIXFun<object>("TELVOTIX.CANDAO.EXTACCEPTORDER", companyCode, candDaoOrderCheckRequest, out rMsg);
            if (string.IsNullOrEmpty(rMsg))
            {
                bRes = true;
            }
            return bRes;
        }

        /// <summary>
        /// 提交售后申请审核处理结果
        /// </summary>
        /// <param name="candDaoRefundAgreeOrRejectRequest"></param>
        /// <param name="rMsg"></param>
        /// <returns></returns>
        public static bool CanDaoRefundAgreeOrReject(CandDaoRefundAgreeOrRejectRequest candDaoRefundAgreeOrRejectRequest, string companyCode, out string rMsg)
        {
            rMsg = string.Empty;
            bool bRes = false;
            // Same pattern: only rMsg decides the result and the reply data is dropped.
            ProcessTELVOTIXFun<object>("TELVOTIX.CANDAO.REFUND.STATUS", companyCode, candDaoRefundAgreeOrRejectRequest, out rMsg);
            if (string.IsNullOrEmpty(rMsg))
            {
                bRes = true;
            }
            return bRes;
        }

        /// <summary>
        /// 提交订单取消处理结果
        /// </summary>
        /// <param name="candDaoOrderCancelRequest"></param>
        /// <param name="rMsg"></param>
        /// <returns></returns>
        public static bool CanDaoOrderCancel(CandDaoOrderCancelRequest candDaoOrderCancelRequest, string companyCode, out string rMsg)
        {
            rMsg = string.Empty;
            bool bRes = false;
            // Same pattern as the two methods above, with a different op code.
            ProcessTELVOTIXFun<object>("TELVOTIX.CANDAO.EXTAPICANCELORDER", companyCode, candDaoOrderCancelRequest, out rMsg);
            if (string.IsNullOrEmpty(rMsg))
            {
                bRes = true;
            }
            return bRes;
        }

        /// <summary>
        /// 提交订单发货请求
        /// </summary>
        /// <param name="candDaoOrderShippingCreateRequest"></param>
        /// <param name="rMsg"></param>
        /// <returns></returns>
        public static bool CanDaoShippingOrderCreate(CandDaoOrderShippingCreateRequest candDaoOrderShippingCreateRequest, string companyCode, out string rMsg)
        {
            rMsg = string.Empty;
            bool bRes = false;
            // With T as string the Data is never deserialized, so any Data shape is accepted; the
            // value is then discarded.
            ProcessTELVOTIXFun<string>("TELVOTIX.CANDAO.ORDERSTANDARD", companyCode, candDaoOrderShippingCreateRequest, out rMsg);
            if (string.IsNullOrEmpty(rMsg))
            {
                bRes = true;
            }
            return bRes;
        }

        /// <summary>
        /// 顺丰快递预下单
        /// </summary>
        /// <param name="candDaoOrderShippingCreateRequest"></param>
        /// <returns></returns>
        public static bool SfExpressOrderPrecreate(CandDaoOrderShippingCreateRequest candDaoOrderShippingCreateRequest, string companyCode, out string rMsg)
        {
            rMsg = string.Empty;
            bool bRes = false;
            // Sends the same request type as CanDaoShippingOrderCreate under a different op code,
            // and ignores the reply data in the same way.
            ProcessTELVOTIXFun<string>("TELVOTIX.LOGISTICS.SFEXPRESSCITY.PRECREATEORDER", companyCode, candDaoOrderShippingCreateRequest, out rMsg);
            if (string.IsNullOrEmpty(rMsg))
            {
                bRes = true;
            }
            return bRes;
        }

        /// <summary>
        /// 顺丰快递下单
        /// </summary>
        /// <param name="candDaoOrderShippingCreateRequest"></param>
        /// <returns></returns>
        public static JObject SfExpressOrderCreate(CandDaoOrderShippingCreateRequest candDaoOrderShippingCreateRequest, string companyCode, out string rMsg)
        {

            rMsg = string.Empty;
            // Data is deserialized into a JObject; on a gateway error ProcessTELVOTIXFun already
            // returns null, and the check below keeps null whenever rMsg is set.
            JObject resJObject = ProcessTELVOTIXFun<JObject>("TELVOTIX.LOGISTICS.SFEXPRESSCITY.CREATEORDER", companyCode, candDaoOrderShippingCreateRequest, out rMsg);
            if (!string.IsNullOrEmpty(rMsg))
            {
                resJObject = null;
            }
            return resJObject;
        }

        #region POS相关
        /// <summary>
        /// 获取POS订单信息
        /// </summary>
        /// <param name="posOrderRequestInfo"></param>
        /// <param name="posOrderInfo"></param>
        /// <param name="rMsg"></param>
        /// <returns></returns>
        public static bool GetPosOrderInfo(PosOrderRequestInfo posOrderRequestInfo, string companyCode, out PosOrderInfo posOrderInfo, out string rMsg)
        {
            rMsg = string.Empty;
            posOrderInfo = null;
            bool bRes = false;
            // posOrderInfo is the deserialized Data on success and null on failure, because
            // ProcessTELVOTIXFun returns null on every error path.
            posOrderInfo = ProcessTELVOTIXFun<PosOrderInfo>("TELVOTIX.POS.GET.ORDER.INFO", companyCode, posOrderRequestInfo, out rMsg);
            if (string.IsNullOrEmpty(rMsg))
            {
                bRes = true;
            }
            return bRes;
        }

        /// <summary>
        /// 回写POS订单状态
        /// </summary>
        /// <param name="posOrderStatusSendRequestInfoList"></param>
        /// <param name="ErrorOrders"></param>
        /// <param name="rMsg"></param>
        /// <returns></returns>
        public static bool SendOrderStatusToPos(List<PosOrderStatusSendRequestInfo> posOrderStatusSendRequestInfoList, string companyCode, out string ErrorOrders, out string rMsg)
        {
            rMsg = string.Empty;
            bool bRes = false;
            // The list is serialized as a JSON array payload; Data comes back as text and is
            // parsed a second time into the status response.
            string body = ProcessTELVOTIXFun<string>("TELVOTIX.POS.SAVE.ORDERSTATUS", companyCode, posOrderStatusSendRequestInfoList, out rMsg);
            if (string.IsNullOrEmpty(rMsg))
            {
                bRes = true;
                PosOrderStatusSendResponseInfo posOrderStatusSendResponseInfo = JsonConvert.DeserializeObject<PosOrderStatusSendResponseInfo>(body);
                // ErrorOrders is assigned on both branches because out parameters must be set
                // before returning.
                ErrorOrders = posOrderStatusSendResponseInfo.ErrorOrders;
            }
            else
            {
                bRes = false;
                ErrorOrders = "";
            }
            return bRes;
        }
        #endregion

        #region POS易联云打印相关

        /// <summary>
        /// 发送订单打印消息(芯烨)
        /// </summary>
        /// <param name="CloudPrintRequestInfo"></param>
        /// <param name="companyCode"></param>
        /// <param name="rMsg"></param>
        /// <returns></returns>
        public static bool SendPrintMsgToCloud(CloudPrintRequest CloudPrintRequestInfo, string companyCode, out string rMsg)
        {
            rMsg = string.Empty;
            bool bRes = false;
            // Result data is ignored; only rMsg decides success.
            ProcessTELVOTIXFun<string>("CPRINT.TELVOTIX.SENDMSG.CREATE", companyCode, CloudPrintRequestInfo, out rMsg);
            if (string.IsNullOrEmpty(rMsg))
            {
                bRes = true;
            }
            else
            {
                bRes = false;
            }
            return bRes;
        }

        /// <summary>
        /// 获取易联云token
        /// </summary>
        /// <param name="client_id"></param>
        /// <returns></returns>
        public static bool GetYiLianToken(string client_id, string companyCode, out string accessToken, out string rMsg)
        {
            rMsg = string.Empty;
            bool bRes = false;
            accessToken = string.Empty;
            // client_id is a string, so it goes into the envelope verbatim and must itself be
            // valid JSON text, for example a quoted string, or the posted body is invalid.
            string body = ProcessTELVOTIXFun<string>("CPRINT.TELVOTIX.YILIANTOKEN.CREATE", companyCode, client_id, out rMsg);

            if (string.IsNullOrEmpty(rMsg))
            {
                bRes = true;
                // The token sits one level down in the Data text, under body.access_token.
                YiLianTokenResponse yiLianTokenResponse = JsonConvert.DeserializeObject<YiLianTokenResponse>(body);
                accessToken = yiLianTokenResponse.body.access_token;
            }
            else
            {
                bRes = false;
            }
            return bRes;
        }

        /// <summary>
        /// 推送打印订单消息 易联云
        /// </summary>
        /// <param name="CloudPrintRequestInfo"></param>
        /// <param name="companyCode"></param>
        /// <param name="rMsg"></param>
        /// <returns></returns>
        public static bool SendPrintMsgToYiLianCloud(YiLianMsgRequest CloudPrintRequestInfo, string companyCode, out string rMsg)
        {
            rMsg = string.Empty;
            bool bRes = false;
            // Same pattern as SendPrintMsgToCloud, with a different request type and op code.
            ProcessTELVOTIXFun<string>("CPRINT.TELVOTIX.YILIANMSG.CREATE", companyCode, CloudPrintRequestInfo, out rMsg);
            if (string.IsNullOrEmpty(rMsg))
            {
                bRes = true;
            }
            else
            {
                bRes = false;
            }
            return bRes;
        }

        #endregion

        #region 畅移相关函数

        /// <summary>
        /// 推送销售记录
        /// </summary>
        /// <param name="content"></param>
        /// <param name="companyCode"></param>
        /// <param name="rMsg"></param>
        /// <returns></returns>
        public static bool SendXsjlToErp(string content, string companyCode, out string rMsg)
        {
            rMsg = string.Empty;
            bool bRes = false;
            // content is a string, so it is posted verbatim as the data member and must already be
            // JSON text.
            ProcessTELVOTIXFun<string>("TELVOTIX.ERP.SAVE.XSJL.GET", companyCode, content, out rMsg);
            if (string.IsNullOrEmpty(rMsg))
            {
                bRes = true;
            }
            else
            {
                bRes = false;
            }
            return bRes;
        }

        /// <summary>
        /// 推送销售记录
        /// </summary>
        /// <param name="content"></param>
        /// <param name="companyCode"></param>
        /// <param name="rMsg"></param>
        /// <param name="reponse"></param>
        /// <returns></returns>
        public static bool SendXsjlToCrm(string content, string companyCode, out string rMsg, out string reponse)
        {
            rMsg = string.Empty;
            bool bRes = false;
            reponse = string.Empty;

            // content is posted verbatim and must already be JSON text, as with the other string
            // payloads.
            string body = ProcessTELVOTIXFun<string>("TELVOTIX.CRM.VIP.SAVERSALEBILLARTICLES", companyCode, content, out rMsg);
            if (string.IsNullOrEmpty(rMsg))
            {
                //水单号
                ChangyiInterfaceResultResponse changyiInterfaceResultResponse = JsonConvert.DeserializeObject<ChangyiInterfaceResultResponse>(body);
                XsjlToCrmResponse xsjlToCrmResponse = JsonConvert.DeserializeObject<XsjlToCrmResponse>(changyiInterfaceResultResponse.data.ToString());
                reponse = xsjlToCrmResponse.serverBillid;
                bRes = true;
            }
            else
            {
                bRes = false;
            }
            return bRes;
        }

        /// <summary>
        /// 结账预入账(CRM)
        /// </summary>
        /// <param name="content"></param>
        /// <param name="companyCode"></param>
        /// <param name="rMsg"></param>
        /// <returns></returns>
        public static bool SendPreCheckToCrm(string content, string companyCode, out string rMsg)
        {
            rMsg = string.Empty;
            bool bRes = false;
            // Only rMsg decides success; the reply data is discarded.
            ProcessTELVOTIXFun<string>("TELVOTIX.CRM.VIP.PRECHECKOUTBILL", companyCode, content, out rMsg);
            if (string.IsNullOrEmpty(rMsg))
            {
                bRes = true;
            }
            else
            {
                bRes = false;
            }
            return bRes;
        }

        /// <summary>
        /// 预结账确认入账(CRM)
        /// </summary>
        /// <param name="content"></param>
        /// <param name="companyCode"></param>
        /// <param name="rMsg"></param>
        /// <returns></returns>
        public static bool SendConfirmCheckToCrm(string content, string companyCode, out string rMsg)
        {
            rMsg = string.Empty;
            bool bRes = false;
            // Same shape as SendPreCheckToCrm, with a different op code.
            ProcessTELVOTIXFun<string>("TELVOTIX.CRM.VIP.CONFIRMCHECKOUTBILL", companyCode, content, out rMsg);
            if (string.IsNullOrEmpty(rMsg))
            {
                bRes = true;
            }
            else
            {
                bRes = false;
            }
            return bRes;
        }

        /// <summary>
        /// 计算积分(CRM)
        /// </summary>
        /// <param name="content"></param>
        /// <param name="companyCode"></param>
        /// <param name="rMsg"></param>
        /// <returns></returns>
        public static bool CalCrmBillCent(string content, string companyCode, out string rMsg, out string reponse)
        {
            rMsg = string.Empty;
            bool bRes = false;
            reponse = string.Empty;

            // Uses the same two-level unwrap as SendXsjlToCrm and returns serverBillid from the
            // inner data.
            string body = ProcessTELVOTIXFun<string>("TELVOTIX.CRM.VIP.CALCRSALEBILLCENT", companyCode, content, out rMsg);
            if (string.IsNullOrEmpty(rMsg))
            {
                ChangyiInterfaceResultResponse changyiInterfaceResultResponse = JsonConvert.DeserializeObject<ChangyiInterfaceResultResponse>(body);
                XsjlToCrmResponse xsjlToCrmResponse = JsonConvert.DeserializeObject<XsjlToCrmResponse>(changyiInterfaceResultResponse.data.ToString());
                reponse = xsjlToCrmResponse.serverBillid;
                bRes = true;
            }
            else
            {
                bRes = false;
            }
            return bRes;
        }

        /// <summary>
        /// 会员注册
        /// </summary>
        /// <param name="crmVipRegisterRequest"></param>
        /// <param name="companyCode"></param>
        /// <param name="crmVipRegisterResponse"></param>
        /// <param name="rMsg"></param>
        /// <returns></returns>
        public static bool CrmVipRegister2(CrmVipRegisterRequest crmVipRegisterRequest, string companyCode, out CrmVipRegisterResponse crmVipRegisterResponse, out string rMsg)
        {
            rMsg = string.Empty;
            crmVipRegisterResponse = null;
            bool bRes = false;
            // The response object is the deserialized Data on success and null on failure.
            crmVipRegisterResponse = ProcessTELVOTIXFun<CrmVipRegisterResponse>("TELVOTIX.CRM.VIP.REGISTER2", companyCode, crmVipRegisterRequest, out rMsg);
            if (string.IsNullOrEmpty(rMsg))
            {
                bRes = true;
            }
            return bRes;
        }

        #endregion

        #region POS销售主单相关
        /// <summary>
        /// Pos预下单 生成订单
        /// </summary>
        /// <param name="content"></param>
        /// <param name="companyCode"></param>
        /// <param name="rMsg"></param>
        /// <param name="reponse"></param>
        /// <returns></returns>
        public static bool SavePosXsjl(string content, string companyCode, out string rMsg, out string reponse)
        {
            rMsg = string.Empty;
            bool bRes = false;
            reponse = string.Empty;

            // Posts the caller's JSON text under the same op code that SavePosSaleInfo uses for
            // its converted order; reponse is left as the empty string set above.
            ProcessTELVOTIXFun<string>("TELVOTIX.POS.SAVE.ORDER", companyCode, content, out rMsg);
            if (string.IsNullOrEmpty(rMsg))
            {
                bRes = true;
            }
            else
            {
                bRes = false;
            }
            return bRes;
        }

        /// <summary>
        /// Pos退货 生成订单
        /// </summary>
        /// <param name="posOrderRefundRequestInfo"></param>
        /// <param name="companyCode"></param>
        /// <param name="rMsg"></param>
        /// <param name="posOrderRefundResponseInfo"></param>
        /// <returns></returns>
        public static bool PosOrderRefund(PosOrderRefundRequestInfo posOrderRefundRequestInfo, string companyCode, out string rMsg, out PosOrderRefundResponseInfo posOrderRefundResponseInfo)
        {
            rMsg = string.Empty;
            bool bRes = false;
            // The response object is null whenever rMsg is set.
            posOrderRefundResponseInfo = ProcessTELVOTIXFun<PosOrderRefundResponseInfo>("TELVOTIX.POS.SAVE.REFUNDORDER", companyCode, posOrderRefundRequestInfo, out rMsg);
            if (string.IsNullOrEmpty(rMsg))
            {
                bRes = true;
            }
            else
            {
                bRes = false;
            }
            return bRes;
        }

        /// <summary>
        /// Pos退换货 生成订单
        /// </summary>
        /// <param name="posOrderReturnRquestInfo"></param>
        /// <param name="companyCode"></param>
        /// <param name="rMsg"></param>
        /// <param name="posOrderReturnResponseInfo"></param>
        /// <returns></returns>
        public static bool PosOrderReturn(PosOrderReturnRequestInfo posOrderReturnRquestInfo, string companyCode, out string rMsg, out PosOrderReturnResponseInfo posOrderReturnResponseInfo)
        {
            rMsg = string.Empty;
            bool bRes = false;
            // Same shape as PosOrderRefund, with the return-order op code.
            posOrderReturnResponseInfo = ProcessTELVOTIXFun<PosOrderReturnResponseInfo>("TELVOTIX.POS.SAVE.RETURNORDER", companyCode, posOrderReturnRquestInfo, out rMsg);
            if (string.IsNullOrEmpty(rMsg))
            {
                bRes = true;
            }
            else
            {
                bRes = false;
            }
            return bRes;
        }

        /// <summary>
        /// POS订单生成发货
        /// </summary>
        /// <param name="telvotixOrder"></param>
        /// <param name="companyCode"></param>
        /// <param name="rMsg"></param>
        /// <returns></returns>
        public static bool SavePosSaleInfo(string telvotixOrder, string companyCode, out string rMsg)
        {
            // Runs in two gateway round trips: it reads the order by number through
            // GetB2cOrderInfo, converts it into a POS save request with money in integer cents,
            // then posts that request.
            rMsg = string.Empty;
            bool bRes = false;
            string jsonResult = "";
            // If the read fails, rMsg already holds the gateway message and the method stops
            // before any conversion.
            bRes = GetB2cOrderInfo(telvotixOrder, companyCode, out jsonResult, out rMsg);
            if (!bRes)
            {
                return bRes;
            }

            // jsonResult is the Data text returned by the query.
            OrderInfoClass orderInfoClass = JsonConvert.DeserializeObject<OrderInfoClass>(jsonResult);

            // int.Parse throws FormatException on text such as "" or "1.0" in deliveryType,
            // payStatus, totalCount or status. Amounts are multiplied by 100 and truncated toward
            // zero by the int cast, so "19.90" becomes 1990 and "12.345" becomes 1234.
            PosSaveOrderParam posSaveOrderRequest = new PosSaveOrderParam
            {
                channelCode = orderInfoClass.channelCode,
                channelNum = orderInfoClass.channelNum,
                deliveryType = int.Parse(orderInfoClass.deliveryType),
                deptId = orderInfoClass.deptId,
                districtCode = orderInfoClass.districtCode,
                orderNum = orderInfoClass.orderNum,
                orderOriginalNum = orderInfoClass.orderOriginalNum,
                paymentTime = orderInfoClass.paymentTime,
                payStatus = int.Parse(orderInfoClass.payStatus),
                recvAddress = orderInfoClass.recvAddress,
                recvMphone = orderInfoClass.recvMphone,
                recvUserName = orderInfoClass.recvUserName,
                remark = orderInfoClass.remark,
                storeId = orderInfoClass.storeId,
                userName = orderInfoClass.userName,
                userMphone = orderInfoClass.userMphone,
                userId = orderInfoClass.userId,
                totalCount = int.Parse(orderInfoClass.totalCount),
                status = int.Parse(orderInfoClass.status),
                orderTime = orderInfoClass.orderTime,
                totalAmount = (int)(Convert.ToDecimal(orderInfoClass.totalAmount) * 100),
                goodsList = new List<PosSaveOrderGood>(),
                invoiceList = new List<PosSaveOrderInvoice>(),
                payList = new List<PosSaveOrderPay>(),
                promotionList = new List<PosSaveOrderPromotion>(),
                shippingList = new List<PosSaveOrderShipping>()
            };

            // Unlike the invoice, shipping and promotion lists, goodsList and payList are iterated
            // without a null check, so a reply without them throws NullReferenceException.
            foreach (B2COrderItemInfoRequest item in orderInfoClass.goodsList)
            {
                // Each money field becomes truncated cents as in the header, count is truncated as
                // well (2.5 becomes 2), and an empty goods type defaults to "0".
                posSaveOrderRequest.goodsList.Add(new PosSaveOrderGood
                {
                    amount = (int)(Convert.ToDecimal(item.amount) * 100),
                    originalPrice = (int)(Convert.ToDecimal(item.originalPrice) * 100),
                    price = (int)(Convert.ToDecimal(item.price) * 100),
                    discount = (int)(Convert.ToDecimal(item.Discount) * 100),
                    count = (int)item.count,
                    deptId = item.deptId,
                    goodsId = item.goodsId,
                    goodsName = item.goodsname,
                    goodsType = (string.IsNullOrEmpty(item.goodstype) ? "0" : item.goodstype),
                    inx = item.inx,
                    storeId = item.storeId
                });
            }

            foreach (B2COrderPayInfoRequest payItem in orderInfoClass.payList)
            {
                // An empty transId is sent as "0"; payment and shipping fee become truncated
                // cents.
                posSaveOrderRequest.payList.Add(new PosSaveOrderPay
                {
                    payAmount = (int)(Convert.ToDecimal(payItem.payAmount) * 100),
                    payCode = payItem.payCode,
                    transId = string.IsNullOrEmpty(payItem.transId) ? "0" : payItem.transId,
                    shippingFee = (int)(Convert.ToDecimal(payItem.shippingFee) * 100)
                });
            }

            // The optional lists are copied only when present; otherwise the empty lists created
            // in the initializer are sent.
            if (orderInfoClass.invoiceList != null)
            {
                foreach (B2COrderInvoiceInfoRequest invoiceItem in orderInfoClass.invoiceList)
                {
                    posSaveOrderRequest.invoiceList.Add(new PosSaveOrderInvoice
                    {
                        address = invoiceItem.address,
                        bank = invoiceItem.bank,
                        BankNumber = invoiceItem.banknumber,
                        invoiceType = invoiceItem.invoicetype,
                        mobliePhone = invoiceItem.mobliePhone,
                        name = invoiceItem.name,
                        PhoneNumber = invoiceItem.phonenumber,
                        taxNumber = invoiceItem.taxnumber
                    });


                }
            }

            if (orderInfoClass.shippingList != null)
            {
                foreach (B2COrderShippingInfoRequest shippingItem in orderInfoClass.shippingList)
                {
                    // Shipping fee becomes truncated cents; volume and weight are truncated to
                    // whole numbers by the int cast.
                    posSaveOrderRequest.shippingList.Add(new PosSaveOrderShipping
                    {
                        companyCode = shippingItem.CompanyCode,
                        shippingCode = shippingItem.ShippingCode,
                        shippingFee = (int)(Convert.ToDecimal(shippingItem.Shippingfee) * 100),
                        volumn = (int)shippingItem.Volumn,
                        weight = (int)shippingItem.Weight
                    });
                }
            }

            if (orderInfoClass.promotionList != null)
            {
                foreach (B2COrderPromotionInfoRequest promotionItem in orderInfoClass.promotionList)
                {
                    // promotionFee is converted to truncated cents like the other amounts.
                    posSaveOrderRequest.promotionList.Add(new PosSaveOrderPromotion
                    {
                        coupon = promotionItem.coupon,
                        goodsId = promotionItem.goodsId,
                        promotionId = promotionItem.promotionId,
                        promotionName = promotionItem.promotionname,
                        promotionFee = (int)(Convert.ToDecimal(promotionItem.promotionfee) * 100)
                    });
                }
            }

            // The reply data is discarded; success depends only on rMsg.
            ProcessTELVOTIXFun<string>("TELVOTIX.POS.SAVE.ORDER", companyCode, posSaveOrderRequest, out rMsg);
            if (string.IsNullOrEmpty(rMsg))
            {
                bRes = true;
            }
            else
            {
                bRes = false;
            }
            return bRes;
        }

        /// <summary>
        /// 保存POS机订单信息，进行生成订单
        /// </summary>
        /// <param name="consigneeName"></param>
        /// <param name="consigneeRegionName"></param>
        /// <param name="consigneeRegion"></param>
        /// <param name="consigneeAddress"></param>
        /// <param name="consigneePost"></param>
        /// <param name="consigneeMPhone"></param>
        /// <param name="consigneePhone"></param>
        /// <param name="consigneeEMail"></param>
        /// <param name="consigneeSfzhm"></param>
        /// <param name="deliveryMode"></param>
        /// <param name="companyCode"></param>
        /// <param name="remark"></param>
        /// <param name="posOrderInfo"></param>
        /// <param name="telvotixOrderId"></param>
        /// <param name="rMsg"></param>
        /// <returns></returns>
        public static bool SavePosOrderToTelvotix(string consigneeName, string consigneeRegionName, string consigneeRegion, string consigneeAddress, string consigneePost, string consigneeMPhone, string consigneePhone, string consigneeEMail, string consigneeSfzhm, string deliveryMode, string companyCode, string remark, PosOrderInfo posOrderInfo, out string telvotixOrderId, out string rMsg)
        {
            // Builds an order from a POS sale: one line per good, one payment per POS payment, and
            // one promotion entry per payment and good pair that spreads the payment over the
            // goods. It returns the gateway's tradeNo on success.
            bool bRes = false;
            rMsg = string.Empty;
            telvotixOrderId = string.Empty;

            // orderTime is the current local time, while paymentTime is the POS sale time.
            // saleAmount and totalAmount are first set from totalMoney but are replaced after the
            // loops by the sum of the goods amounts.
            B2COrderCreateRequest b2cOrderRequest = new B2COrderCreateRequest
            {
                ChannelCode = channelCode,
                ddly = "0",
                DeliveryType = 0,
                deptId = "0",
                orderNum = posOrderInfo.flowNo.ToString(),
                orderTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                paymentTime = posOrderInfo.saleTime.ToString("yyyy-MM-dd HH:mm:ss"),
                paystatus = 1,//已支付
                storeId = posOrderInfo.storeId,
                userId = posOrderInfo.vipid.ToString(),
                status = 0,
                terminal = posOrderInfo.cashierNo,
                userName = consigneeName,
                userMphone = consigneeMPhone,
                recvAddress = consigneeAddress,
                recvMphone = consigneeMPhone,
                recvUserName = consigneeName,
                remark = remark,
                districtCode = consigneeRegion,
                invoiceList = new List<B2COrderInvoiceInfoRequest>(),
                shippingList = new List<B2COrderShippingInfoRequest>(),
                saleAmount = posOrderInfo.totalMoney.ToString("F2"),
                totalAmount = posOrderInfo.totalMoney.ToString("F2"),
                totalCount = "0",
                totalDiscount = "0",
                storeName = "",
                goodsList = new List<B2COrderItemInfoRequest>(),
                payList = new List<B2COrderPayInfoRequest>(),
                promotionList = new List<B2COrderPromotionInfoRequest>()
            };

            // Running totals over goodsList; amountSum is the denominator for the payment split
            // below.
            double totalCount = 0;
            double totalDiscount = 0;
            double totalAmount = 0;
            double saleAmount = 0;
            // A null goodsList or payList throws here or in the loops below. An empty goodsList
            // gives amountSum 0 and produces no goods or promotion entries.
            double amountSum = posOrderInfo.goodsList.Sum(o => o.amount);
            decimal payAmountSum = 0;
            int indexGoods = 0;
            int indexPromotion = 0;
            // amount is treated as the price after discount, so amount + discount is the price
            // before discount. originalPrice is that sum divided by count and rounded to 2 places,
            // for example amount 18, discount 2 and count 4 give 5.00.
            foreach (GoodInfo item in posOrderInfo.goodsList)
            {
                totalCount += item.count;
                totalAmount += (item.amount + item.discount);
                totalDiscount += item.discount;
                saleAmount += item.amount;
                b2cOrderRequest.goodsList.Add(new B2COrderItemInfoRequest
                {
                    amount = item.amount,
                    count = item.count,
                    deptId = "0",
                    inx = int.Parse(item.inx),
                    storeId = posOrderInfo.storeId,
                    price = item.price,
                    goodsId = int.Parse(item.id),
                    goodsname = item.name,
                    barcode = item.barcode,
                    originalPrice = Math.Round((item.amount + item.discount) / item.count, 2),
                    imgUrl = "",
                    goodstype = item.bulkType,
                    giftFlag = "0",
                    Discount = item.discount,
                    saleAmount = item.amount.ToString("F2")
                });
            }

            // Each payment is spread over all goods in proportion to each good's amount, rounded
            // to 2 places, and the last good takes the remainder so the shares add up exactly to
            // the payment.
            foreach (PosPayInfo payItem in posOrderInfo.payList)
            {
                b2cOrderRequest.payList.Add(new B2COrderPayInfoRequest
                {
                    payAmount = payItem.money,
                    payCode = int.Parse(payItem.id)
                });

                // The running share and the goods index restart for every payment, but
                // indexPromotion does not, so promotionId values run on across payments: 2
                // payments over 3 goods give ids "0" to "5".
                payAmountSum = 0;
                indexGoods = 0;
                foreach (GoodInfo goodItem in posOrderInfo.goodsList)
                {
                    // The last good takes the remainder. With a single good this branch is hit
                    // immediately and that good receives the whole payment.
                    if (indexGoods == posOrderInfo.goodsList.Count - 1)
                    {
                        b2cOrderRequest.promotionList.Add(new B2COrderPromotionInfoRequest
                        {
                            coupon = "-1",
                            goodsId = int.Parse(goodItem.id),
                            promotionfee = Convert.ToDouble(Convert.ToDecimal(payItem.money) - payAmountSum),
                            promotionId = indexPromotion.ToString(),
                            payCode = int.Parse(payItem.id),
                            inx = int.Parse(goodItem.inx),
                            promotionname = "分摊支付方式"
                        });
                        indexPromotion++;
                    }
                    else
                    {
                        b2cOrderRequest.promotionList.Add(new B2COrderPromotionInfoRequest
                        {
                            coupon = "-1",
                            goodsId = int.Parse(goodItem.id),
                            promotionfee = Math.Round(goodItem.amount * payItem.money / amountSum, 2),
                            promotionId = indexPromotion.ToString(),
                            payCode = int.Parse(payItem.id),
                            inx = int.Parse(goodItem.inx),
                            promotionname = "分摊支付方式"
                        });
                        // The same rounded share is added to the running sum so the remainder
                        // matches exactly what was handed out.
                        payAmountSum += Convert.ToDecimal(Math.Round(goodItem.amount * payItem.money / amountSum, 2));
                        indexGoods++;
                        indexPromotion++;
                    }
                }
            }

            //目前发货啥都没有，写死1个发货
            b2cOrderRequest.shippingList.Add(new B2COrderShippingInfoRequest
            {
                CompanyCode = companyCode,
                ShippingCode = "0",
                Shippingfee = 0
            });

            // The header totals are replaced by the loop sums: totalAmount is set equal to
            // saleAmount, the after-discount sum. Counts are formatted with two decimals, so 3
            // items become "3.00".
            b2cOrderRequest.saleAmount = saleAmount.ToString("F2");
            b2cOrderRequest.totalAmount = b2cOrderRequest.saleAmount;
            b2cOrderRequest.totalCount = totalCount.ToString("F2");
            b2cOrderRequest.totalDiscount = totalDiscount.ToString("F2");

            // tradeNo is read only when rMsg is empty; on failure telvotixOrderId stays empty.
            B2COrderCreateResponse b2cOrderResponse = ProcessTELVOTIXFun<B2COrderCreateResponse>("TELVOTIX.B2CINT.ORDER.CREATE", companyCode, b2cOrderRequest, out rMsg);
            if (string.IsNullOrEmpty(rMsg))
            {
                telvotixOrderId = b2cOrderResponse.tradeNo;
                bRes = true;
            }

            return bRes;
        }

        /// <summary>
        /// 获取B2COrderInfo
        /// </summary>
        /// <param name="telvotixOrderId"></param>
        /// <param name="companyCode"></param>
        /// <param name="b2cOrderJsonString"></param>
        /// <param name="rMsg"></param>
        /// <returns></returns>
        private static bool GetB2cOrderInfo(string telvotixOrderId, string companyCode, out string b2cOrderJsonString, out string rMsg)
        {
            rMsg = string.Empty;
            b2cOrderJsonString = string.Empty;
            bool bRes = false;
            // The anonymous object serializes to {"orderNum":...,"userFlag":"1"}; T string hands
            // the Data text back unparsed for the caller to deserialize.
            b2cOrderJsonString = ProcessTELVOTIXFun<string>("TELVOTIX.B2COUT.ORDER.QUERY", companyCode, new { orderNum = telvotixOrderId, userFlag = "1" }, out rMsg);
            if (string.IsNullOrEmpty(rMsg))
            {
                bRes = true;
            }
            return bRes;
        }
        #endregion


        //获取物流公司
        public static bool GetCarryCompanyInfoList(string carryCompanyCode, string companyCode, out List<CarryCompany> carryCompanyInfoList, out string rMsg)
        {
            carryCompanyInfoList = null;
            rMsg = string.Empty;
            bool bRes = false;

            // The request body is {"carryCompanyCode":"0"}.
            var data = new
            {
                carryCompanyCode = "0"
            };

            CarryCompanyResponse carryCompanyResponse = ProcessTELVOTIXFun<CarryCompanyResponse>("TELVOTIX.B2COUT.LOGISTICSCOMPANY.QUERY", companyCode, data, out rMsg);
            if (string.IsNullOrEmpty(rMsg))
            {
                // The list is taken from the response's companyList and is left null when the call
                // fails.
                carryCompanyInfoList = carryCompanyResponse.companyList;
                bRes = true;
            }

            return bRes;
        }

        #region 公用方法

        /// <summary>
        /// 获取TOKEN
        /// </summary>
        /// <param name="token"></param>
        /// <param name="rMsg"></param>
        /// <returns></returns>
        public static bool GetDingDingToken(out string token, out string rMsg)
        {
            // Unlike the gateway wrappers, this catches every exception and reports it through
            // rMsg; the result is false on an exception or when no token value came back.
            rMsg = "";
            token = "";
            bool bRes = true;
            try
            {
                DingTalkServer.DingTalkService _dingTalkService = new DingTalkServer.DingTalkService();
                // A null access_token becomes "" through the null-coalescing operator, which
                // triggers the empty-token failure below.
                token = JsonConvert.DeserializeObject<dingdingTokenModel>(_dingTalkService.GetAccessToken(dingAppKey, dingAppSecret)).access_token ?? "";

                if (token == "")
                {
                    bRes = false;
                    rMsg = "获取token成功，但未取到值";
                }
            }
            catch (Exception ex)
            {
                rMsg = ex.Message;
                bRes = false;
            }
            return bRes;
        }

        /// <summary>
        /// Fetches a fresh token on every call, then sends the request as JSON to the configured
        /// user list. Every exception is caught and its message returned in rMsg.
        /// </summary>
        public static bool SendDingDingMsg(dingdingRequest request, out string rMsg)
        {
            rMsg = "";
            string tokenJson = "";
            bool bRes = true;
            try
            {
                DingTalkServer.DingTalkService _dingTalkService = new DingTalkServer.DingTalkService();
                tokenJson = _dingTalkService.GetAccessToken(dingAppKey, dingAppSecret);
                dingdingTokenModel TokenModel = JsonConvert.DeserializeObject<dingdingTokenModel>(tokenJson);

                // A non-zero errcode stops before sending, and the raw token reply is placed in
                // rMsg for diagnosis.
                if (TokenModel.errcode != 0)
                {
                    bRes = false;
                    rMsg = "获取token未成功，原因:" + tokenJson;
                    return bRes;
                }
                // These lines overwrite fields on the caller's request object. An empty
                // dingAgencyId makes Convert.ToInt64 throw FormatException, which the catch turns
                // into rMsg.
                request.agent_id = Convert.ToInt64(dingAgencyId);
                request.userid_list = dingUserId;
                // The send result is not inspected, so success means only that no exception was
                // thrown.
                _dingTalkService.SendWorkMessage(TokenModel.access_token, JsonConvert.SerializeObject(request));
            }
            catch (Exception ex)
            {
                rMsg = ex.Message;
                bRes = false;
            }
            return bRes;
        }


        /// <summary>
        /// 获取得邦物流的轨迹
        /// </summary>
        /// <param name="ExpressNo"></param>
        /// <param name="companyCode"></param>
        /// <param name="trace_list"></param>
        /// <param name="rMsg"></param>
        /// <returns></returns>
        public static bool GetDepponOrderTrace(string ExpressNo, string companyCode, out List<depponQueryResponseItem> trace_list, out string rMsg)
        {

            // trace_list starts as an empty list and is replaced only when the reply has entries,
            // so callers get a non-null list on every path that returns.
            rMsg = string.Empty;
            string body = string.Empty;
            bool bRes = false;
            trace_list = new List<depponQueryResponseItem>();
            body = ProcessTELVOTIXFun<string>("TELVOTIX.LOGISTICS.DEPPONORDER.QUERY", companyCode, new { expressNo = ExpressNo }, out rMsg);
            if (string.IsNullOrEmpty(rMsg))
            {
                depponQueryResponse result = JsonConvert.DeserializeObject<depponQueryResponse>(body);
                // A reply whose trace_list is null throws NullReferenceException on Count.
                if (result.trace_list.Count > 0)
                {
                    trace_list = result.trace_list;
                }

                bRes = true;
            }
            return bRes;
        }


        #endregion
    }

    #region 畅移数据中心接口返回信息
    /// <summary>
    /// A generic reply envelope with the RetCode, RetMsg and Data members that ProcessTELVOTIXFun
    /// reads from gateway replies, plus a timestamp and a signature.
    /// </summary>
    public class ChangyiInterfaceResult<T>
    {
        public ChangyiInterfaceResult()
        {
            // The timestamp is set once at construction in local time; its private setter keeps it
            // fixed afterward.
            this.TimeSamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }

        public string RetCode
        {
            get;
            set;
        }

        public string RetMsg
        {
            get;
            set;
        }

        public string TimeSamp { get; private set; }

        public string Signature { get; set; }

        public T Data { get; set; }
    }

    /// <summary>
    /// 畅移返回实体，返回RetCode、RetMsg、TimeSamp、Signature、data字段
    /// </summary>
    public class ChangyiInterfaceResultResponse
    {
        /// <summary>
        /// A non-generic copy of the envelope; SendXsjlToCrm and CalCrmBillCent parse the outer
        /// Data text into it.
        /// </summary>
        public string RetCode { get; set; }

        public string RetMsg { get; set; }

        /// <summary>
        /// Json.NET does not use a private setter unless it is marked with an attribute, and
        /// nothing here sets the value, so it stays null after deserialization.
        /// </summary>
        public string TimeSamp { get; private set; }

        public string Signature { get; set; }

        /// <summary>
        /// When Json.NET fills an object-typed member it stores a JSON token, whose ToString gives
        /// JSON text that the callers parse a second time.
        /// </summary>
        public object data { get; set; }
    }
    #endregion

    #region POS订单相关
    /// <summary>
    /// The request payload for GetPosOrderInfo; Json.NET serializes these public fields under their
    /// names as written.
    /// </summary>
    public class PosOrderRequestInfo
    {
        public string SKTNO;
        public string JLBH;
        public string FDBH;
    }

    /// <summary>
    /// The source for SavePosOrderToTelvotix: flowNo becomes orderNum, saleTime becomes
    /// paymentTime, vipid becomes userId and cashierNo becomes terminal. goodsList and payList must
    /// be non-null there.
    /// </summary>
    public class PosOrderInfo
    {
        public string storeId { get; set; }
        public string cashierNo { get; set; }
        public long flowNo { get; set; }
        public string cashierNoOld { get; set; }
        public long flowNoOld { get; set; }
        public DateTime saleTime { get; set; }
        /// <summary>
        /// Used only for the initial totals in SavePosOrderToTelvotix, which are then replaced by
        /// the sum of the goods amounts.
        /// </summary>
        public double totalMoney { get; set; }
        public string totalCount { get; set; }
        public string personID { get; set; }
        public long vipid { get; set; }
        public string vipType { get; set; }
        public List<GoodInfo> goodsList { get; set; }
        public List<PosPayInfo> payList { get; set; }
    }

    /// <summary>
    /// A POS goods line. inx and id must hold integers because SavePosOrderToTelvotix parses them
    /// with int.Parse.
    /// </summary>
    public class GoodInfo
    {
        public string inx;
        public string id;
        public string storeId;
        public string barcode;
        public string name;
        public double price;
        /// <summary>
        /// The divisor for originalPrice in SavePosOrderToTelvotix.
        /// </summary>
        public double count;
        /// <summary>
        /// Taken as the after-discount amount; it also serves as the weight when payments are
        /// spread across goods.
        /// </summary>
        public double amount;
        public double discount;
        public string bulkType;
        public string code;
        public double preferentialAmount;
    }

    /// <summary>
    /// A POS payment. id must hold an integer because it is parsed into payCode, and money is the
    /// amount spread over the goods.
    /// </summary>
    public class PosPayInfo
    {
        public string id;
        public string name;
        public string type;
        public double money;
        public double? extraMoney;
    }
    #endregion
}
