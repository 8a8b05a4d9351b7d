/*
 * Shapes for sending a message to a print machine and for its token reply, where the token fields
 * sit inside body beside an error code and description.
 */
using System;

namespace obroLio
{
    public class YiLianMsgRequest
    {
       public string content { get; set; }
       public string machine_code { get; set; }
       public string access_token { get; set; }
       public String origin_id { get; set; }
    }

    public class YiLianTokenResponse
    {
        public int error { get; set; }
        public string error_description { get; set; }
        public YiLianTokenResponseItem body { get; set; }
    }
    public class YiLianTokenResponseItem
    {
        public string access_token { get; set; }
        public string refresh_token { get; set; }
        public string machine_code { get; set; }
        /// <summary>
        /// A plain lifetime with no issue time, so the caller must record when the token arrived to
        /// know when it lapses.
        /// </summary>
        public int expires_in { get; set; }
        public string scope { get; set; }
       
    }

    
}
