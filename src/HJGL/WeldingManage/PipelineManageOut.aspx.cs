/*
 * Exports the login project's pipelines and their joints as two tables. Each table comes from one
 * query on a view, filtered by the same project and given Chinese column aliases, and both go to
 * TablesToExcel together. This runs on every request, postback or not.
 */
using BLL;
using System;
using System.Data;
using System.Data.SqlClient;

namespace FineUIPro.Web.HJGL.WeldingManage
{
    /// <summary>
    /// 管线导出 (PipelineManage's drpOut): the project's pipelines, as the pipeline list shows them, and their joints,
    /// into a workbook of two sheets.
    /// </summary>
    public partial class PipelineManageOut : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Pipelines are ordered by pipeline number, and the ORDER BY names the view column
            // rather than its alias.
            string strSql = @"SELECT ISO_IsoNo AS [管线号],SERName AS [介质],ISO_TotalDin AS [总达因],ISO_Insulator AS [绝热类别],STECode AS [材质]
                              ,ISO_Executive AS [执行标准],ISO_Specification AS [规格],ISO_JointQty AS [焊口数],IDName AS [管道等级]
                              ,ISO_DesignPress AS [设计压力],ISO_DesignTemperature AS [设计温度],ISO_TestPress AS [耐压试验],ISO_TestTemperature AS [试验温度]
                              ,ISO_Remark AS [备注],PressureTestPackageNo AS [试压包号],OperatingPressure AS [操作压力],OperatingTemperature AS [操作温度]
                              ,PipeLineClass AS [管道类别],PipeLineLength AS [管线长度],LeakageTest AS [泄露性试验],TestCategoryNum AS [检测类别序号],MaterialStandardCode AS [材质标准]
                            FROM HJGL_View_IsoInfo WHERE ProjectId= @ProjectId ORDER BY ISO_IsoNo";
            DataTable pipelines = SQLHelper.GetDataTableRunText(strSql, new SqlParameter[] { new SqlParameter("@ProjectId", this.CurrUser.LoginProjectId) });
            // Each table is named before the export, and the joint table below is named the same
            // way.
            pipelines.TableName = "管线";
            // Joints are ordered by pipeline number and then joint number, so all joints of one
            // line come before those of the next line.
            strSql = @"SELECT ISO_IsoNo AS [管线号],JOT_JointNo AS [焊口号],InstallationName AS [装置],JOT_JointDesc AS [焊口规格],JOT_Dia AS [外径],JOT_Size AS [达因],JOT_Sch AS [壁厚]
                              ,STE_Name1 AS [材质1],STE_Name2 AS [材质2],JOTY_Name AS [焊缝类型],WME_Name AS [焊接方法],JST_Name AS [坡口类型],WLO_Code AS [焊接区域]
                              ,JOT_DailyReportNo AS [日报号],JOT_WeldDate AS [焊接日期],WED_Name1 AS [焊工1],WED_Name2 AS [焊工2],JOT_Remark AS [备注]
                            FROM HJGL_View_JointInfo WHERE ProjectId= @ProjectId ORDER BY ISO_IsoNo,JOT_JointNo";
            DataTable joints = SQLHelper.GetDataTableRunText(strSql, new SqlParameter[] { new SqlParameter("@ProjectId", this.CurrUser.LoginProjectId) });
            joints.TableName = "焊口";
            // Both tables go in one call, pipelines first, under the export title 管线导出.
            FineUIPro.Web.common.ExportExcel.TablesToExcel("管线导出", pipelines, joints);
        }
    }
}
