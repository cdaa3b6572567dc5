namespace FineUIPro.Web.HJGL.WeldingManage
{
    /// <summary>
    /// 管线导出（二）: the code says nothing of how it differs from 管线导出 (README): the same workbook.
    /// </summary>
    public partial class PipelineManageOut2 : PipelineManageOut
    {
    }
}
