/*
 * Fetches per-company configuration records from a remote config service and caches them for the
 * life of the process. GetConfigInfoList checks an in-memory dictionary first and, on a miss,
 * calls ProcessTELVOTIXFun. That method wraps the request in a signed JSON envelope, posts it
 * through RequestPostData and unwraps the "data" field of the reply. The payload is passed through
 * DES.DesDecrypt using the app secret and parsed as a list of ConfigInfoResponse, and each record
 * is cached under companyCode + sysid.
 */
using BaseUtilsNew;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Serialization;

namespace obroLio
{
    /// <summary>
    /// 类库配置
    /// </summary>
    class ConfigUtils
    {
        /// <summary>
        /// Guards _configInfoList, so lookups and fills happen one caller at a time, and the
        /// network call also runs while the lock is held.
        /// </summary>
        private static object lockObj = new object();

        /// <summary>
        /// These three settings are read once, when the type is first used; a missing key becomes
        /// an empty string rather than null.
        /// </summary>
        private static string configServerUrl = ConfigurationManager.AppSettings["configServerUrl"] == null ? "" : ConfigurationManager.AppSettings["configServerUrl"].Trim();
        private static string configAppSecret = ConfigurationManager.AppSettings["configAppSecret"] == null ? "" : ConfigurationManager.AppSettings["configAppSecret"].Trim();
        private static string configAppKey = ConfigurationManager.AppSettings["configAppKey"] == null ? "" : ConfigurationManager.AppSettings["configAppKey"].Trim();

        /// <summary>
        /// Cache keyed by companyCode + sysid; it is created lazily and nothing here removes
        /// entries.
        /// </summary>
        static Dictionary<string, ConfigInfoResponse> _configInfoList = null;

        /// <summary>
        /// 处理bfdata请求
        /// </summary>
        private static T ProcessTELVOTIXFun<T>(string op, object jsonDataObject, out string rMsg) where T : class
        {
            rMsg = string.Empty;
            string csParamJson = string.Empty;
            // A string argument is taken as ready-made JSON text; serializing it would wrap it in
            // quotes.
            if (jsonDataObject.GetType().FullName == "System.String")
            {
                csParamJson = jsonDataObject.ToString();
            }
            else
            {
                csParamJson = JsonConvert.SerializeObject(jsonDataObject);
            }
            string timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // The data is inserted without quotes, so csParamJson must itself be valid JSON.
            string postJson = "{\"format\":\"json\",\"timestamp\":\"" + timestamp + "\",\"data\":" + csParamJson + "}";
            // The signature covers the exact postJson text with the secret on both sides, so the
            // body must not change after this point.
            string verifycode = Security.GetMD5(configAppSecret + postJson + configAppSecret, "utf-8");
            // With server "S", key "K" and op "X" this gives
            // "S/api.ashx?source=K&dest=K&op=X&verifycode=" followed by the uppercased hash.
            string url = string.Format("{0}/api.ashx?source={1}&dest={1}&op=" + op + "&verifycode=" + verifycode.ToUpper()
                , configServerUrl, configAppKey);
            var retData = RequestPostData(url, postJson);
            var retJO = JObject.Parse(retData);
            if (retJO["retCode"].ToString() != "0")
            {
                // Builds "code;message;subMessage"; for retCode 5 and retMsg "bad" with no
                // SubRetMsg the result is "5;bad;".
                rMsg = retJO["retCode"].ToString() + ";" + retJO["retMsg"].ToString() + ";" + (retJO.Property("SubRetMsg") != null ? retJO["SubRetMsg"].ToString() : "");
                return null;
            }
            T retBackT = null;
            if (typeof(T).FullName == "System.String")
            {
                // For string results the raw text of the data token is returned, with no
                // deserialization.
                retBackT = retJO["data"].ToString() as T;
            }
            else
            {
                retBackT = JsonConvert.DeserializeObject<T>(retJO["data"].ToString());
            }
            return retBackT;
        }

