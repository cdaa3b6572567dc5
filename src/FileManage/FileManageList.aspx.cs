/*
 * Drives a file list page: a grid bound through an object data source filtered by file sort and
 * name, buttons that emit client script to create an office document from a chosen template or
 * open a row's document for editing or reading, and a helper that formats a byte count for
 * display. Searching shows the search panel and rebinds the grid from its first page, which makes
 * the data source pull the current filter values.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using AspNet = System.Web.UI.WebControls;
using BLL;

namespace FineUIPro.Web.FileManage
{
    public partial class FileManageList : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Runs only on the first request, so a postback keeps the user's chosen file sort.
                Funs.PleaseSelect(this.drpFileSort);
            }
        }

        protected void btnSearch_Click(object sender, ImageClickEventArgs e)
        {
        }
        protected void imgbtnCancel_Click(object sender, ImageClickEventArgs e)
        {
        }
        /// <summary>
        /// 新建office文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAdd_Click(object sender, ImageClickEventArgs e)
        {

            // The value "0" means no template was chosen and nothing is emitted; any other value
            // is trimmed and passed to the client-side CreateNew function.
            if (this.DrpTemplateType.SelectedValue != "0")
            {
                string TemplateType = this.DrpTemplateType.SelectedValue.Trim();
                ClientScript.RegisterStartupScript(this.ClientScript.GetType(), "", "<script type='text/javascript'>CreateNew('" + TemplateType + "','');</script>");
            }

        }
        protected void ObjectDataSource1_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            // Runs each time the data source selects, so the grid always uses the filter controls'
            // current trimmed values.
            e.InputParameters["fileType"] = this.drpFileSort.SelectedValue.Trim();
            e.InputParameters["fileName"] = this.txtFileName.Text.Trim();
        }
        protected void gvFileT_DataBound(object sender, EventArgs e)
        {
        }

        protected void gvFileT_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The row's command argument is used as the document id; "click" opens it in edit
            // mode, "find" opens it in read mode, and other command names do nothing.
            string docId = (e.CommandArgument.ToString());
            if (e.CommandName == "click")
            {
                ClientScript.RegisterStartupScript(this.ClientScript.GetType(), "", "<script type='text/javascript'>ShowOffice('" + docId + "','edit');</script>");
            }
            if (e.CommandName == "find")
            {
                ClientScript.RegisterStartupScript(this.ClientScript.GetType(), "", "<script type='text/javascript'>ShowOffice('" + docId + "','read');</script>");
            }
        }
        protected void imgbtnSearch_Click(object sender, ImageClickEventArgs e)
        {
            this.divSearch.Visible = true;
            this.gvFileT.PageIndex = 0;
            this.gvFileT.DataBind();
        }

        /// <summary>
        /// 转换文件大小
        /// </summary>
        /// <param name="size">文件大小</param>
        /// <returns>文件大小转换任意大小单位后的数值</returns>
        protected string ConvertSize(object size)
        {
            string sizeTemp = string.Empty;
            if (size != null)
            {
                try
                {
                    // Sizes are scaled by 1000, not 1024: 2,500,000 gives "2.5M", 500 gives
                    // "0.5K", 0 gives "0bytes", and null or a value that cannot be converted
                    // returns the empty string.
                    double s = Convert.ToDouble(size) / 1000;
                    if (s > 0)
                    {
                        if (s > 1000)
                        {
                            s = s / 1000;
                            sizeTemp = s.ToString() + "M";
                        }
                        else
                        {
                            sizeTemp = s.ToString() + "K";
                        }
                    }
                    else
                    {
                        sizeTemp = s.ToString() + "bytes";
                    }
                }
                catch
                {
                }
            }
            return sizeTemp;
        }
    }
}
