/*
 * Empty response type for a POS order return, holding no fields.
 */
namespace obroLio
{
    public class PosOrderReturnResponseInfo
    {

    }
}
