/*
 * Edits the HTD rows of one project, given by the eProjectId query parameter, in an editable grid,
 * and keeps the project's D21_Construction TDC entries in step with the disciplines used.
 * Page_Load fills the contractor and discipline pickers, wires the client-side add and delete
 * buttons, and loads the grid. Adding and deleting rows only changes the grid in the browser.
 * btnSave_Click then rebuilds every row from the grid data. It adds TDC entries for new
 * disciplines and removes those whose discipline is gone, then replaces all of the project's HTD
 * rows in one delete-and-insert.
 */
using BLL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace FineUIPro.Web.EditorManage
{
    public partial class CMHTDEdit : PageBase
    {
        #region 定义项
        /// <summary>
        /// 是否在原有的基础上增加行
        /// </summary>
        private bool AppendToEnd;
        #endregion

        #region 加载页面
        /// <summary>
        /// Runs its setup only on the first request. Postbacks such as Save would otherwise rebind
        /// the grid and discard the user's unsaved edits.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                GetButtonPower();
                btnClose.OnClientClick = ActiveWindow.GetHideReference();
                // The same query parameter is read again in btnSave_Click, so the page must keep
                // being opened with it.
                string eProjectId = Request.Params["eProjectId"];
                ContractorService.InitContractorDropDownList(this.drpContractor, false);
                this.drpDiscipline.DataTextField = "ConstText";
                this.drpDiscipline.DataValueField = "ConstValue";
                // The discipline choices come from the project's TDC disciplines, not from a fixed
                // list.
                this.drpDiscipline.DataSource = TDCService.GetTDCDiscByEprojectId(eProjectId);
                this.drpDiscipline.DataBind();
                string deleteScript = GetDeleteScript();
                // Template for a new grid row; each column starts empty.
                Newtonsoft.Json.Linq.JObject defaultObj = new Newtonsoft.Json.Linq.JObject();
                defaultObj.Add("Contractor", "");
                defaultObj.Add("Discipline", "");
                defaultObj.Add("ReceiveDate", "");
                // No shown code assigns AppendToEnd, so it keeps the bool default false.
                btnNew.OnClientClick = Grid1.GetAddNewRecordReference(defaultObj, AppendToEnd);       // 新增按钮
                // Shows an alert when nothing is selected; otherwise it confirms, then removes the
                // selected rows in the browser. The database changes only when Save rebuilds from
                // the grid.
                btnDelete.OnClientClick = Grid1.GetNoSelectionAlertReference("Please select at least one record!")
                    + deleteScript;

                // Without a project id the grid stays unbound and empty.
                if (!string.IsNullOrEmpty(eProjectId))
                {
                    BindGrid(eProjectId);
                }
            }
        }

        private void BindGrid(string eProjectId)
        {
            // The contractor's short name is exposed as ContractorName. Save resolves contractors
            // by that short name, so both sides must stay on the same field.
            string strSql = @"SELECT htd.*,con.ContractorShortName AS ContractorName FROM dbo.Editor_CM_HTD htd
                                     LEFT JOIN dbo.Base_Contractor con ON con.ContractorId = htd.ContractorId
                              WHERE EProjectId = @EProjectId ORDER BY con.ContractorName";
            SqlParameter[] parameter = new SqlParameter[] {
                new SqlParameter("@EProjectId", eProjectId)};
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            Grid1.DataSource = tb;
            Grid1.DataBind();
        }

        /// <summary>
        /// 获取删除按钮的客户端脚本
        /// </summary>
        /// <returns></returns>
        private string GetDeleteScript()
        {
            return Confirm.GetShowReference("Make sure to delete the current data?", String.Empty, MessageBoxIcon.Question, Grid1.GetDeleteSelectedRowsReference(), string.Empty);
        }
        #endregion

        #region 保存数据
        protected void btnSave_Click(object sender, EventArgs e)
        {
            string eprojectId = Request.Params["eProjectId"];
            // Repeats the "Edit HTD" check on the server under the same menu id as GetButtonPower,
            // so a hidden Save button is not the only guard.
            if (!CommonService.GetAllButtonList(this.CurrUser.UserId, "CBE8B464-8E1B-446B-8BC0-FE4E4B0FB43E").Contains("Edit HTD"))
            {
                ShowNotify("You do not have permission to save!", MessageBoxIcon.Warning);
                return;
            }
            try
            {
                List<Model.Editor_CM_HTD> listDetail = new List<Model.Editor_CM_HTD>();
                List<Model.Editor_TDC> listTDC = new List<Model.Editor_TDC>();
                Model.Editor_CM_HTD newModel = null;
                Model.Editor_TDC newModelTDC = null;

                // Each element holds the row's cell values under "values", keyed by column name.
                Newtonsoft.Json.Linq.JArray mergedData = Grid1.GetMergedData();
                if (mergedData.Count() > 0)
                {
                    for (int i = 0; i < mergedData.Count; i++)
                    {
                        Newtonsoft.Json.Linq.JObject values = mergedData[i] as Newtonsoft.Json.Linq.JObject;
                        newModel = new Model.Editor_CM_HTD();
                        // Every save issues fresh ids, because all existing rows are deleted and
                        // reinserted below.
                        newModel.HTDID = Guid.NewGuid().ToString();
                        newModel.EProjectId = eprojectId;
                        // If the lookup returns null, the next line throws. The catch then shows
                        // it, and nothing has been written yet.
                        Model.Base_Contractor contractor = ContractorService.GetContractorByShortName(values["values"]["ContractorName"].ToString());
                        newModel.ContractorId = contractor.ContractorId;
                        newModel.Discipline = values["values"]["Discipline"] != null ? values["values"]["Discipline"].ToString() : null;
                        newModel.ReceiveDate = Funs.GetNewDateTime(values["values"]["ReceiveDate"].ToString());
                        newModel.Status = values["values"]["Status"] != null ? values["values"]["Status"].ToString() : null;
                        listDetail.Add(newModel);
                        #region TDC内容
                        // A TDC entry is queued only when none exists in the database and none is
                        // already queued. For rows Civil, Civil, Piping with only Civil existing,
                        // just one Piping entry is added.
                        if (!TDCService.IsExistTDC(eprojectId, "D21_Construction", values["values"]["Discipline"].ToString())
                            && !listTDC.Any(x => x.Disc == values["values"]["Discipline"].ToString()))
                        {
                            newModelTDC = new Model.Editor_TDC();
                            newModelTDC.TDCId = Guid.NewGuid().ToString();
                            newModelTDC.EProjectId = eprojectId;
                            newModelTDC.Type = "D21_Construction";
                            newModelTDC.Disc = values["values"]["Discipline"].ToString();
                            // The remark takes the full name of the first contractor seen with
                            // that discipline.
                            newModelTDC.Remarks = contractor.ContractorName;
                            newModelTDC.IsSync = true;
                            listTDC.Add(newModelTDC);
                        }
                        #endregion
                    }
                }
                #region 删除TDC多余数据
                // This deferred query reads the old HTD rows. It must run before DeleteCMHTD
                // below, or it would find nothing to compare. Example: old Civil and Piping
                // against new Civil and Electrical removes Piping's TDC entry.
                var listTDCDisc = (from x in Funs.DB.Editor_CM_HTD where x.EProjectId == eprojectId select x.Discipline);

                if (listTDCDisc.Count() > 0)
                {
                    foreach (var item in listTDCDisc)
                    {
                        if (!listDetail.Select(x => x.Discipline).Contains(item))
                        {
                            var q = from x in Funs.DB.Editor_TDC where x.EProjectId == eprojectId && x.Type == "D21_Construction" && x.Disc == item select x;
                            if (q.Count() > 0)
                            {
                                // Only the first matching TDC entry is deleted for each stale
                                // discipline.
                                TDCService.DeleteEditorTDCById(q.First().TDCId);
                            }
                        }
                    }
                }
                #endregion
                // The old HTD rows are deleted only after the TDC changes. The new list then
                // replaces them completely.
                TDCService.AddEditorTDC(listTDC);
                CMHTDService.DeleteCMHTD(eprojectId);
                CMHTDService.AddEditorCMHTD(listDetail);
                BindGrid(eprojectId);
                ShowNotify("Save Successfully!", MessageBoxIcon.Success);
                // Hides the dialog with a postback so the opening page can react.
                PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference()); //Save Successfully 后 关闭当前页 发送回发请求
            }
            catch (Exception ex)
            {
                Alert.ShowInParent(ex.ToString());
            }
        }
        #endregion

        #region 权限按钮方法
        /// <summary>
        /// 权限按钮方法
        /// </summary>
        private void GetButtonPower()
        {
            // Shows New, Delete and Save only when the user's buttons for this menu include "Edit
            // HTD". Otherwise they keep their markup setting.
            List<string> buttonList = CommonService.GetAllButtonList(this.CurrUser.UserId, "CBE8B464-8E1B-446B-8BC0-FE4E4B0FB43E");
            //保存
            if (buttonList.Count > 0)
            {
                if (buttonList.Contains("Edit HTD"))
                {
                    this.btnNew.Hidden = false;
                    this.btnDelete.Hidden = false;
                    this.btnSave.Hidden = false;
                }
            }
        }
        #endregion
    }
}
