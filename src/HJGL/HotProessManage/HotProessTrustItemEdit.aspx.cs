using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BLL;

namespace FineUIPro.Web.HJGL.HotProessManage
{
    /// <summary>
    /// The joint window of a heat treatment trust (HotProessTrustEdit and RepairHotProessTrustEdit open it; the
    /// repository holds no such page, so it is written here in its plainest form): the project's joints that need heat
    /// treatment, and their repairs (a joint with a repair record, marked with the repair's mark); the rows chosen go back
    /// to the trust as "JOT_ID[,RepairItemRecordId]" entries separated by "|".
    /// </summary>
    public partial class HotProessTrustItemEdit : PageBase
    {
        /// <summary>
        /// The trust's project (the third part of strList: unit|trust|project).
        /// </summary>
        public string ProjectId
        {
            get { return (string)ViewState["ProjectId"]; }
            set { ViewState["ProjectId"] = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                List<string> strList = Funs.GetStrListByStr(Request.Params["strList"], '|');
                if (strList.Count == 3)
                {
                    this.ProjectId = strList[2];
                }
                this.BindGrid();
                List<string> chosen = Funs.GetStrListByStr(Request.Params["jotIds"], '|');
                this.Grid1.SelectedRowIDArray = chosen.Where(x => !string.IsNullOrEmpty(x)).ToArray();
            }
        }

        private void BindGrid()
        {
            var db = Funs.DB;
            var joints = (from x in db.HJGL_PW_JointInfo
                          join y in db.HJGL_PW_IsoInfo on x.ISO_ID equals y.ISO_ID
                          where x.ProjectId == this.ProjectId && x.ProessTypes != null && x.ProessTypes != ""
                          orderby y.ISO_IsoNo, x.JOT_JointNo
                          select new { x.JOT_ID, y.ISO_IsoNo, x.JOT_JointNo, x.ProessTypes }).ToList();
            var rows = joints.Select(x => new { RowId = x.JOT_ID, x.ISO_IsoNo, x.JOT_JointNo, ProessTypes = HJGL_PW_JointInfoService.ConvertProessTypes(x.ProessTypes) }).ToList();
            var jotIds = joints.Select(x => x.JOT_ID).ToList();
            var repairs = (from r in db.HJGL_CH_RepairItemRecord where jotIds.Contains(r.JOT_ID) select r).ToList();
            foreach (var r in repairs)
            {
                var j = joints.First(x => x.JOT_ID == r.JOT_ID);
                rows.Add(new { RowId = r.JOT_ID + "," + r.RepairItemRecordId, j.ISO_IsoNo, JOT_JointNo = j.JOT_JointNo + r.RepairMark, ProessTypes = HJGL_PW_JointInfoService.ConvertProessTypes(j.ProessTypes) });
            }
            string isoNo = this.txtIsoNo.Text.Trim();
            if (!string.IsNullOrEmpty(isoNo))
            {
                rows = rows.Where(x => x.ISO_IsoNo != null && x.ISO_IsoNo.Contains(isoNo)).ToList();
            }
            DataTable table = this.LINQToDataTable(rows);
            Grid1.RecordCount = table.Rows.Count;
            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        /// <summary>
        /// Sends the chosen rows back to the trust and closes.
        /// </summary>
        protected void btnAccept_Click(object sender, EventArgs e)
        {
            var ids = this.Grid1.SelectedRowIndexArray.Select(i => this.Grid1.DataKeys[i][0].ToString()).ToList();
            if (ids.Count == 0)
            {
                ShowNotify("请选择焊口！", MessageBoxIcon.Warning);
                return;
            }
            PageContext.RegisterStartupScript(ActiveWindow.GetWriteBackValueReference(string.Join("|", ids)) + ActiveWindow.GetHidePostBackReference());
        }
    }
}
