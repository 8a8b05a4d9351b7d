/*
 * Plain data holders for a tracking query: the request carries one mail number, and the response
 * returns a tracking number with a list of trace entries, each with place, status and time.
 */
using System.Collections.Generic;

namespace obroLio
{
    public class depponQueryRequest
    {
        public string mailNo;
    }
    public class depponQueryResponse
    {
        public string uniquerRequestNumber;
        public string tracking_number;
        public List<depponQueryResponseItem> trace_list;
    }
    public class depponQueryResponseItem
    {
        public string city;
        public string description;
        public string site;
        public string status;
        /// <summary>
        /// Time is a plain string, so these types do no date parsing or ordering of the trace list.
        /// </summary>
        public string time;
    }
}
