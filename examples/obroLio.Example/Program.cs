// obroLio 示例: 取一笔POS销售, 生成B2C订单, 保存为POS订单, 回写状态3, 打印每一步的结果
// 参数: 门店 收银机 小票号 (默认为 stubs/TelvotixServer/data.json 中的第一笔销售)
using System;
using System.Collections.Generic;
using obroLio;

namespace obroLio.Example
{
    class Program
    {
        static int Main(string[] args)
        {
            // Positional arguments fall back one by one, so running with only a store argument
            // keeps the default cashier and receipt number.
            string storeId = args.Length > 0 ? args[0] : "0101";
            string cashierNo = args.Length > 1 ? args[1] : "02";
            string flowNo = args.Length > 2 ? args[2] : "10001";
            string companyCode = "";

            bool bRes = telvotixUtil.GetPosOrderInfo(new PosOrderRequestInfo { FDBH = storeId, SKTNO = cashierNo, JLBH = flowNo }, companyCode, out PosOrderInfo posOrderInfo, out string rMsg);
            // The ternary reads posOrderInfo only after success, so a failed lookup prints just
            // rMsg.
            Console.WriteLine("GetPosOrderInfo: {0} {1}", bRes, bRes ? "totalMoney=" + posOrderInfo.totalMoney + " goods=" + posOrderInfo.goodsList.Count : rMsg);
            if (!bRes) return 1;

            // The tradeNo returned here is the key for both later steps, so they must run after
            // this call succeeds.
            bRes = telvotixUtil.SavePosOrderToTelvotix("张三", "广东省深圳市南山区", "440305", "科技园路1号", "518057", "13800138000", "", "", "", "0", companyCode, "POS示例", posOrderInfo, out string tradeNo, out rMsg);
            Console.WriteLine("SavePosOrderToTelvotix: {0} tradeNo={1} {2}", bRes, tradeNo, rMsg);
            if (!bRes) return 1;

            bRes = telvotixUtil.SavePosSaleInfo(tradeNo, companyCode, out rMsg);
            Console.WriteLine("SavePosSaleInfo: {0} {1}", bRes, rMsg);
            if (!bRes) return 1;

            // A one-item list carrying status 3 for the new order.
            var statusList = new List<PosOrderStatusSendRequestInfo> { new PosOrderStatusSendRequestInfo { storeId = storeId, orderNum = tradeNo, status = 3 } };
            bRes = telvotixUtil.SendOrderStatusToPos(statusList, companyCode, out string errorOrders, out rMsg);
            Console.WriteLine("SendOrderStatusToPos: {0} ErrorOrders={1} {2}", bRes, errorOrders, rMsg);
            // Exit code is 0 only when the call succeeds and reports no error orders; any other
            // outcome, including earlier failures, yields 1.
            return bRes && errorOrders == "" ? 0 : 1;
        }
    }
}
