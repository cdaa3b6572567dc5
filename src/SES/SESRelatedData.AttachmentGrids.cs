/*
 * Shows, for the record resolved from Grid1, the uploaded attachments of each related-document
 * category in its own paged grid, and chooses which grid to refresh when the user switches tabs.
 * TabStrip1_TabIndexChanged puts the record id into the hdID field and checks through
 * SESRelatedDataService that the record exists. It then routes on the TabStrip1 and TabStrip2
 * indexes to one BindGrid method. Each of BindGrid5 to BindGrid15 reads FC_ContractManagement rows
 * for a fixed FileTypeId code and that id, newest upload first, binds the current page, and
 * rewrites each row's link text from its stored path. Each switch rebinds only the grid of the
 * active tab.
 */
using BLL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.SES
{
    /// <summary>
    /// 管理
    /// </summary>
    public partial class SESRelatedData : PageBase
    {
        #region 附件列表页
        /// <summary>
        /// 份额变更附件列表绑定
        /// </summary>
        /// <param name="id"></param>
        private void BindGrid5(string id)
        {
            // Selects the attachments of file type code '3' for the record, and replaces the
            // FileTypeId column with a fixed label so the grid shows the category name. The nested
            // CASE builds the contractor name. Both names present give Contractor and ContractorCN
            // joined by one space, only Contractor gives it alone, and otherwise ContractorCN is
            // returned, which is null when neither exists. CurrentAllocation multiplies the stored
            // proportion by 100.0, so 0.25 shows as 25.0. The left joins keep an attachment row
            // when its uploader or record row is missing; those columns are then null.
            string strSql = @"SELECT con.FileId, 
                                     con.FC_ID, 
                                     con.FileName, 
                                     '份额变更' as FileTypeId, 
                                     con.UploadMan, 
                                     con.UploadDate, 
                                     con.Remark,
                                     con.AttachUrl,
                                     U.UserName AS UploadManName,
                                     SupplementedBudget,
                                     TotalBudget,
                                     (case when contractor.Contractor is not null
									 then (case when contractor.ContractorCN is not null 
												then contractor.Contractor+' '+contractor.ContractorCN
												else contractor.Contractor end) 
										else contractor.ContractorCN end) as Contractor,
										fc.FO_NO,
                                        fc.InitialBudget,
                                        (fc.Proportion_of_FC_Definition*100.0) as CurrentAllocation
                              FROM FC_ContractManagement AS con 
                              LEFT JOIN Sys_User AS U ON U.UserId = con.UploadMan
                              LEFT JOIN FC_SESRelatedData AS fc on fc.ID = con.FC_ID
							  left join Base_Contractor as contractor on contractor.ContractorId = fc.Contractor
                              WHERE con.FileTypeId='3' and con.FC_ID=@id ";
            // The id reaches SQL only as the value of the @id parameter, which matches the
            // placeholder at the end of the WHERE clause, and is never joined into the command
            // text.
            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@id", id));
            // The ORDER BY is appended after the complete WHERE clause. Newest uploads come first,
            // and rows sharing one UploadDate have no fixed order among themselves.
            strSql += " ORDER BY con.UploadDate DESC";
            SqlParameter[] parameter = listStr.ToArray();
            // The query has no paging clause, so every matching row is loaded before a page is
            // taken from the table.
            DataTable table = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount takes the total row count, not the size of one page, because the pager
            // works out its page count from this total.
            Grid5.RecordCount = table.Rows.Count;
            // GetPagedDataTable gets the grid, which carries its current page index and page size,
            // together with the full table. Its result, not the full table, becomes the data
            // source.
            var source = GetPagedDataTable(Grid5, table);
            Grid5.DataSource = source;
            Grid5.DataBind();
            // This loop runs after DataBind because row controls exist only once the grid has been
            // bound. It visits just the rows that the bind created.
            for (int i = 0; i < Grid5.Rows.Count; i++)
            {
                // The row template of Grid5 must contain a LinkButton with ID lbtnUrl4. Otherwise
                // FindControl returns null and reading CommandArgument on the next line throws.
                System.Web.UI.WebControls.LinkButton lbtnUrl = (System.Web.UI.WebControls.LinkButton)Grid5.Rows[i].FindControl("lbtnUrl4");
                string filePath = lbtnUrl.CommandArgument.ToString();
                // A row whose path is empty is skipped and keeps the text it got from binding.
                if (!string.IsNullOrEmpty(filePath))
                {
                    // Backslashes become forward slashes before the path is used in a link, so a
                    // stored Upload\x.pdf becomes Upload/x.pdf.
                    filePath = filePath.Replace('\\', '/');
                    // ShowAttachment gets the relative prefix "../" and the normalized path, and
                    // the string it returns replaces the button text.
                    lbtnUrl.Text = BLL.UploadAttachmentService.ShowAttachment("../", filePath);
                }
            }
        }

        /// <summary>
        /// 短期续延附件列表绑定
        /// </summary>
        /// <param name="id"></param>
        private void BindGrid6(string id)
        {
            // Same query shape as BindGrid5 for file type code '4', returning StartDate and
            // EndDate in place of the initial budget and allocation. StartDate, EndDate,
            // SupplementedBudget and TotalBudget are unqualified, so SQL Server resolves each one
            // to the joined table that has that column. A new join bringing a second column of the
            // same name would make the query fail as ambiguous.
            string strSql = @"SELECT con.FileId, 
                                     con.FC_ID, 
                                     con.FileName, 
                                     '短期续延' as FileTypeId, 
                                     con.UploadMan, 
                                     con.UploadDate, 
                                     con.Remark,
                                     con.AttachUrl,
                                     U.UserName AS UploadManName,
                                     SupplementedBudget,
                                     TotalBudget,
                                     (case when contractor.Contractor is not null
									 then (case when contractor.ContractorCN is not null 
												then contractor.Contractor+' '+contractor.ContractorCN
												else contractor.Contractor end) 
										else contractor.ContractorCN end) as Contractor,
										fc.FO_NO,
                                        StartDate,
                                        EndDate
                              FROM FC_ContractManagement AS con 
                              LEFT JOIN Sys_User AS U ON U.UserId = con.UploadMan
                              LEFT JOIN FC_SESRelatedData AS fc on fc.ID = con.FC_ID
							  left join Base_Contractor as contractor on contractor.ContractorId = fc.Contractor
                              WHERE con.FileTypeId='4' and con.FC_ID=@id ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@id", id));
            strSql += " ORDER BY con.UploadDate DESC";
            SqlParameter[] parameter = listStr.ToArray();
            DataTable table = SQLHelper.GetDataTableRunText(strSql, parameter);
            // As in BindGrid5, the total row count is set before paging so the pager sees every
            // matching row.
            Grid6.RecordCount = table.Rows.Count;
            var source = GetPagedDataTable(Grid6, table);
            Grid6.DataSource = source;
            Grid6.DataBind();
            // Runs only after Grid6.DataBind, when the page's rows and their controls exist.
            for (int i = 0; i < Grid6.Rows.Count; i++)
            {
                // Grid6 looks up its link under ID lbtnUrl5, which must match the ID in this
                // grid's row template.
                System.Web.UI.WebControls.LinkButton lbtnUrl = (System.Web.UI.WebControls.LinkButton)Grid6.Rows[i].FindControl("lbtnUrl5");
                string filePath = lbtnUrl.CommandArgument.ToString();
                if (!string.IsNullOrEmpty(filePath))
                {
                    // Paths are normalized to forward slashes before ShowAttachment builds the
                    // link text from them.
                    filePath = filePath.Replace('\\', '/');
                    lbtnUrl.Text = BLL.UploadAttachmentService.ShowAttachment("../", filePath);
                }
            }
        }

        /// <summary>
        /// EHSQ审计报告附件列表绑定
        /// </summary>
        /// <param name="id"></param>
        private void BindGrid7(string id)
        {
            // File type code '5'. Besides the contractor name, this returns AuditDate and the
            // attachment's own AuditResult. A further left join from the record's Type to
            // Base_Type supplies ContractorType, which is null when the record has no type or no
            // matching Base_Type row. The budget columns of the two previous queries are not
            // selected.
            string strSql = @"SELECT con.FileId, 
                                     con.FC_ID, 
                                     con.FileName, 
                                     'EHSQ审计报告' as FileTypeId, 
                                     con.UploadMan, 
                                     con.UploadDate, 
                                     con.Remark,
                                     con.AttachUrl,
                                     U.UserName AS UploadManName,                                     
                                     (case when contractor.Contractor is not null
									 then (case when contractor.ContractorCN is not null 
												then contractor.Contractor+' '+contractor.ContractorCN
												else contractor.Contractor end) 
										else contractor.ContractorCN end) as Contractor,
										fc.FO_NO,
                                        AuditDate,
                                        con.AuditResult,
										t.Type as ContractorType
                              FROM FC_ContractManagement AS con 
                              LEFT JOIN Sys_User AS U ON U.UserId = con.UploadMan
                              LEFT JOIN FC_SESRelatedData AS fc on fc.ID = con.FC_ID        
							  left join Base_Contractor as contractor on contractor.ContractorId = fc.Contractor
							  left join Base_Type as t on t.TypeId = fc.Type
                              WHERE con.FileTypeId='5' and con.FC_ID=@id ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@id", id));
            strSql += " ORDER BY con.UploadDate DESC";
            SqlParameter[] parameter = listStr.ToArray();
            DataTable table = SQLHelper.GetDataTableRunText(strSql, parameter);
            // The full count goes to RecordCount before GetPagedDataTable takes out the current
            // page.
            Grid7.RecordCount = table.Rows.Count;
            var source = GetPagedDataTable(Grid7, table);
            Grid7.DataSource = source;
            Grid7.DataBind();
            for (int i = 0; i < Grid7.Rows.Count; i++)
            {
                // Grid7 looks up lbtnUrl6. The ID must match this grid's template, or the cast
                // yields null and the next line throws.
                System.Web.UI.WebControls.LinkButton lbtnUrl = (System.Web.UI.WebControls.LinkButton)Grid7.Rows[i].FindControl("lbtnUrl6");
                string filePath = lbtnUrl.CommandArgument.ToString();
                if (!string.IsNullOrEmpty(filePath))
                {
                    filePath = filePath.Replace('\\', '/');
                    lbtnUrl.Text = BLL.UploadAttachmentService.ShowAttachment("../", filePath);
                }
            }
        }

        /// <summary>
        /// NCR附件列表绑定
        /// </summary>
        /// <param name="id"></param>
        private void BindGrid8(string id)
        {
            // File type code '6'. This query and the ones of BindGrid9 to BindGrid15 join
            // Base_Depart on the attachment's BycDept for DepartName, add OccurDate, and leave out
            // the contractor join, so only FO_NO comes from the record row. A missing department
            // gives a null DepartName but keeps the row.
            string strSql = @"SELECT con.FileId, 
                                     con.FC_ID, 
                                     con.FileName, 
                                     'NCR' as FileTypeId,
                                     con.UploadMan, 
                                     con.UploadDate, 
                                     con.Remark,
                                     con.AttachUrl,
                                     U.UserName AS UploadManName,
									 con.OccurDate,
									 fc.FO_NO,
									 dep.DepartName
                              FROM FC_ContractManagement AS con 
                              LEFT JOIN Sys_User AS U ON U.UserId = con.UploadMan
							  left join Base_Depart as dep on dep.DepartId = con.BycDept
                              LEFT JOIN FC_SESRelatedData AS fc on fc.ID = con.FC_ID    
                              WHERE con.FileTypeId='6' and con.FC_ID=@id ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@id", id));
            strSql += " ORDER BY con.UploadDate DESC";
            SqlParameter[] parameter = listStr.ToArray();
            DataTable table = SQLHelper.GetDataTableRunText(strSql, parameter);
            // The pager total is the full result, not the page that is bound below.
            Grid8.RecordCount = table.Rows.Count;
            var source = GetPagedDataTable(Grid8, table);
            Grid8.DataSource = source;
            Grid8.DataBind();
            for (int i = 0; i < Grid8.Rows.Count; i++)
            {
                // From here on, each link ID carries its grid's number (lbtnUrl8 for Grid8),
                // unlike lbtnUrl4 to lbtnUrl6 in BindGrid5 to BindGrid7. Each ID must match its
                // own grid's template.
                System.Web.UI.WebControls.LinkButton lbtnUrl = (System.Web.UI.WebControls.LinkButton)Grid8.Rows[i].FindControl("lbtnUrl8");
                string filePath = lbtnUrl.CommandArgument.ToString();
                if (!string.IsNullOrEmpty(filePath))
                {
                    filePath = filePath.Replace('\\', '/');
                    lbtnUrl.Text = BLL.UploadAttachmentService.ShowAttachment("../", filePath);
                }
            }
        }

        /// <summary>
        /// 合同约谈附件列表绑定
        /// </summary>
        /// <param name="id"></param>
        private void BindGrid9(string id)
        {
            // File type code '7'. The columns are the same as in BindGrid8, listed in a different
            // order, and only the label and code differ.
            string strSql = @"SELECT con.FileId, 
                                     con.FC_ID, 
                                     con.FileName, 
                                     '合同约谈' as FileTypeId,
                                     con.UploadMan, 
                                     con.UploadDate, 
                                     con.Remark,
                                     con.AttachUrl,
                                     U.UserName AS UploadManName,
									 con.OccurDate,
									 dep.DepartName,
									 fc.FO_NO
                              FROM FC_ContractManagement AS con 
                              LEFT JOIN Sys_User AS U ON U.UserId = con.UploadMan
							  left join Base_Depart as dep on dep.DepartId = con.BycDept
                              LEFT JOIN FC_SESRelatedData AS fc on fc.ID = con.FC_ID    
                              WHERE con.FileTypeId='7' and con.FC_ID=@id ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@id", id));
            strSql += " ORDER BY con.UploadDate DESC";
            SqlParameter[] parameter = listStr.ToArray();
            DataTable table = SQLHelper.GetDataTableRunText(strSql, parameter);
            // The total is taken before paging, the same as in the other attachment grids.
            Grid9.RecordCount = table.Rows.Count;
            var source = GetPagedDataTable(Grid9, table);
            Grid9.DataSource = source;
            Grid9.DataBind();
            for (int i = 0; i < Grid9.Rows.Count; i++)
            {
                // Looks up lbtnUrl9 in each bound row of Grid9.
                System.Web.UI.WebControls.LinkButton lbtnUrl = (System.Web.UI.WebControls.LinkButton)Grid9.Rows[i].FindControl("lbtnUrl9");
                string filePath = lbtnUrl.CommandArgument.ToString();
                if (!string.IsNullOrEmpty(filePath))
                {
                    filePath = filePath.Replace('\\', '/');
                    lbtnUrl.Text = BLL.UploadAttachmentService.ShowAttachment("../", filePath);
                }
            }
        }

        /// <summary>
        /// 开工会附件列表绑定
        /// </summary>
        /// <param name="id"></param>
        private void BindGrid10(string id)
        {
            // File type code '8', with the same columns as BindGrid9.
            string strSql = @"SELECT con.FileId, 
                                     con.FC_ID, 
                                     con.FileName, 
                                     '开工会' as FileTypeId,
                                     con.UploadMan, 
                                     con.UploadDate, 
                                     con.Remark,
                                     con.AttachUrl,
                                     U.UserName AS UploadManName,
									 con.OccurDate,
									 dep.DepartName,
									 fc.FO_NO
                              FROM FC_ContractManagement AS con 
                              LEFT JOIN Sys_User AS U ON U.UserId = con.UploadMan
							  left join Base_Depart as dep on dep.DepartId = con.BycDept
                              LEFT JOIN FC_SESRelatedData AS fc on fc.ID = con.FC_ID    
                              WHERE con.FileTypeId='8' and con.FC_ID=@id ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@id", id));
            strSql += " ORDER BY con.UploadDate DESC";
            SqlParameter[] parameter = listStr.ToArray();
            DataTable table = SQLHelper.GetDataTableRunText(strSql, parameter);
            Grid10.RecordCount = table.Rows.Count;
            // RecordCount is the row count of the whole unpaged result.
            var source = GetPagedDataTable(Grid10, table);
            Grid10.DataSource = source;
            Grid10.DataBind();
            for (int i = 0; i < Grid10.Rows.Count; i++)
            {
                // Looks up lbtnUrl10, which must exist in every row of Grid10.
                System.Web.UI.WebControls.LinkButton lbtnUrl = (System.Web.UI.WebControls.LinkButton)Grid10.Rows[i].FindControl("lbtnUrl10");
                string filePath = lbtnUrl.CommandArgument.ToString();
                if (!string.IsNullOrEmpty(filePath))
                {
                    filePath = filePath.Replace('\\', '/');
                    lbtnUrl.Text = BLL.UploadAttachmentService.ShowAttachment("../", filePath);
                }
            }
        }

        /// <summary>
        /// 会议纪要附件列表绑定
        /// </summary>
        /// <param name="id"></param>
        private void BindGrid11(string id)
        {
            // File type code '9', with the same columns as BindGrid9 under its own label.
            string strSql = @"SELECT con.FileId, 
                                     con.FC_ID, 
                                     con.FileName, 
                                     '会议纪要' as FileTypeId,
                                     con.UploadMan, 
                                     con.UploadDate, 
                                     con.Remark,
                                     con.AttachUrl,
                                     U.UserName AS UploadManName,
									 con.OccurDate,
									 dep.DepartName,
									 fc.FO_NO
                              FROM FC_ContractManagement AS con 
                              LEFT JOIN Sys_User AS U ON U.UserId = con.UploadMan
							  left join Base_Depart as dep on dep.DepartId = con.BycDept
                              LEFT JOIN FC_SESRelatedData AS fc on fc.ID = con.FC_ID    
                              WHERE con.FileTypeId='9' and con.FC_ID=@id ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@id", id));
            strSql += " ORDER BY con.UploadDate DESC";
            SqlParameter[] parameter = listStr.ToArray();
            DataTable table = SQLHelper.GetDataTableRunText(strSql, parameter);
            Grid11.RecordCount = table.Rows.Count;
            var source = GetPagedDataTable(Grid11, table);
            Grid11.DataSource = source;
            Grid11.DataBind();
            // Visits only the rows of the current page, after binding.
            for (int i = 0; i < Grid11.Rows.Count; i++)
            {
                System.Web.UI.WebControls.LinkButton lbtnUrl = (System.Web.UI.WebControls.LinkButton)Grid11.Rows[i].FindControl("lbtnUrl11");
                string filePath = lbtnUrl.CommandArgument.ToString();
                if (!string.IsNullOrEmpty(filePath))
                {
                    filePath = filePath.Replace('\\', '/');
                    lbtnUrl.Text = BLL.UploadAttachmentService.ShowAttachment("../", filePath);
                }
            }
        }

        /// <summary>
        /// 停工整改报告附件列表绑定
        /// </summary>
        /// <param name="id"></param>
        private void BindGrid12(string id)
        {
            // File type code '10'. For BindGrid5 through BindGrid15 the code equals the grid
            // number minus 2, so Grid12 reads '10'.
            string strSql = @"SELECT con.FileId, 
                                     con.FC_ID, 
                                     con.FileName, 
                                     '停工整改报告' as FileTypeId,
                                     con.UploadMan, 
                                     con.UploadDate, 
                                     con.Remark,
                                     con.AttachUrl,
                                     U.UserName AS UploadManName,
									 con.OccurDate,
									 dep.DepartName,
									 fc.FO_NO
                              FROM FC_ContractManagement AS con 
                              LEFT JOIN Sys_User AS U ON U.UserId = con.UploadMan
							  left join Base_Depart as dep on dep.DepartId = con.BycDept
                              LEFT JOIN FC_SESRelatedData AS fc on fc.ID = con.FC_ID    
                              WHERE con.FileTypeId='10' and con.FC_ID=@id ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@id", id));
            strSql += " ORDER BY con.UploadDate DESC";
            SqlParameter[] parameter = listStr.ToArray();
            DataTable table = SQLHelper.GetDataTableRunText(strSql, parameter);
            // The total count comes before paging so the pager covers every matching upload.
            Grid12.RecordCount = table.Rows.Count;
            var source = GetPagedDataTable(Grid12, table);
            Grid12.DataSource = source;
            Grid12.DataBind();
            for (int i = 0; i < Grid12.Rows.Count; i++)
            {
                // Looks up lbtnUrl12 for this grid's link.
                System.Web.UI.WebControls.LinkButton lbtnUrl = (System.Web.UI.WebControls.LinkButton)Grid12.Rows[i].FindControl("lbtnUrl12");
                string filePath = lbtnUrl.CommandArgument.ToString();
                if (!string.IsNullOrEmpty(filePath))
                {
                    filePath = filePath.Replace('\\', '/');
                    lbtnUrl.Text = BLL.UploadAttachmentService.ShowAttachment("../", filePath);
                }
            }
        }

        /// <summary>
        /// 合同终止附件列表绑定
        /// </summary>
        /// <param name="id"></param>
        private void BindGrid13(string id)
        {
            // File type code '11', with the same columns and joins as the other department-based
            // categories.
            string strSql = @"SELECT con.FileId, 
                                     con.FC_ID, 
                                     con.FileName, 
                                     '合同终止' as FileTypeId,
                                     con.UploadMan, 
                                     con.UploadDate, 
                                     con.Remark,
                                     con.AttachUrl,
                                     U.UserName AS UploadManName,
									 con.OccurDate,
									 dep.DepartName,
									 fc.FO_NO
                              FROM FC_ContractManagement AS con 
                              LEFT JOIN Sys_User AS U ON U.UserId = con.UploadMan
							  left join Base_Depart as dep on dep.DepartId = con.BycDept
                              LEFT JOIN FC_SESRelatedData AS fc on fc.ID = con.FC_ID    
                              WHERE con.FileTypeId='11' and con.FC_ID=@id ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@id", id));
            strSql += " ORDER BY con.UploadDate DESC";
            SqlParameter[] parameter = listStr.ToArray();
            DataTable table = SQLHelper.GetDataTableRunText(strSql, parameter);
            Grid13.RecordCount = table.Rows.Count;
            var source = GetPagedDataTable(Grid13, table);
            Grid13.DataSource = source;
            Grid13.DataBind();
            // The loop runs after Grid13.DataBind and touches only the rows of the page just
            // bound.
            for (int i = 0; i < Grid13.Rows.Count; i++)
            {
                // Looks up lbtnUrl13.
                System.Web.UI.WebControls.LinkButton lbtnUrl = (System.Web.UI.WebControls.LinkButton)Grid13.Rows[i].FindControl("lbtnUrl13");
                string filePath = lbtnUrl.CommandArgument.ToString();
                if (!string.IsNullOrEmpty(filePath))
                {
                    filePath = filePath.Replace('\\', '/');
                    lbtnUrl.Text = BLL.UploadAttachmentService.ShowAttachment("../", filePath);
                }
            }
        }

        /// <summary>
        /// 组织架构附件列表绑定
        /// </summary>
        /// <param name="id"></param>
        private void BindGrid14(string id)
        {
            // File type code '12', with the same column set as BindGrid9.
            string strSql = @"SELECT con.FileId, 
                                     con.FC_ID, 
                                     con.FileName, 
                                     '组织架构' as FileTypeId,
                                     con.UploadMan, 
                                     con.UploadDate, 
                                     con.Remark,
                                     con.AttachUrl,
                                     U.UserName AS UploadManName,
									 con.OccurDate,
									 dep.DepartName,
									 fc.FO_NO
                              FROM FC_ContractManagement AS con 
                              LEFT JOIN Sys_User AS U ON U.UserId = con.UploadMan
							  left join Base_Depart as dep on dep.DepartId = con.BycDept
                              LEFT JOIN FC_SESRelatedData AS fc on fc.ID = con.FC_ID    
                              WHERE con.FileTypeId='12' and con.FC_ID=@id ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@id", id));
            strSql += " ORDER BY con.UploadDate DESC";
            SqlParameter[] parameter = listStr.ToArray();
            DataTable table = SQLHelper.GetDataTableRunText(strSql, parameter);
            // The pager total comes from the full table, as in every attachment grid.
            Grid14.RecordCount = table.Rows.Count;
            var source = GetPagedDataTable(Grid14, table);
            Grid14.DataSource = source;
            Grid14.DataBind();
            for (int i = 0; i < Grid14.Rows.Count; i++)
            {
                // Looks up lbtnUrl14.
                System.Web.UI.WebControls.LinkButton lbtnUrl = (System.Web.UI.WebControls.LinkButton)Grid14.Rows[i].FindControl("lbtnUrl14");
                string filePath = lbtnUrl.CommandArgument.ToString();
                if (!string.IsNullOrEmpty(filePath))
                {
                    filePath = filePath.Replace('\\', '/');
                    lbtnUrl.Text = BLL.UploadAttachmentService.ShowAttachment("../", filePath);
                }
            }
        }

        /// <summary>
        /// 框架承包商评估表附件列表绑定
        /// </summary>
        /// <param name="id"></param>
        private void BindGrid15(string id)
        {
            // File type code '13', the highest code that TabStrip2 can reach, with the same
            // columns as BindGrid9.
            string strSql = @"SELECT con.FileId, 
                                     con.FC_ID, 
                                     con.FileName, 
                                     '框架承包商评估表' as FileTypeId,
                                     con.UploadMan, 
                                     con.UploadDate, 
                                     con.Remark,
                                     con.AttachUrl,
                                     U.UserName AS UploadManName,
									 con.OccurDate,
									 dep.DepartName,
									 fc.FO_NO
                              FROM FC_ContractManagement AS con 
                              LEFT JOIN Sys_User AS U ON U.UserId = con.UploadMan
							  left join Base_Depart as dep on dep.DepartId = con.BycDept
                              LEFT JOIN FC_SESRelatedData AS fc on fc.ID = con.FC_ID    
                              WHERE con.FileTypeId='13' and con.FC_ID=@id ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@id", id));
            strSql += " ORDER BY con.UploadDate DESC";
            SqlParameter[] parameter = listStr.ToArray();
            DataTable table = SQLHelper.GetDataTableRunText(strSql, parameter);
            // The total is set before GetPagedDataTable takes the current page from the table.
            Grid15.RecordCount = table.Rows.Count;
            var source = GetPagedDataTable(Grid15, table);
            Grid15.DataSource = source;
            Grid15.DataBind();
            for (int i = 0; i < Grid15.Rows.Count; i++)
            {
                // Looks up lbtnUrl15, the last of the attachment link IDs.
                System.Web.UI.WebControls.LinkButton lbtnUrl = (System.Web.UI.WebControls.LinkButton)Grid15.Rows[i].FindControl("lbtnUrl15");
                string filePath = lbtnUrl.CommandArgument.ToString();
                if (!string.IsNullOrEmpty(filePath))
                {
                    // Forward slashes replace backslashes before ShowAttachment builds the link
                    // text.
                    filePath = filePath.Replace('\\', '/');
                    lbtnUrl.Text = BLL.UploadAttachmentService.ShowAttachment("../", filePath);
                }
            }
        }
        #endregion

        #region Tab标签切换
        /// <summary>
        /// Tab标签切换
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TabStrip1_TabIndexChanged(object sender, EventArgs e)
        {
            // hdID is cleared first so that an id left by an earlier switch is never reused when
            // no row can be resolved now. Every BindGrid call below receives the id it then holds.
            this.hdID.Text = string.Empty;
            // A selected row of Grid1 wins. Without a selection the first row is used, and with an
            // empty Grid1 hdID stays empty, so nothing is rebound and the attachment grids keep
            // what they last showed.
            if (!string.IsNullOrEmpty(this.Grid1.SelectedRowID))
            {
                this.hdID.Text = this.Grid1.SelectedRowID;
            }
            else if (this.Grid1.Rows.Count > 0 && !string.IsNullOrEmpty(this.Grid1.Rows[0].RowID))
            {
                this.hdID.Text = Grid1.Rows[0].RowID;
            }
            if (!string.IsNullOrEmpty(this.hdID.Text))
            {
                // The record is loaded only to check that it exists. A null result skips all
                // binding, and the loaded object is not read further.
                var mddHe = SESRelatedDataService.GetSESRelatedDataById(this.hdID.Text);
                if (mddHe != null)
                {
                    // TabStrip1 index 0 rebinds Grid2 and index 1 hands over to TabStrip2. Any
                    // other index binds nothing here.
                    if (this.TabStrip1.ActiveTabIndex == 0)//补充预算
                    {
                        this.BindGrid2(this.hdID.Text);
                    }
                    else if (this.TabStrip1.ActiveTabIndex == 1)//相关资料
                    {
                        // The tabs are matched by position, not name. TabStrip2 index k calls
                        // BindGrid(k + 3), so index 4 calls BindGrid7, which filters on code '5'.
                        // From index 2 on, the file type code is the index plus 1, and adding or
                        // moving a tab shifts this mapping.
                        if (this.TabStrip2.ActiveTabIndex == 0)//承包商确认函
                        {
                            this.BindGrid3(this.hdID.Text);
                        }
                        else if (this.TabStrip2.ActiveTabIndex == 1)//续延单
                        {
                            this.BindGrid4(this.hdID.Text);
                        }
                        else if (this.TabStrip2.ActiveTabIndex == 2)//份额变更
                        {
                            // Index 2 rebinds the category with file type code '3'.
                            this.BindGrid5(this.hdID.Text);
                        }
                        else if (this.TabStrip2.ActiveTabIndex == 3)//短期续延
                        {
                            this.BindGrid6(this.hdID.Text);
                        }
                        else if (this.TabStrip2.ActiveTabIndex == 4)//EHSQ审计报告
                        {
                            // Index 4 rebinds the EHSQ grid, the only one of these queries that
                            // joins Base_Type.
                            this.BindGrid7(this.hdID.Text);
                        }
                        else if (this.TabStrip2.ActiveTabIndex == 5)//NCR
                        {
                            // Index 5 rebinds the first category that takes its department from
                            // BycDept.
                            this.BindGrid8(this.hdID.Text);
                        }
                        else if (this.TabStrip2.ActiveTabIndex == 6)//合同约谈
                        {
                            this.BindGrid9(this.hdID.Text);
                        }
                        else if (this.TabStrip2.ActiveTabIndex == 7)//开工会
                        {
                            this.BindGrid10(this.hdID.Text);
                        }
                        else if (this.TabStrip2.ActiveTabIndex == 8)//会议纪要
                        {
                            this.BindGrid11(this.hdID.Text);
                        }
                        else if (this.TabStrip2.ActiveTabIndex == 9)//停工整改报告
                        {
                            this.BindGrid12(this.hdID.Text);
                        }
                        else if (this.TabStrip2.ActiveTabIndex == 10)//合同终止
                        {
                            this.BindGrid13(this.hdID.Text);
                        }
                        else if (this.TabStrip2.ActiveTabIndex == 11)//组织架构
                        {
                            this.BindGrid14(this.hdID.Text);
                        }
                        else if (this.TabStrip2.ActiveTabIndex == 12)//框架承包商评估表
                        {
                            // Index 12 is the last one handled. A higher TabStrip2 index falls
                            // through without binding any grid.
                            this.BindGrid15(this.hdID.Text);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
