/*
 * Data holders for a message push and its token reply, plus a receipt-forwarding request; a push
 * request nests a message object holding the message type and a text object with the content.
 */
using System;

namespace obroLio
{
    public class dingdingRequest
    {
        public string company_code;
        /// <summary>
        /// Int64 rather than int, so ids above 2,147,483,647 still fit.
        /// </summary>
        public Int64 agent_id;
        public string userid_list;
        public string dept_id_list;
        /// <summary>
        /// A string rather than a bool, so the flag text is carried exactly as set.
        /// </summary>
        public string to_all_user;
        public dingdingMsgRequest msg;
    }
    public class dingdingMsgRequest
    {
        public string msgtype;
        public dingdingMsgItemRequest text;
    }
    public class dingdingMsgItemRequest
    {
        public string content;
    }
    public class dingdingTokenModel
    {
      /// <summary>
      /// The error code and message sit beside the token, so a caller can check errcode before
      /// using access_token.
      /// </summary>
      public  int errcode;
      public string access_token;
      public   string errmsg;
      public int expires_in;
    }
    public class XsjlToErpRequest
    {
        public string sktno;//小票机编号
        public long jlbh;//小票机小票号
        public string content;//小票内容
        public int status;//小票类型 0统一小票 1,个人购物小票 2,销售小票
    }
}
