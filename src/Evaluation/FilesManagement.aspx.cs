/*
 * Browses uploaded files by FO number. The left tree lists the FO numbers of the SES-related data,
 * narrowed by the text box, and each node's ID is its FO. Clicking a node binds the grid with that
 * FO's FilesManagement rows in upload order. Paging, sorting and page-size changes rebind with the
 * tree's selected node. Double-clicking a row sends the stored file as a download.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using BLL;
using FineUIPro;
using Model;

namespace FineUIPro.Web.Evaluation
{
    public partial class FilesManagement : PageBase
    {
        #region LoS
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.InitTreeMenu();
                ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
            }
        }
        #endregion
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            // Rebuilds the whole tree so it shows only FO numbers containing the typed text.
            this.InitTreeMenu();
        }
        private void InitTreeMenu()
        {
            this.tvFileManagement.Nodes.Clear();
            TreeNode rootNode = new TreeNode();
            // The root node has no click event, so only FO nodes trigger
            // tvFileManagement_NodeCommand.
            rootNode.Text = "FO";
            rootNode.NodeID = "0";
            rootNode.Expanded = true;
            this.tvFileManagement.Nodes.Add(rootNode);
            this.BoundTree(rootNode.Nodes);
        }
        private void BoundTree(TreeNodeCollection nodes)
        {
            var list = SESRelatedDataService.GetSESRelatedDataList();
            if (!string.IsNullOrEmpty(this.txtFO.Text))
            {
                // A plain substring match on the trimmed text, case-sensitive as string.Contains
                // is.
                list = list.Where(e => e.FO_NO.Contains(this.txtFO.Text.Trim())).ToList();
            }
            if (list.Count() > 0)
            {
                TreeNode node = null;
                foreach (var item in list)
                {
                    node = new TreeNode();
                    node.Text = item.FO_NO;
                    // The FO number doubles as NodeID, so SelectedNodeID can be passed straight to
                    // BindGrid as the FO.
                    node.NodeID = item.FO_NO;
                    node.ToolTip = item.FO_NO;
                    node.EnableClickEvent = true;
                    nodes.Add(node);
                }
            }
        }
        protected void tvFileManagement_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            BindGrid(this.tvFileManagement.SelectedNodeID);
        }

        private void BindGrid(string fo)
        {
            // The FO is bound as a parameter, and rows are ordered oldest upload first.
            string strGetUser = @"SELECT FileId, FO, FileName, FileType, FileLength, UploadUser, UploadDate, Remark FROM FilesManagement       
                              WHERE FO=@FO
                              ORDER BY UploadDate";

            SqlParameter[] parameter = new List<SqlParameter>
            {
                new SqlParameter("@FO", fo)

            }.ToArray();
            var table = SQLHelper.GetDataTableRunText(strGetUser, parameter);
            Grid1.RecordCount = table.Rows.Count;
            var tb = GetPagedDataTable(Grid1, table);
            Grid1.DataSource = tb;
            Grid1.DataBind();
        }

        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            string strUrl = "";
            string Id = Grid1.SelectedRowID;
            Model.FilesManagement newFile = Funs.DB.FilesManagement.Where(x => x.FileId == Id).FirstOrDefault();
            if (newFile!=null)
            {
                if (!string.IsNullOrEmpty(newFile.FileUrl))
                {
                    // FileUrl is stored relative to Funs.RootPath with backslashes. Both parts are
                    // switched to forward slashes before being joined into the path handed to
                    // TransmitFile.
                    string newPath = newFile.FileUrl.Replace('\\', '/');
                    strUrl = BLL.Funs.RootPath.Replace('\\', '/') + newPath;
                    string fullName = newFile.FileName;
                    // FileLength holds the uploaded byte count saved as text by the upload page.
                    // Rows without a file also lack FileUrl, so they never reach this parse.
                    long fileLength = Int64.Parse(newFile.FileLength);

                    Response.Clear();
                    Response.ContentType = "application/octet-stream";
                    // The name is URL-encoded as UTF-8 so non-ASCII file names survive in the
                    // header.
                    Response.AddHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode(fullName, System.Text.Encoding.UTF8));
                    Response.AddHeader("Content-Length", fileLength.ToString());
                    Response.TransmitFile(strUrl, 0, fileLength);

                    Response.Flush();
                    Response.End();
                }
                else
                {
                    // Shown when the record has no FileUrl, i.e. no file was attached.
                    Alert.ShowInTop("没有附件或附件已删除！", MessageBoxIcon.Warning);
                }

            }
        }

        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid(this.tvFileManagement.SelectedNodeID);
        }

        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid(this.tvFileManagement.SelectedNodeID);
        }
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid(this.tvFileManagement.SelectedNodeID);
        }
    }
}
