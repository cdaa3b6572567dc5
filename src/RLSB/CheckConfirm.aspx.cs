/*
 * Answers a face-check callback by confirming a welder or storeman on a material record and
 * writing a plain-text result to the response. Page_Load reads keyId, flag, grid and identityCard
 * from the request and calls checkFace on every request. checkFace works out cardType from the
 * welder and storeman records for the identity card. Then grid picks the service and flag picks
 * the role, and the action runs only when flag matches cardType.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.RLSB
{
    public partial class CheckConfirm : PageBase
    {
        /// <summary>
        /// All values are read from the request in Page_Load; stockMan is set only in the grid "4"
        /// path.
        /// </summary>
        protected string flag = "";
        protected string keyId = "";
        protected string grid = "";
        protected string identityCard = "";
        protected string stockMan = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            keyId = Request.Params["keyId"];
            flag = Request.Params["flag"];
            grid = Request.Params["grid"];

            identityCard = Request.Params["identityCard"];
            checkFace();
        }

        private void checkFace()
        {
            string cardType = "";
            // cardType stays empty unless the person is face-trained: "1" for a welder and "2" for
            // a storeman.
            var weld = BLL.HJGL_PersonManageService.GetWelderByIdentityCard(identityCard);
            if (weld!=null)
            {
                if (weld.IsFaceTrain==true)
                {
                    cardType = "1";
                }
            }
            // The storeman lookup runs second, so a card that is face-trained as both welder and
            // storeman ends with cardType "2".
            var storMan=BLL.StoremanInfoService.GetStoremanByIdentityCard(identityCard);
            if (storMan!=null)
            {
                if (storMan.IsFaceTrain==true)
                {
                    cardType = "2";
                }
            }
            // In grid "1", flag "1" confirms the welder and flag "2" the storeman; any other mix
            // writes the mismatch text.
            if (grid=="1")
            {
                if(flag == "1"&&cardType=="1")
                {
                    BLL.UsingMatService.WelderConfirm(keyId, true);
                    Response.Write("人脸对比成功，焊工已确认！");
                }
                else if (flag == "2" && cardType == "2")
                {
                    BLL.UsingMatService.StoreManConfirm(keyId, true);
                    Response.Write("人脸对比成功，保管员已确认！");
                }
                else
                {
                    Response.Write("人脸不匹配！");
                }
            }
            // Grids "2" and "3" write nothing when the role does not match.
            if (grid == "2") 
            {
                if (flag == "1" && cardType == "1")
                {
                    BLL.RecycleMatService.WelderConfirm(keyId, true);
                    Response.Write("人脸对比成功，焊工已确认！");
                }
                else if (flag == "2" && cardType == "2")
                {
                    BLL.RecycleMatService.StoreManConfirm(keyId, true);

                    // After the storeman confirms a recycle record, its linked using record is
                    // loaded, and when that record names a stock-in entry, the recycle amount, or
                    // 0 when it has none, is passed to UpdateStockInAmount.
                    Model.Weld_RecycleMat recMat = BLL.RecycleMatService.GetRecycleMatById(keyId);
                    Model.Weld_UsingMat use = BLL.UsingMatService.GetUsingMatById(recMat.UsingMatId);
                    if (!string.IsNullOrEmpty(use.StockInId))
                    {
                        decimal forAmount = recMat.RecycleAmount.HasValue ? recMat.RecycleAmount.Value : 0;
                        BLL.StockInService.UpdateStockInAmount(use.StockInId, forAmount);
                    }

                    Response.Write("人脸对比成功，保管员已确认！");
                }
            }
            if (grid == "3")
            {
                if (flag == "1" && cardType == "1")
                {
                    BLL.RecycleMatTopService.WelderConfirm(keyId, true);
                    Response.Write("人脸对比成功，焊工已确认！");
                }
                else if (flag == "2" && cardType == "2")
                {
                    BLL.RecycleMatTopService.StoreManConfirm(keyId, true);
                    Response.Write("人脸对比成功，保管员已确认！");
                }
            }
            // Grid "4" needs a face-trained storeman; the plan named by keyId is marked finished
            // with that storeman's id, and the reply names the storeman.
            if (grid == "4" && cardType == "2")
            {
                stockMan = storMan.StoremanId;
                BLL.UsingPlanService.UpdateIsFinish(keyId, stockMan);
                var stockManMan = BLL.StoremanInfoService.GetStoremanById(stockMan);
                Response.Write("保管员:" + stockManMan.StoreName +"确认此计划完成");
            }
        }
    }
}
