/*
 * Shows one welding-material issue record (grid "1") or return record (grid "2"), chosen by keyId,
 * and runs the welder and storekeeper confirmations for it. On the first request it loads the
 * record with its material, material type, welder and storekeeper, fills the text boxes, and
 * registers a startup script that passes a confirmation sentence to the client function DoSpeak.
 * Each confirm button reads keyId, grid, isFinger and FingerOrFace from the request again and does
 * one of two things. It can emit a client call to FingerConfirm, FaceConfirm or CodeConfirm with
 * role '1' for the welder or '2' for the storekeeper. For return records with no verification mode
 * selected, it writes the confirmation flag on the server instead. A storekeeper confirmation of a
 * return also sends the returned amount to the stock-in record that the original issue drew from.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;

namespace FineUIPro.Web.WeldMat.UsingSentMat
{
    public partial class UsingMatCheck : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The form is filled and the speech script registered only on the initial request, so
            // button postbacks do not repeat these lookups or the announcement.
            if (!IsPostBack)
            {
                // Request.Params merges query string, form, cookies and server variables. A grid
                // value other than "1" or "2" leaves every field empty.
                string keyId = Request.Params["keyId"];
                string grid = Request.Params["grid"];
                //领用领出单
                if (grid=="1")
                {
                    // If no issue record matches keyId, the page stays blank.
                    var usingMat = UsingMatService.GetUsingMatById(keyId);
                    if (usingMat != null)
                    {
                        var getWeldInfo = WeldInfoService.GetWeldInfoById(usingMat.WeldId);
                        var getWeldType = WeldTypeService.GetWeldTypeById(getWeldInfo.WeldTypeId);
                        var getUseManName = HJGL_PersonManageService.GetWelderByWenId(usingMat.UsingMan);
                        var getStoreMan = StoremanInfoService.GetStoremanById(usingMat.StoreMan);

                        string matUserName = "";                        
                        // The unit suffix 根 is added to every quantity in the text boxes and in
                        // the spoken sentence.
                        matUserName = "根";
                        
                        // The displayed quantity is Amount plus TwoAmount, so 3 and 1.5 give
                        // "4.5根". "0.##" drops trailing zeros, so 4.00 shows as "4". Both must
                        // have values, because .Value on an empty nullable throws
                        // InvalidOperationException.
                        this.txtAmount.Text = (usingMat.Amount.Value+ usingMat.TwoAmount.Value).ToString("0.##")+"根";
                        // The spoken grade is the segment after the first '/', so "A/B" gives "B"
                        // and "A/B/C" also gives "B". A name with no slash is used whole.
                        string[] weldNames = getWeldInfo.WeldName.Split('/');
                        string weldName = string.Empty;
                        if (weldNames.Length > 1)
                        {
                            weldName = weldNames[1];
                        }
                        else
                        {
                            weldName = weldNames[0];
                        }
                        // The sentence speaks only Amount, so with Amount 3 and TwoAmount 1.5 it
                        // says 3 while the text box shows 4.5.
                        string strResult = getUseManName.WED_Name + "领牌号为" + weldName + "的" + getWeldType.WeldTypeName +usingMat.Amount.Value.ToString("0.##") + matUserName + "请确认";
                        // JavaScriptStringEncode escapes quotes and backslashes, so names stay
                        // inside the single-quoted literal passed to DoSpeak.
                        ClientScript.RegisterStartupScript(this.ClientScript.GetType(), "", "<script type='text/javascript'>DoSpeak('" + HttpUtility.JavaScriptStringEncode(strResult) + "');</script>");
                        this.txtStoreMan.Text = getStoreMan.StoreName;
                        this.txtName.Text = getUseManName.WED_Name;
                        this.txtWeldName.Text = getWeldInfo.WeldName;
                        this.txtWeldSpec.Text = getWeldInfo.WeldSpec;
                        // ToShortDateString formats the date in the server's current culture.
                        this.txtDatetime.Text = usingMat.UsingDate.Value.ToShortDateString();
                        this.txtWarrantybook.Text = usingMat.Warrantybook;
                        this.txtNumber.Text = usingMat.Number;
                    }
                }
                //退回单
                if (grid == "2")
                {
                    // The return record links back to its issue through UsingMatId, and that issue
                    // supplies the warranty book and number shown further down.
                    var retrunMat = RecycleMatService.GetRecycleMatById(keyId);
                    var getUsingMat = UsingMatService.GetUsingMatById(retrunMat.UsingMatId);
                    var getWeldInfo = WeldInfoService.GetWeldInfoById(retrunMat.WeldId);
                    var getWeldType = WeldTypeService.GetWeldTypeById(getWeldInfo.WeldTypeId);
                    var getUseManName = HJGL_PersonManageService.GetWelderByWenId(retrunMat.RecycleMan);
                    var getStoreMan = StoremanInfoService.GetStoremanById(retrunMat.StockMan);
                    //焊工按钮是否禁用
                    if (retrunMat.IsWelderConfirm==true)
                    {
                        btnWelder.Text = "焊工已确认";
                    }    

                    string matUserName = "";
                    matUserName = "根";
                    this.txtAmount.Text = retrunMat.RecycleAmount.Value.ToString("0.##") + "根";
                    //当为焊条退回时
                    if (getWeldType.WeldTypeName.Contains("焊条"))
                    {
                        lbRetrunTop.Visible = true;
                        txtRetrunTop.Visible = true;
                    }
                    else
                    {
                        lbRetrunTop.Visible = false;
                        txtRetrunTop.Visible = false;
                    }
                    string[] weldNames = getWeldInfo.WeldName.Split('/');
                    string weldName = string.Empty;
                    if (weldNames.Length > 1)
                    {
                        weldName = weldNames[1];
                    }
                    else
                    {
                        weldName = weldNames[0];
                    }
                    string strResult = getUseManName.WED_Name + "退回牌号为" + weldName + "的" + getWeldType.WeldTypeName + retrunMat.RecycleAmount.Value.ToString("0.##") + matUserName;
                    if (getWeldType.WeldTypeName.Contains("焊条"))
                    {
                        //焊条头
                        strResult += "退回焊条头" + (retrunMat.ReturnMatTop.HasValue ? retrunMat.ReturnMatTop.Value.ToString() : "0") + matUserName;
                    }
                    strResult+="请确认";
                    ClientScript.RegisterStartupScript(this.ClientScript.GetType(), "", "<script type='text/javascript'>DoSpeak('" + HttpUtility.JavaScriptStringEncode(strResult) + "');</script>");
                    // The shared amount and date labels are renamed for returns. The issue path
                    // keeps the labels defined in the markup.
                    lbAmount.Text = "退回数量：";
                    lbDatetime.Text = "退回时间：";
                    this.txtStoreMan.Text = getStoreMan.StoreName;
                    this.txtName.Text = getUseManName.WED_Name;
                    this.txtWeldName.Text = getWeldInfo.WeldName;
                    this.txtWeldSpec.Text = getWeldInfo.WeldSpec;
                    this.txtRetrunTop.Text = retrunMat.ReturnMatTop.HasValue ? retrunMat.ReturnMatTop.Value.ToString() : "0";
                    this.txtDatetime.Text = retrunMat.RecycleDate.Value.ToShortDateString();
                    this.txtWarrantybook.Text = getUsingMat.Warrantybook;
                    this.txtNumber.Text= getUsingMat.Number;
                }
            }
        }

        /// <summary>
        /// 焊工扫码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnWelder_Click(object sender, EventArgs e)
        {
            // These values come from the request on every click, not from page state, so the
            // postback must still carry keyId, grid and the verification settings.
            string keyId = Request.Params["keyId"];
            string grid = Request.Params["grid"];
            string isFinger = Request.Params["isFinger"];
            string FingerOrFace= Request.Params["FingerOrFace"];//FingerOrFace=0指纹确认，FingerOrFace=1面部确认，FingerOrFace=2验证码确认
            // Both values are encoded before being spliced into the quoted arguments of the client
            // confirm functions.
            string jsKeyId = HttpUtility.JavaScriptStringEncode(keyId);
            string jsGrid = HttpUtility.JavaScriptStringEncode(grid);
            //领料单
            if (grid == "1")
            {
                var getUsingMat = UsingMatService.GetUsingMatById(keyId);
                if (getUsingMat.IsWelderConfirm != true)
                {
                    // For issues, FingerOrFace "0" emits nothing unless isFinger is "1". Any other
                    // value, including null, falls through to code confirmation. This handler
                    // never sets the issue's welder flag itself.
                    if (FingerOrFace == "0")
                    {
                        if (isFinger == "1")
                        {
                            // The second argument '1' marks the welder role. btnStoreMam_Click
                            // passes '2' for the same functions.
                            ClientScript.RegisterStartupScript(ClientScript.GetType(), "", "<script type='text/javascript'>FingerConfirm('" + jsKeyId + "','1','" + jsGrid + "');</script>");
                        }
                    }
                    else if (FingerOrFace == "1")
                    {
                        ClientScript.RegisterStartupScript(ClientScript.GetType(), "", "<script type='text/javascript'>FaceConfirm('" + jsKeyId + "','1','" + jsGrid + "');</script>");
                    }
                    else
                    {
                        ClientScript.RegisterStartupScript(ClientScript.GetType(), "", "<script type='text/javascript'>CodeConfirm('" + jsKeyId + "','1','" + jsGrid + "');</script>");
                    }
                }
                else
                {
                    // An issue the welder has already confirmed gets an alert and no client
                    // confirm call.
                    ScriptManager.RegisterStartupScript(this.Page, typeof(string), "_alert", "alert('焊工已确认！');", true);
                    return;
                } 
            }
            else//退回单
            {
                var getTuiHuiItem = RecycleMatService.GetRecycleMatById(keyId);
                if (getTuiHuiItem.IsWelderConfirm != true)
                {
                    // A return needs client verification when isFinger is "1" or FingerOrFace is
                    // "1" or "2". For example, isFinger "1" with FingerOrFace missing skips the
                    // two tests below and calls CodeConfirm.
                    if (isFinger == "1" || FingerOrFace == "1" || FingerOrFace == "2")
                    {
                        if (FingerOrFace == "0")
                        {
                            ClientScript.RegisterStartupScript(ClientScript.GetType(), "", "<script type='text/javascript'>FingerConfirm('" + jsKeyId + "','1','" + jsGrid + "');</script>");
                        }
                        else if (FingerOrFace == "1")
                        {
                            ClientScript.RegisterStartupScript(ClientScript.GetType(), "", "<script type='text/javascript'>FaceConfirm('" + jsKeyId + "','1','" + jsGrid + "');</script>");
                        }
                        else
                        {
                            ClientScript.RegisterStartupScript(ClientScript.GetType(), "", "<script type='text/javascript'>CodeConfirm('" + jsKeyId + "','1','" + jsGrid + "');</script>");
                        }
                    }
                    else {
                        // With no verification mode configured, the welder flag is written
                        // directly, with no client step.
                        RecycleMatService.WelderConfirm(getTuiHuiItem.RecycleMatId, true);
                        ScriptManager.RegisterStartupScript(this.Page, typeof(string), "_alert", "alert('焊工确认成功！');", true);                      
                    }                  
                }
                else
                {
                    ScriptManager.RegisterStartupScript(this.Page, typeof(string), "_alert", "alert('焊工已确认！');", true);
                    return;
                }
            }
        }


        protected void btnPrinter_Click(object sender, EventArgs e)
        {
            // This fixed report id is passed to ReportPrint together with the encoded keyId and an
            // empty third argument. It is the same for issue and return records.
            string PrintId = "300";
            ClientScript.RegisterStartupScript(ClientScript.GetType(), "", "<script type='text/javascript'>ReportPrint('" + PrintId + "','" + HttpUtility.JavaScriptStringEncode(Request.Params["keyId"]) + "','');</script>");
        }

        /// <summary>
        /// 保管员扫码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnStoreMam_Click(object sender, EventArgs e)
        {
            string keyId = Request.Params["keyId"];
            string grid = Request.Params["grid"];
            string isFinger = Request.Params["isFinger"];
            string FingerOrFace = Request.Params["FingerOrFace"];//FingerOrFace=0指纹确认，FingerOrFace=1面部确认，FingerOrFace=2验证码确认
            string jsKeyId = HttpUtility.JavaScriptStringEncode(keyId);
            string jsGrid = HttpUtility.JavaScriptStringEncode(grid);
            //领料单
            if (grid == "1")
            {
                // The storekeeper path for issues does not check for an earlier confirmation, so
                // every click emits a client confirm call.
                if (FingerOrFace == "0")
                {
                    if (isFinger == "1")
                    {
                        ClientScript.RegisterStartupScript(ClientScript.GetType(), "", "<script type='text/javascript'>FingerConfirm('" + jsKeyId + "','2','" + jsGrid + "');</script>");
                    }
                }
                else if (FingerOrFace == "1")
                {
                    ClientScript.RegisterStartupScript(ClientScript.GetType(), "", "<script type='text/javascript'>FaceConfirm('" + jsKeyId + "','2','" + jsGrid + "');</script>");
                }
                else
                {
                    ClientScript.RegisterStartupScript(ClientScript.GetType(), "", "<script type='text/javascript'>CodeConfirm('" + jsKeyId + "','2','" + jsGrid + "');</script>");
                }                        
            }
            //退回单
            else if (grid == "2")
            {
                // The originating issue is loaded because its StockInId decides which stock-in
                // record receives the returned amount.
                var getTuiHuiItem = RecycleMatService.GetRecycleMatById(keyId);
                var getUsingMatItem = UsingMatService.GetUsingMatById(getTuiHuiItem.UsingMatId);
                if (getTuiHuiItem.IsStoreManConfirm != true)
                {
                    // Unlike the welder path for returns, FingerOrFace "0" with isFinger other
                    // than "1" does nothing. Direct confirmation happens only when FingerOrFace is
                    // none of "0", "1" or "2", for example when it is missing.
                    if (FingerOrFace == "0")
                    {
                        if (isFinger == "1")
                        {
                            ClientScript.RegisterStartupScript(ClientScript.GetType(), "", "<script type='text/javascript'>FingerConfirm('" + jsKeyId + "','2','" + jsGrid + "');</script>");
                        }
                    }
                    else if (FingerOrFace == "1")
                    {
                        ClientScript.RegisterStartupScript(ClientScript.GetType(), "", "<script type='text/javascript'>FaceConfirm('" + jsKeyId + "','2','" + jsGrid + "');</script>");
                    }
                    else if (FingerOrFace == "2")
                    {
                        ClientScript.RegisterStartupScript(ClientScript.GetType(), "", "<script type='text/javascript'>CodeConfirm('" + jsKeyId + "','2','" + jsGrid + "');</script>");
                    }
                    else 
                    {
                        // The confirmation flag is written first, and only then the stock-in
                        // amount.
                        RecycleMatService.StoreManConfirm(getTuiHuiItem.RecycleMatId, true);
                        //回填物资台账
                        if (!string.IsNullOrEmpty(getUsingMatItem.StockInId))
                        {
                            // An empty RecycleAmount sends 0 to UpdateStockInAmount.
                            decimal amount = getTuiHuiItem.RecycleAmount.HasValue ? getTuiHuiItem.RecycleAmount.Value : 0;
                            StockInService.UpdateStockInAmount(getUsingMatItem.StockInId, amount);
                        }
                        ScriptManager.RegisterStartupScript(this.Page, typeof(string), "_alert", "alert('保管员确认成功！');", true);                        
                    }                   
                }
                else
                {
                    ScriptManager.RegisterStartupScript(this.Page, typeof(string), "_alert", "alert('保管员已确认！');", true);
                    return;
                } 
            }
        }
    }
}
