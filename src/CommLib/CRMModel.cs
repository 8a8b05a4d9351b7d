/*
 * Shapes for a member registration call and its reply, written as auto-properties, so libraries
 * that bind only properties can read and fill them.
 */
namespace obroLio
{
    public class CrmVipRegisterRequest
    {
        public string e_mail { get; set; }
        public string hyktype { get; set; }
        public string idcard_code { get; set; }
        public string idcard_Type { get; set; }
        public string location_code { get; set; }
        /// <summary>
        /// Both member_password and pwd exist as separate strings; nothing here links them, so each
        /// must be set on its own.
        /// </summary>
        public string member_password { get; set; }
        public string mobile { get; set; }
        public string gender { get; set; }
        public string vipName { get; set; }
        public string pwd { get; set; }
        public string vipfromId { get; set; }
        public string storecode { get; set; }
        public string openid { get; set; }
        public string address { get; set; }
        /// <summary>
        /// A free string with no enforced date format.
        /// </summary>
        public string birthday { get; set; }
        
    }
    public class CrmVipRegisterResponse
    {
        public string vipCode { get; set; }
        public string vipId { get; set; }
        public string vipCardTypeId { get; set; }
    }
}
