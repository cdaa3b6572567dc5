/*
 * Form for creating or editing one weld heat-treatment process card. Page_Load fills the unit,
 * template and steel dropdowns, then either loads the card named by the weldHpcId query parameter
 * into the controls or defaults the project and unit for a new card. Picking a template in
 * drpHpcId copies that template's values into the form, and the two upload handlers keep image
 * paths in ViewState. btnSave builds a fresh entity from all controls and those paths, then
 * updates or inserts depending on whether WeldHpcId is set. Because the id stays in ViewState, a
 * second save on the same page updates the card rather than inserting it again.
 */
using BLL;
using System;
using System.Linq;

namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class WeldHotProcessCardEdit : PageBase
    {
        #region 定义项
        /// <summary>
        /// 项ID
        /// </summary>
        private string WeldHpcId
        {
            // Kept in ViewState so it survives postbacks; it is empty for a new card until the
            // first save assigns it.
            get
            {
                return (string)ViewState["WeldHpcId"];
            }
            set
            {
                ViewState["WeldHpcId"] = value;
            }
        }

        /// <summary>
        /// 测温点示意图
        /// </summary>
        public string CewendianshcAttachUrl
        {
            // Relative path of the temperature-point image. It is set when an existing card loads,
            // when a template is picked or by FileUpload1, and btnSave reads it.
            get
            {
                return (string)ViewState["CewendianshcAttachUrl"];
            }
            set
            {
                ViewState["CewendianshcAttachUrl"] = value;
            }
        }

        /// <summary>
        /// 理论焊后热处理曲线
        /// </summary>
        public string LilunhanhouAttachUrl
        {
            // Relative path of the theoretical post-weld curve image, filled the same ways as the
            // field above (here by FileUpload2) and read by btnSave.
            get
            {
                return (string)ViewState["LilunhanhouAttachUrl"];
            }
            set
            {
                ViewState["LilunhanhouAttachUrl"] = value;
            }
        }

        #endregion

        #region 加载页面
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Each dropdown is bound before the stored card values are selected further down,
                // otherwise SelectedValue would have no matching item to select.
                this.drpUnitId.DataTextField = "UnitName";
                this.drpUnitId.DataValueField = "UnitId";
                this.drpUnitId.DataSource = Base_UnitService.GetUnitsByProjectUnitType(this.CurrUser.LoginProjectId, "3");
                this.drpUnitId.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpUnitId);

                // Templates show their Shejiwj text with HpcId as the value; on save that
                // displayed text is also copied into the card's Shejiwj.
                this.drpHpcId.DataTextField = "Shejiwj";
                this.drpHpcId.DataValueField = "HpcId";
                this.drpHpcId.DataSource = BLL.HJGL_HotProcessCardService.GetHotProcessCardList();
                this.drpHpcId.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpHpcId);

                this.drpguandaocz.DataValueField = "STE_ID";
                this.drpguandaocz.DataTextField = "STE_Name";
                this.drpguandaocz.DataSource = BLL.HJGL_MaterialService.GetSteelList();
                this.drpguandaocz.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpguandaocz);

                // A weldHpcId in the query string switches the form to edit mode; without it the
                // else branch prepares a new card.
                this.WeldHpcId = Request.Params["weldHpcId"];
                if (!string.IsNullOrEmpty(WeldHpcId))
                {
                    var getInfo = BLL.HJGL_WeldHotProcessCardService.GetWeldHotProcessCardById(this.WeldHpcId);
                    if (getInfo != null)
                    {
                        if (!string.IsNullOrEmpty(getInfo.ProjectId))
                        {
                            this.txtProjectName.Text = BLL.Base_ProjectService.GetProjectByProjectId(getInfo.ProjectId).ProjectName;
                        }
                        this.txtHpcCode.Text = getInfo.HpcCode;
                        // Dropdowns are set only when the stored value is non-empty, so missing
                        // values leave the placeholder item selected.
                        if (!string.IsNullOrEmpty(getInfo.UnitId))
                        {
                            this.drpUnitId.SelectedValue = getInfo.UnitId;
                        }
                        if (!string.IsNullOrEmpty(getInfo.HpcId))
                        {
                            this.drpHpcId.SelectedValue = getInfo.HpcId;
                        }
                        if (!string.IsNullOrEmpty(getInfo.Guandaocz))
                        {
                            this.drpguandaocz.SelectedValue = getInfo.Guandaocz;
                        }
                        this.txtguandaogg.Text = getInfo.Guandaogg;
                        this.txtjietouxs.Text = getInfo.Jietouxs;
                        this.txtyijuhanpin.Text = getInfo.Yijuhanpin;
                        this.txtkzxtxh.Text = getInfo.Kzxtxh;
                        this.txtjiareqixh.Text = getInfo.Jiareqixh;
                        this.txtcewenyq.Text = getInfo.Cewenyq;
                        this.txtbuchangdx.Text = getInfo.Buchangdx;
                        this.txtjiaredaigd.Text = getInfo.Jiaredaigd;
                        this.txtbwkuandu.Text = getInfo.Bwkuandu;
                        this.txtbwcailao.Text = getInfo.Bwcailao;
                        this.txtbwdianshu.Text = getInfo.Bwdianshu;
                        // Hanhouchl is stored as comma-separated values; e.g. "a,b" checks the two
                        // boxes whose values are "a" and "b".
                        if (!string.IsNullOrEmpty(getInfo.Hanhouchl))
                        {
                            this.cblhanhouchl.SelectedValueArray = getInfo.Hanhouchl.Split(',');
                        }
                        this.txtjiaresd.Text = getInfo.Jiaresd;
                        this.txtbwwendu.Text = getInfo.Bwwendu;
                        this.txtbwshijian.Text = getInfo.Bwshijian;
                        this.txtlenquesd.Text = getInfo.Lenquesd;
                        this.txtewailq.Text = getInfo.Ewailq;
                        // The stored path goes into ViewState so a later save keeps it, and gets a
                        // "~/" prefix so the preview resolves from the application root.
                        if (!string.IsNullOrEmpty(getInfo.Cewendianshc))
                        {
                            this.CewendianshcAttachUrl = getInfo.Cewendianshc;
                            this.imgCewendianshc.ImageUrl = "~/" + this.CewendianshcAttachUrl;
                        }
                        if (!string.IsNullOrEmpty(getInfo.Lilunhanhou))
                        {
                            this.LilunhanhouAttachUrl = getInfo.Lilunhanhou;
                            this.imgLilunhanhou.ImageUrl = "~/" + this.LilunhanhouAttachUrl;
                        }
                        this.txtqishuyq.Text = getInfo.Qishuyq;
                    }
                }
                else
                {
                    // New card: defaults to the login project's name and the current user's unit.
                    this.txtProjectName.Text = BLL.Base_ProjectService.GetProjectByProjectId(this.CurrUser.LoginProjectId).ProjectName;
                    this.drpUnitId.SelectedValue = this.CurrUser.UnitId;
                }
            }
        }
        #endregion

        #region 保存数据
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // A new entity is built on every save and filled only from the controls and ViewState,
            // and the update call receives this whole object, so any property not set here is left
            // at its default.
            Model.HJGL_WeldingProcedure_WeldHotProcessCard newHotProcessCard = new Model.HJGL_WeldingProcedure_WeldHotProcessCard
            {
                ProjectId = this.CurrUser.LoginProjectId,
                HpcCode = this.txtHpcCode.Text.Trim()
            };
            // The value "null" is treated as no selection; in that case UnitId stays unset on the
            // entity.
            if (this.drpUnitId.SelectedValue != "null")
            {
                newHotProcessCard.UnitId = this.drpUnitId.SelectedValue;
            }
            if (this.drpguandaocz.SelectedValue != "null")
            {
                newHotProcessCard.Guandaocz = this.drpguandaocz.SelectedValue;
            }
            newHotProcessCard.Guandaogg = this.txtguandaogg.Text.Trim();
            // The compiler is set to the current user on every save, including when an existing
            // card is edited.
            newHotProcessCard.BzPerson = this.CurrUser.UserId;
            if (this.drpHpcId.SelectedValue != "null")
            {
                newHotProcessCard.HpcId = this.drpHpcId.SelectedValue;
                // Shejiwj takes the selected template's display text, so it matches what the grid
                // later shows.
                newHotProcessCard.Shejiwj = this.drpHpcId.SelectedText;
            }
            newHotProcessCard.Jietouxs = this.txtjietouxs.Text.Trim();
            newHotProcessCard.Yijuhanpin = this.txtyijuhanpin.Text.Trim();
            newHotProcessCard.Kzxtxh = this.txtkzxtxh.Text.Trim();
            newHotProcessCard.Jiareqixh = this.txtjiareqixh.Text.Trim();
            newHotProcessCard.Cewenyq = this.txtcewenyq.Text.Trim();
            newHotProcessCard.Buchangdx = this.txtbuchangdx.Text.Trim();
            newHotProcessCard.Jiaredaigd = this.txtjiaredaigd.Text.Trim();
            newHotProcessCard.Bwkuandu = this.txtbwkuandu.Text.Trim();
            newHotProcessCard.Bwcailao = this.txtbwcailao.Text.Trim();
            newHotProcessCard.Bwdianshu = this.txtbwdianshu.Text.Trim();
            // Joins the checked values: ["a","b"] gives "a,b," and cutting at the last comma
            // leaves "a,b". With nothing checked the string stays empty and Hanhouchl is left
            // unset.
            string hanhouchl = string.Empty;
            foreach (string item in cblhanhouchl.SelectedValueArray)
            {
                hanhouchl = hanhouchl + item + ",";
            }
            if (!string.IsNullOrEmpty(hanhouchl))
            {
                newHotProcessCard.Hanhouchl = hanhouchl.Substring(0, hanhouchl.LastIndexOf(','));
            }
            newHotProcessCard.Jiaresd = this.txtjiaresd.Text.Trim();
            newHotProcessCard.Bwwendu = this.txtbwwendu.Text.Trim();
            newHotProcessCard.Bwshijian = this.txtbwshijian.Text.Trim();
            newHotProcessCard.Lenquesd = this.txtlenquesd.Text.Trim();
            newHotProcessCard.Ewailq = this.txtewailq.Text.Trim();
            // Both image paths come from ViewState and are null when nothing was loaded, picked
            // from a template or uploaded.
            newHotProcessCard.Cewendianshc = this.CewendianshcAttachUrl;
            newHotProcessCard.Lilunhanhou = this.LilunhanhouAttachUrl;
            newHotProcessCard.Qishuyq = this.txtqishuyq.Text.Trim();
            if (!string.IsNullOrEmpty(this.WeldHpcId))
            {
                newHotProcessCard.WeldHpcId = this.WeldHpcId;
                BLL.HJGL_WeldHotProcessCardService.UpdateWeldHotProcessCard(newHotProcessCard);
                BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改热处理工艺卡");
            }
            else
            {
                // The new id is generated and kept in ViewState before the insert, so another
                // click on save takes the update branch for the same card.
                this.WeldHpcId = SQLHelper.GetNewID(typeof(Model.HJGL_WeldingProcedure_WeldHotProcessCard));
                newHotProcessCard.WeldHpcId = this.WeldHpcId;
                BLL.HJGL_WeldHotProcessCardService.AddWeldHotProcessCard(newHotProcessCard);
                BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "添加热处理工艺卡");
            }

            Alert.ShowInTop("提交成功！", MessageBoxIcon.Success);
            PageContext.RegisterStartupScript(ActiveWindow.GetHideRefreshReference());
        }
        #endregion

        #region 下拉改变选择事件
        protected void drpHpcId_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The placeholder selection is ignored and leaves the form unchanged.
            if (drpHpcId.SelectedValue != "null")
            {
                var getInfo = BLL.HJGL_HotProcessCardService.GetHotProcessCardById(drpHpcId.SelectedValue);
                if (getInfo != null)
                {
                    // Templates store the steel as a name, so the steel is looked up by STE_Name
                    // to select its STE_ID; if no steel has that name, the template's value itself
                    // is tried as the dropdown value.
                    var steel = Funs.DB.HJGL_BS_Steel.FirstOrDefault(x => x.STE_Name == getInfo.Guandaocz);
                    if (steel != null)
                    {
                        this.drpguandaocz.SelectedValue = steel.STE_ID;
                    }
                    else
                    {
                        this.drpguandaocz.SelectedValue = getInfo.Guandaocz;
                    }
                    // Template values replace what was typed, field by field, including with empty
                    // values.
                    this.txtguandaogg.Text = getInfo.Guandaogg;
                    this.txtjietouxs.Text = getInfo.Jietouxs;
                    this.txtyijuhanpin.Text = getInfo.Yijuhanpin;
                    this.txtkzxtxh.Text = getInfo.Kzxtxh;
                    this.txtjiareqixh.Text = getInfo.Jiareqixh;
                    this.txtcewenyq.Text = getInfo.Cewenyq;
                    this.txtbuchangdx.Text = getInfo.Buchangdx;
                    this.txtjiaredaigd.Text = getInfo.Jiaredaigd;
                    this.txtbwkuandu.Text = getInfo.Bwkuandu;
                    this.txtbwcailao.Text = getInfo.Bwcailao;
                    this.txtbwdianshu.Text = getInfo.Bwdianshu;
                    // Check boxes change only when the template has Hanhouchl values; otherwise
                    // the current checks remain.
                    if (!string.IsNullOrEmpty(getInfo.Hanhouchl))
                    {
                        string[] idsList = getInfo.Hanhouchl.Split(',');
                        this.cblhanhouchl.SelectedValueArray = idsList;
                    }
                    // Image previews and ViewState paths are taken from the template without a
                    // null check, so a save after picking a template stores the template's image
                    // paths on this card.
                    this.imgCewendianshc.ImageUrl = "~/" + getInfo.Cewendianshc;
                    this.CewendianshcAttachUrl = getInfo.Cewendianshc;
                    this.txtjiaresd.Text = getInfo.Jiaresd;
                    this.txtbwwendu.Text = getInfo.Bwwendu;
                    this.txtbwshijian.Text = getInfo.Bwshijian;
                    this.txtlenquesd.Text = getInfo.Lenquesd;
                    this.txtewailq.Text = getInfo.Ewailq;
                    this.imgLilunhanhou.ImageUrl = "~/" + getInfo.Lilunhanhou;
                    this.LilunhanhouAttachUrl = getInfo.Lilunhanhou;
                    this.txtqishuyq.Text = getInfo.Qishuyq;
                }
            }
        }
        #endregion

        #region 测温点示意图选择
        protected void FileUpload1_Click(object sender, EventArgs e)
        {
            // Without a chosen file nothing happens. A file whose type fails validation only
            // raises a warning and leaves the previous path in place.
            if (FileUpload1.HasFile)
            {
                string shortFileName = FileUpload1.ShortFileName;
                if (!PageBase.ValidateFileType(shortFileName))
                {
                    ShowNotify("无效的文件类型！", MessageBoxIcon.Warning);
                    return;
                }

                // The previous path is passed in with the root and a folder separate from
                // FileUpload2's; the returned path replaces the ViewState value and the preview.
                this.CewendianshcAttachUrl = UploadFileService.UploadAttachment(BLL.Funs.RootPath, FileUpload1, this.CewendianshcAttachUrl, "FileUpload\\HotProcessCard1\\");
                this.imgCewendianshc.ImageUrl = "~/" + this.CewendianshcAttachUrl;
            }
        }
        #endregion

        #region 理论焊后热处理曲线
        protected void FileUpload2_Click(object sender, EventArgs e)
        {
            if (FileUpload2.HasFile)
            {
                string shortFileName = FileUpload2.ShortFileName;
                if (!PageBase.ValidateFileType(shortFileName))
                {
                    ShowNotify("无效的文件类型！", MessageBoxIcon.Warning);
                    return;
                }

                // Same flow as FileUpload1_Click, using a folder of its own so the curve image is
                // kept apart from the temperature-point image.
                this.LilunhanhouAttachUrl = UploadFileService.UploadAttachment(BLL.Funs.RootPath, FileUpload2, this.LilunhanhouAttachUrl, "FileUpload\\HotProcessCard2\\");
                this.imgLilunhanhou.ImageUrl = "~/" + this.LilunhanhouAttachUrl;
            }
        }
        #endregion
    }
}