        /// <summary>
        /// post url访问 报文
        /// </summary>
        private static string RequestPostData(string POSTURL, string PostData, string contentType = "application/json")
        {
            //访问的网络地址
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(POSTURL);
            //以POST方式访问
            request.Method = "POST";
            //要Post的内容
            UTF8Encoding encoding = new UTF8Encoding();//将字符编码为UTF-8格式
            // ContentLength uses the UTF-8 byte count, which differs from the character count for
            // multibyte text.
            byte[] postBytes = encoding.GetBytes(PostData);//获取或设置用于对请求数据进行编码的编码格式
                                                           //获取或设置 Content-type HTTP 标头的值
            request.ContentType = contentType;
            //Content-length HTTP 标头 
            request.ContentLength = postBytes.Length;
            //请求的超时值
            request.Timeout = 30000;

            //以同步方式将数据写入 Internet 资源
            using (Stream outstream = request.GetRequestStream())
            {
                // The body has to be fully written before GetResponse is called.
                outstream.Write(postBytes, 0, postBytes.Length);
            }
            //获取或设置网络响应，得到响应
            using (HttpWebResponse httpResponse = (HttpWebResponse)request.GetResponse())
            {
                string result = string.Empty;
                //编码UTF-8的字节流转为string
                Encoding encod = Encoding.GetEncoding("UTF-8");
                // The reply is always decoded as UTF-8, whatever charset the server declares.
                using (StreamReader reader = new StreamReader(httpResponse.GetResponseStream(), encod))
                {
                    result = reader.ReadToEnd();
                    reader.Close();
                }
                return result;
            }
        }

        #region 得到服务器的配置 ：COMPANY_CONFIG
        public static ConfigInfoResponse GetConfigInfoList(string companyCode, string sysId, out string rMsg)
        {
            lock (lockObj)
            {
                rMsg = string.Empty;
                if (_configInfoList == null)
                {
                    _configInfoList = new Dictionary<string, ConfigInfoResponse>();
                }
                ConfigInfoResponse retData = null;
                // Keys are plain concatenations, so company "A" with sysId "BC" maps to the same
                // key as "AB" with "C".
                if (_configInfoList.ContainsKey(companyCode + sysId))
                {
                    retData = _configInfoList[companyCode + sysId];
                }
                if (retData != null)
                {
                    return retData;
                }
                // The service is asked for every record of the company, not just the requested
                // sysId.
                var rsData = ProcessTELVOTIXFun<string>("TELVOTIX.BFLIB.SAASCONFIG.GETLIST", new ConfigInfoRequest() { companyCode = companyCode }, out rMsg);
                var rsDataArr = JsonConvert.DeserializeObject<List<ConfigInfoResponse>>(DES.DesDecrypt(rsData, configAppSecret));
                if (rsDataArr == null || rsDataArr.Count <= 0) return null;
                foreach (var item in rsDataArr)
                {
                    // Records for other sysids are cached as well, so later requests for them skip
                    // the network. A duplicate key keeps the last record in the list.
                    _configInfoList[item.companyCode + item.sysid] = item;
                }
                // A miss here is not cached, so the next call for the same pair queries the
                // service again.
                if (!_configInfoList.ContainsKey(companyCode + sysId)) return null;
                retData = _configInfoList[companyCode + sysId];
                return retData;
            }
        }

        #endregion

    }

    #region 服务器配置请求/响应
    /// <summary>
    /// Serialized as {"companyCode":...} and sent as the envelope's data field.
    /// </summary>
    internal class ConfigInfoRequest
    {
        /// <summary>
        /// 公司代码 请向相关网点联系
        /// </summary>
        public string companyCode;
    }

    /// <summary>
    /// 服务器响应
    /// </summary>
    internal class ConfigInfoResponse
    {
        /// <summary>
        /// 对应数据库
        /// </summary>
        public string sysid;
        /// <summary>
        /// 数据库连接字符串
        /// </summary>
        public string connStr;
        /// <summary>
        /// 数据库类型 0:SqlServer 1:Oracle
        /// </summary>
        public int dbType;
        /// <summary>
        /// 数据库用户名
        /// </summary>
        public string userName;
        /// <summary>
        /// 数据库密码
        /// </summary>
        public string password;
        /// <summary>
        /// MatrixServer地址 php不能直接访问连接SQlServer数据库
        /// </summary>
        public string telvotixUrl;
        /// <summary>
        /// 约定的App Key
        /// </summary>
        public string telvotixAppKey;
        /// <summary>
        /// 约定的App Secret
        /// </summary>
        public string telvotixAppSecret;
        /// <summary>
        /// 公司代码 如果为空，则根据IP来自动获取
        /// </summary>
        public string companyCode;
        /// <summary>
        /// 公司名称
        /// </summary>
        public string companyName;
    }
    #endregion

}
