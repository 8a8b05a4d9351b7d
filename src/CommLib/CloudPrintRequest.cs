/*
 * Holds one print job: the order id, the content to print and the target device id.
 */
namespace obroLio
{
    public class CloudPrintRequest
    {
       public string order_id;
       public string content;
       public string deviceid;
    }
}
