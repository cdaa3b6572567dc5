/*
 * Edits one hot process card in a form. It adds a new card when the page is opened without a
 * HotProcessCardId query value and updates that card when one is given. Page_Load fills the steel
 * dropdown and, for an existing card, copies its fields into the controls. The two image paths
 * live in ViewState so they survive postbacks: Page_Load seeds them from the stored card, the two
 * upload handlers replace them, and SaveData writes whatever they hold into the record. An upload
 * therefore changes nothing in the database until Save is clicked.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.HJGLServer.BaseInfo
{
    public partial class HotProcessCardEdit : PageBase
    {
        /// <summary>
        /// Relative path of the image uploaded through FileUpload1 and shown in imgCewendianshc; it
        /// is null until loaded from the card or uploaded.
        /// </summary>
        public string CewendianshcAttachUrl
        {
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
        /// Relative path of the image uploaded through FileUpload2 and shown in imgLilunhanhou; it
        /// is null until loaded from the card or uploaded.
        /// </summary>
        public string LilunhanhouAttachUrl
        {
            get
            {
                return (string)ViewState["LilunhanhouAttachUrl"];
            }
            set
            {
                ViewState["LilunhanhouAttachUrl"] = value;
            }
        }

        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Controls are filled only on the first request, so on postbacks they keep what the
            // user has typed.
            if (!IsPostBack)
            {
                //材质
                this.drpguandaocz.DataValueField = "STE_ID";
                // Dropdown values are steel ids and texts are steel names, matching the STE_ID
                // that the card stores in Guandaocz.
                this.drpguandaocz.DataTextField = "STE_Name";
                this.drpguandaocz.DataSource = BLL.HJGL_MaterialService.GetSteelList();
                this.drpguandaocz.DataBind();
                // FineUIPleaseSelect runs after DataBind, so it acts on the already-bound steel
                // list.
                BLL.Funs.FineUIPleaseSelect(this.drpguandaocz);

                string HotProcessCardId = Request.Params["HotProcessCardId"];
                // Without an id, or when no card matches it, the form stays blank and a later save
                // adds a new card.
                if (!string.IsNullOrEmpty(HotProcessCardId))
                {
                    Model.HJGL_Base_HotProcessCard HotProcessCard = BLL.HJGL_HotProcessCardService.GetHotProcessCardById(HotProcessCardId);
                    if (HotProcessCard != null)
                    {
                        this.txtshejiwj.Text = HotProcessCard.Shejiwj;
                        // A material is selected only when the card has a non-empty material id;
                        // otherwise the dropdown keeps its default item.
                        if (!string.IsNullOrEmpty(HotProcessCard.Guandaocz))
                        {
                            this.drpguandaocz.SelectedValue = HotProcessCard.Guandaocz;
                        }
                        this.txtguandaogg.Text = HotProcessCard.Guandaogg;
                        this.txtjietouxs.Text = HotProcessCard.Jietouxs;
                        this.txtyijuhanpin.Text = HotProcessCard.Yijuhanpin;
                        this.txtkzxtxh.Text = HotProcessCard.Kzxtxh;
                        this.txtjiareqixh.Text = HotProcessCard.Jiareqixh;
                        this.txtcewenyq.Text = HotProcessCard.Cewenyq;
                        this.txtbuchangdx.Text = HotProcessCard.Buchangdx;
                        this.txtjiaredaigd.Text = HotProcessCard.Jiaredaigd;
                        this.txtbwkuandu.Text = HotProcessCard.Bwkuandu;
                        this.txtbwcailao.Text = HotProcessCard.Bwcailao;
                        this.txtbwdianshu.Text = HotProcessCard.Bwdianshu;
                        if (!string.IsNullOrEmpty(HotProcessCard.Hanhouchl))
                        {
                            // Hanhouchl is stored as one comma-separated string; for example "A,B"
                            // splits into ["A","B"] and checks those two values.
                            string[] Hanhouchls = HotProcessCard.Hanhouchl.Split(',');
                            this.cblhanhouchl.SelectedValueArray = Hanhouchls;
                        }
                        this.txtjiaresd.Text = HotProcessCard.Jiaresd;
                        this.txtbwwendu.Text = HotProcessCard.Bwwendu;
                        this.txtbwshijian.Text = HotProcessCard.Bwshijian;
                        this.txtlenquesd.Text = HotProcessCard.Lenquesd;
                        this.txtewailq.Text = HotProcessCard.Ewailq;
                        this.txtqishuyq.Text = HotProcessCard.Qishuyq;
                        if (!string.IsNullOrEmpty(HotProcessCard.Cewendianshc))
                        {
                            // The stored path goes into ViewState so a save without a new upload
                            // keeps the same image, and the "~/" prefix roots it at the
                            // application for display.
                            CewendianshcAttachUrl = HotProcessCard.Cewendianshc;
                            this.imgCewendianshc.ImageUrl = "~/" + CewendianshcAttachUrl;
                        }
                        if (!string.IsNullOrEmpty(HotProcessCard.Lilunhanhou))
                        {
                            LilunhanhouAttachUrl = HotProcessCard.Lilunhanhou;
                            this.imgLilunhanhou.ImageUrl = "~/" + LilunhanhouAttachUrl;
                        }
                    }
                }
            }
        }
        #endregion

        #region 保存按钮事件
        /// <summary>
        /// 保存按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            SaveData();
            Alert.ShowInTop("提交成功！", MessageBoxIcon.Success);
            // After saving and alerting, the hosting window is hidden with a refresh, so the list
            // page that opened it can rebind.
            PageContext.RegisterStartupScript(ActiveWindow.GetHideRefreshReference());
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        private void SaveData()
        {
            // The id is read from the query string again, so update versus add is decided by the
            // same value Page_Load used.
            string HotProcessCardId = Request.Params["HotProcessCardId"];

            Model.HJGL_Base_HotProcessCard HotProcessCard = new Model.HJGL_Base_HotProcessCard();
            HotProcessCard.Shejiwj = this.txtshejiwj.Text.Trim();
            // Const._Null is treated as no material chosen, and Guandaocz is then left unset.
            if (this.drpguandaocz.SelectedValue != BLL.Const._Null)
            {
                HotProcessCard.Guandaocz = this.drpguandaocz.SelectedValue;
            }
            HotProcessCard.Guandaogg = this.txtguandaogg.Text.Trim();
            HotProcessCard.Jietouxs = this.txtjietouxs.Text.Trim();
            HotProcessCard.Yijuhanpin = this.txtyijuhanpin.Text.Trim();
            HotProcessCard.Kzxtxh = this.txtkzxtxh.Text.Trim();
            HotProcessCard.Jiareqixh = this.txtjiareqixh.Text.Trim();
            HotProcessCard.Cewenyq = this.txtcewenyq.Text.Trim();
            HotProcessCard.Buchangdx = this.txtbuchangdx.Text.Trim();
            HotProcessCard.Jiaredaigd = this.txtjiaredaigd.Text.Trim();
            HotProcessCard.Bwkuandu = this.txtbwkuandu.Text.Trim();
            HotProcessCard.Bwcailao = this.txtbwcailao.Text.Trim();
            HotProcessCard.Bwdianshu = this.txtbwdianshu.Text.Trim();
            string hanhouchl = string.Empty;
            var values = cblhanhouchl.SelectedValueArray;
            // Selections are joined with a trailing comma, and the string is then cut at the last
            // comma. For example, X and Y give "X,Y," and then "X,Y". With nothing checked the
            // string stays empty and Hanhouchl is left unset.
            foreach (var item in values)
            {
                hanhouchl += item + ",";
            }
            if (!string.IsNullOrEmpty(hanhouchl))
            {
                HotProcessCard.Hanhouchl = hanhouchl.Substring(0, hanhouchl.LastIndexOf(','));
            }
            HotProcessCard.Jiaresd = this.txtjiaresd.Text.Trim();
            HotProcessCard.Bwwendu = this.txtbwwendu.Text.Trim();
            HotProcessCard.Bwshijian = this.txtbwshijian.Text.Trim();
            HotProcessCard.Lenquesd = this.txtlenquesd.Text.Trim();
            HotProcessCard.Ewailq = this.txtewailq.Text.Trim();
            // The ViewState paths are written as they are, so they are null when no image was ever
            // loaded or uploaded.
            HotProcessCard.Cewendianshc = CewendianshcAttachUrl;
            HotProcessCard.Lilunhanhou = LilunhanhouAttachUrl;
            HotProcessCard.Qishuyq = this.txtqishuyq.Text.Trim();
            // A query-string id means update under that id; otherwise a fresh id is taken from
            // GetNewID for the card type and the card is added.
            if (!string.IsNullOrEmpty(HotProcessCardId))
            {
                HotProcessCard.HpcId = HotProcessCardId;
                BLL.HJGL_HotProcessCardService.UpdateHotProcessCard(HotProcessCard);
                BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改热处理工艺卡目录");
            }
            else
            {
                HotProcessCardId = BLL.SQLHelper.GetNewID(typeof(Model.HJGL_Base_HotProcessCard));
                HotProcessCard.HpcId = HotProcessCardId;
                BLL.HJGL_HotProcessCardService.AddHotProcessCard(HotProcessCard);
                BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "添加热处理工艺卡目录");
            }
        }
        #endregion

        #region  测温点示例图
        /// <summary>
        /// 测温点示例图
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void FileUpload1_Click(object sender, EventArgs e)
        {
            // Nothing happens when no file was chosen.
            if ( FileUpload1.HasFile)
            {
                string fileName = FileUpload1.ShortFileName;
                // ValidateFileType checks the short file name; a rejected file stops with a
                // notification and leaves the stored path unchanged.
                if (!ValidateFileType(fileName))
                {
                    ShowNotify("无效的文件类型！", MessageBoxIcon.Warning);
                    return;
                }
                // UploadAttachment receives the root path, the upload control, the current path
                // and the target folder, and the path it returns replaces both the ViewState value
                // and the preview.
                CewendianshcAttachUrl = BLL.UploadFileService.UploadAttachment(BLL.Funs.RootPath, FileUpload1, CewendianshcAttachUrl, "FileUpload\\HotProcessCard1\\");
                this.imgCewendianshc.ImageUrl = "~/" + CewendianshcAttachUrl;                
            }
        }
        #endregion

        #region 理论后热带示例图
        /// <summary>
        /// 理论后热带示例图
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void FileUpload2_Click(object sender, EventArgs e)
        {
            // This follows the same flow as FileUpload1_Click, but for the second image, its own
            // ViewState property and the HotProcessCard2 folder.
            if (FileUpload2.HasFile)
            {
                string fileName = FileUpload2.ShortFileName;
                if (!ValidateFileType(fileName))
                {
                    ShowNotify("无效的文件类型！", MessageBoxIcon.Warning);
                    return;
                }
                LilunhanhouAttachUrl = BLL.UploadFileService.UploadAttachment(BLL.Funs.RootPath, FileUpload2, LilunhanhouAttachUrl, "FileUpload\\HotProcessCard2\\");
                this.imgLilunhanhou.ImageUrl = "~/" + LilunhanhouAttachUrl;                
            }
        }
        #endregion
    }
}
