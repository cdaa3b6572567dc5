/*
 * Offers two packaged archives for download, one per link button. Each click handler passes a
 * fixed path under the site's File folder to ShowFile.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


namespace FineUIPro.Web.common.SysManage
{
    public partial class ActiveXDown : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void LbtnDownLoad_Click(object sender, EventArgs e)
        {
            //下载OfficeControl.rar控件
            string filePath = "\\File\\OfficeControl.rar";
            ShowFile(filePath);
        }

        protected void btnFaceScanDownLoad_Click(object sender, EventArgs e)
        {
            string filePath = "\\File\\人脸扫描手动注册.rar";
            ShowFile(filePath);
        }
    }
}
