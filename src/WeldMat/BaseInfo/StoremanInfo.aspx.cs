/*
 * Lists storemen in a searchable, paged grid and lets the user load one into a side form to change
 * the name, identity card and signature image. It also deletes storemen and opens pages for
 * fingerprint registration and face capture. BindGrid is the single query-and-bind path that every
 * paging, sorting, filter, search and write handler ends with. Selecting or clicking a row calls
 * EditData, which copies the record into the form and its id into hfFormID; btnSave_Click only
 * updates the record hfFormID names. Uploading a file stores it under ~/upload and puts its path
 * into imgPhoto, which the next save writes as SignatureUrl.
 */
using BLL;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;

using FineUIPro;

namespace FineUIPro.Web.WeldMat.BaseInfo
{
    public partial class StoremanInfo : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first request binds here; later postbacks rebind from the handlers that
            // change paging, sort or search.
            if (!IsPostBack)
            {
                // Keeps the page-size dropdown in step with the grid's starting PageSize.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();

                this.BindGrid();
            }
        }
        #endregion

        #region 绑定表格
        /// <summary>        
        /// 绑定表格
        /// </summary>
        private void BindGrid()
        {
            // WHERE 1=1 lets the optional name filter be appended as a plain AND clause.
            string strSql = "SELECT StoremanId, StoreCode, StoreName, IdentityCard,SignatureUrl FROM Weld_Storeman WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();


            if (!string.IsNullOrEmpty(this.txtName.Text.Trim()))
            {
                strSql += " AND StoreName LIKE @StoreName";
                // Partial name match on the trimmed text, passed as a parameter: "  ab " becomes
                // "%ab%". An empty box adds no clause and returns every storeman.
                listStr.Add(new SqlParameter("@StoreName", "%" + this.txtName.Text.Trim() + "%"));
            }

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount counts the query rows before the header filters narrow them on the next
            // line.
            Grid1.RecordCount = tb.Rows.Count;
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            // GetPagedDataTable receives Grid1, so the paging and sort values that the handlers
            // below set on the grid are read here.
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion        

        #region 分页排序
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Stored on the grid first because BindGrid reads the page index from Grid1.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        /// <summary>
        /// 分页条数下拉框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Convert.ToInt32 throws if the selected value is not a whole number.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }

        /// <summary>
        /// 表头过滤
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            BindGrid();
        }

        /// <summary>
        /// 数据表的列排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, FineUIPro.GridSortEventArgs e)
        {
            // Sort settings go on Grid1 before the rebind so BindGrid applies them.
            this.Grid1.SortDirection = e.SortDirection;
            this.Grid1.SortField = e.SortField;
            this.BindGrid();
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // Delete, edit and save each check the user's permission for their action name with
            // the same id string; refusal only shows a warning.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "0059FA85-9C17-4BE7-AA88-BBE63D642AA2", "删除"))
            {
                // Targets the storeman loaded into the form through hfFormID; judgementDelete
                // shows its refusal alert here because isShow is true.
                if (judgementDelete(this.hfFormID.Text, true))
                {
                    BLL.StoremanInfoService.DeleteStoreManById(this.hfFormID.Text);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_7, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除保管员信息");
                    // Rebinds so the removed row disappears; the form fields and hfFormID keep
                    // their values.
                    this.BindGrid();
                }
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 删除菜单按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "0059FA85-9C17-4BE7-AA88-BBE63D642AA2", "删除"))
            {
                this.DeleteData();
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        private void DeleteData()
        {
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                bool isShow = true;
                // More than one selected row turns off the per-row refusal alerts, so storemen
                // still in use are skipped silently while the rest are deleted.
                if (Grid1.SelectedRowIndexArray.Length > 1)
                {
                    isShow = false;
                }

                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    // Reads each row's first data key from the grid as currently bound, before the
                    // rebind below changes it; a success notice shows for each deleted row.
                    string rowID = Grid1.DataKeys[rowIndex][0].ToString();
                    if (this.judgementDelete(rowID, isShow))
                    {
                        BLL.StoremanInfoService.DeleteStoreManById(rowID);
                        BLL.Sys_LogService.AddLog(BLL.Const.System_7, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除保管员信息");
                        ShowNotify("删除完成！", MessageBoxIcon.Success);
                    }
                }

                // One rebind after the whole batch; with nothing selected the method does nothing.
                this.BindGrid();
            }
        }
        #endregion

        #region 单条表格记录修改、删除
        /// <summary>
        /// 修改菜单按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "0059FA85-9C17-4BE7-AA88-BBE63D642AA2", "修改"))
            {
                this.EditData();
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 修改表格数据
        /// </summary>
        private void EditData()
        {
            // Reached from the edit menu, a row click and a row select; with no selection it warns
            // and the form keeps its contents.
            if (this.Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("请至少选择一条记录！", MessageBoxIcon.Warning);                
                return;
            }

            // If no record is found for this id, the form and hfFormID are left as they were.
            string id = Grid1.SelectedRowID;
            Model.Weld_Storeman txt = BLL.StoremanInfoService.GetStoremanById(id);
            if (txt != null)
            {
                this.txtStoreName.Text = txt.StoreName;
                this.txtIdentityCard.Text = txt.IdentityCard;
                // Loading the stored SignatureUrl into imgPhoto matters because btnSave_Click
                // writes imgPhoto.ImageUrl back; a new upload replaces it before saving.
                imgPhoto.ImageUrl = txt.SignatureUrl;

                // hfFormID is the id that btnSave_Click and btnDelete_Click act on.
                this.hfFormID.Text = id;               
                this.btnDelete.Enabled = true;
            }
        }
        #endregion

        #region 表格双击事件
        /// <summary>
        /// 表格双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowClick(object sender, GridRowClickEventArgs e)
        {
            this.EditData();
        }
        #endregion

        #region 保存
        /// <summary>
        /// 保存数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "0059FA85-9C17-4BE7-AA88-BBE63D642AA2", "提交"))
            {
                string id = this.hfFormID.Text;
                // The duplicate-name check gets the trimmed name and the current id; when it
                // returns true nothing is saved.
                if (BLL.StoremanInfoService.IsExitStoreName(this.txtStoreName.Text.Trim(), id))
                {
                    Alert.ShowInTop("此保管员姓名已存在！", MessageBoxIcon.Warning);
                    return;
                }
                // A fresh object is filled from the form, so only the name, identity card and
                // signature path are sent along with the id.
                Model.Weld_Storeman newStoreman = new Model.Weld_Storeman();
                newStoreman.StoreName = this.txtStoreName.Text.Trim();
                newStoreman.IdentityCard = this.txtIdentityCard.Text.Trim();
                newStoreman.SignatureUrl = imgPhoto.ImageUrl;

                // Only updates are possible here: with no storeman loaded into the form the save
                // stops with a warning and no record is created.
                if (!string.IsNullOrEmpty(id))
                {
                    newStoreman.StoremanId = id;
                    BLL.StoremanInfoService.UpdateStoreMan(newStoreman);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_7, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改保管员信息");
                }
                else
                {
                    Alert.ShowInTop("请选择要修改的行！", MessageBoxIcon.Warning);
                    return;
                }

                this.BindGrid();
                ShowNotify("保存成功！", MessageBoxIcon.Success);
                // Calls the page's client-side onNewButtonClick function once the response is
                // rendered.
                PageContext.RegisterStartupScript("onNewButtonClick();");
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 指纹登记
        /// <summary>
        /// 指纹登记
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lbWelderRead_Click(object sender, EventArgs e)
        {
            // Works from the grid's selected row, not from hfFormID, so a row must be selected in
            // the grid.
            if (string.IsNullOrEmpty(this.Grid1.SelectedRowID))
            {
                Alert.ShowInTop("请选中登记的人员！", MessageBoxIcon.Warning);
            }
            else
            {
                string identityCard = string.Empty;
                Model.Weld_Storeman storeman = BLL.StoremanInfoService.GetStoremanById(this.Grid1.SelectedRowID);
                if (storeman != null)
                {
                    identityCard = storeman.IdentityCard;
                    // The registration page gets the storeman's StoremanId as userId and opens in
                    // Window1 at 560 by 500; a storeman no longer there opens nothing.
                    PageContext.RegisterStartupScript(Window1.GetShowReference(string.Format("~/FingerMark/RegisterFinger.aspx?userId={0}&flag=2", storeman.StoremanId), "登记指纹", 560, 500));
                }
            }
        }
        #endregion

        #region 判断删除权限
        /// <summary>
        /// 判断删除权限
        /// </summary>
        /// <param name="id">主键</param>
        /// <param name="isShow">如果删除失败，是否需要提示框</param>
        /// <returns>是否可以删除</returns>
        private bool judgementDelete(string id, bool isShow)
        {
            string mess = string.Empty;

            // When GetRecycleMatTopByStockMan returns more than zero for this id, mess is set and
            // the delete is refused.
            if (BLL.RecycleMatTopService.GetRecycleMatTopByStockMan(id) > 0)
            {
                mess = "焊条头退回表中已经使用了该保管员，不能删除！";
            }
           

            if (string.IsNullOrEmpty(mess))
            {
                return true;
            }

            else  //各自系统添加使用判断方式、提示语
            {
                // isShow is false during multi-row deletes, so the refusal is then silent and the
                // row is only skipped.
                if (isShow)
                {
                    Alert.ShowInTop(mess, MessageBoxIcon.Error);
                }
                return false;
            }
        }
        #endregion

        #region 文本框内容变更事件
        /// <summary>
        /// 文本框内容变更事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            // Rebinds with the current search text, which supplies the page's only SQL filter.
            BindGrid();
        }
        #endregion
        #region 上传图片
        /// <summary>
        /// 上传图片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void filePhoto_FileSelected(object sender, EventArgs e)
        {
            // Nothing happens when the upload control holds no file.
            if (filePhoto.HasFile)
            {
                string fileName = filePhoto.ShortFileName;
                // ValidateFileType decides on the short file name alone; a rejected name gets a
                // notice and nothing is written.
                if (!ValidateFileType(fileName))
                {
                    ShowNotify("无效的文件类型！");
                    return;
                }
                // 清理 fileName 

                fileName = fileName.Replace(":", "_").Replace(" ", "_").Replace("\\", "_").Replace("/", "_");
                // After colons, spaces and slashes are turned into underscores, a
                // DateTime.Now.Ticks prefix is added, e.g. "sign.png" becomes "<ticks>_sign.png",
                // so a later upload with the same name goes to a different file.
                fileName = DateTime.Now.Ticks.ToString() + "_" + fileName;
                // Server.MapPath turns the app-relative ~/upload path into a disk path; the file
                // is written at once, before any save.
                filePhoto.SaveAs(Server.MapPath("~/upload/" + fileName));

                // Only the app-relative path is kept, in imgPhoto; it reaches the database when
                // btnSave_Click copies it into SignatureUrl.
                imgPhoto.ImageUrl = "~/upload/" + fileName;
                // Clears the upload control's selection after the file has been stored.
                filePhoto.Reset();
            }
        }
        #endregion

        /// <summary>
        /// Selecting a row loads it into the form just as a click does.
        /// </summary>
        protected void Grid1_RowSelect(object sender, GridRowSelectEventArgs e)
        {
            EditData();
        }
        #region 采集人脸
        /// <summary>
        /// 采集保管员人脸
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnWelderFaceRead_Click(object sender, EventArgs e)
        {
            // Needs a selected grid row; otherwise it only warns.
            if (string.IsNullOrEmpty(this.Grid1.SelectedRowID))
            {
                Alert.ShowInTop("请选中要采集的人员！", MessageBoxIcon.Warning);
            }
            else
            {
                string identityCard = string.Empty;
                Model.Weld_Storeman storeMan = BLL.StoremanInfoService.GetStoremanById(this.Grid1.SelectedRowID);
                if (storeMan != null)
                {
                    identityCard = storeMan.IdentityCard;
                }
                // The face window opens at 1260 by 680 in Window2 whenever a row is selected; if
                // the storeman is not found, identityCard stays empty and the page still opens
                // with an empty identityCard query value.
                PageContext.RegisterStartupScript(Window2.GetShowReference(string.Format("~/RLSB/WelderTrain.aspx?identityCard={0}", identityCard), "人脸训练", 1260, 680));

            }
        }
        #endregion
    }
}
