/*
 * Exports weld joints each time the page loads, postback or not: the PipelineId and WorkAreaId
 * request parameters feed one query over View_Pipeline_WeldJoint, and the resulting table goes
 * straight to ExportExcel.TablesToExcel.
 */
using BLL;
using System;
using System.Data;
using System.Data.SqlClient;

namespace FineUIPro.Web.WeldingProcess.WeldingManage
{
    /// <summary>
    /// 导出 of the joint list: the joints of a pipeline (PipelineId) or of a work area's pipelines (WorkAreaId),
    /// with the joint list's columns, into a workbook.
    /// </summary>
    public partial class JointInfoOut : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // A joint is taken when its pipeline matches either parameter. IsCancel is turned into
            // text, so 1 reads '是' while 0 or NULL reads '否', because NULL=1 is not true.
            string strSql = @"SELECT PipelineCode,WeldJointCode,PipingClassCode,PipeSegment,JointAttribute,
                                     ComponentsCode1,ComponentsCode2,Is_hjName,IsHotProessStr,Material1Code,Material2Code,
                                     WeldTypeCode,Specification,HeartNo1,HeartNo2,Size,Dia,Thickness,GrooveTypeCode,
                                     WeldingMethodCode,WeldSilkCode,WeldMatCode,WeldingDate,WeldingDailyCode,DoneDin,
                                     BackingWelderCode,CoverWelderCode,SystemNumber,TestPackageNo,Remark,WeldingLocationCode,
                                     (CASE WHEN IsCancel=1 THEN '是' ELSE '否' END) AS IsCancel
                              FROM View_Pipeline_WeldJoint
                              WHERE PipelineId IN (SELECT PipelineId FROM Pipeline_Pipeline WHERE PipelineId=@PipelineId OR WorkAreaId=@WorkAreaId)
                              ORDER BY PipelineCode,WeldJointCode";
            // A missing request parameter becomes an empty string, so both parameters always carry
            // a value.
            SqlParameter[] parameter = new SqlParameter[] {
                new SqlParameter("@PipelineId", Request.Params["PipelineId"] ?? string.Empty),
                new SqlParameter("@WorkAreaId", Request.Params["WorkAreaId"] ?? string.Empty) };
            DataTable joints = SQLHelper.GetDataTableRunText(strSql, parameter);
            // The table is named before it goes to the export helper along with 'JointInfo'.
            joints.TableName = "WeldJoint";
            FineUIPro.Web.common.ExportExcel.TablesToExcel("JointInfo", joints);
        }
    }
}
