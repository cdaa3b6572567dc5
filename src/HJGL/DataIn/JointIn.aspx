<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="JointIn.aspx.cs" Inherits="FineUIPro.Web.HJGL.DataIn.JointIn" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>JointIn</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server" />
        <f:Panel ID="panelCenterRegion" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server" />
        <f:Toolbar ID="Toolbar2" runat="server">
            <Items>
                <f:FileUpload ID="FileExcel" Label="Excel文件" runat="server" />
                <f:Button ID="imgbtnImport" Text="导入" OnClick="imgbtnImport_Click" runat="server" />
                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                <f:Button ID="imgbtnUpload" Text="模板下载" OnClick="imgbtnUpload_Click" runat="server" />
            </Items>
        </f:Toolbar>
        <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="JOT_ID" DataIDField="JOT_ID" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" IsDatabasePaging="true" PageSize="15" AllowSorting="true" SortField="JOT_ID" OnPageIndexChange="Grid1_PageIndexChange" runat="server">
            <Columns>
                <f:RenderField ColumnID="JOT_ID" DataField="JOT_ID" SortField="JOT_ID" HeaderText="JOT_ID" Hidden="true" Width="110px" />
                <f:RenderField ColumnID="ProjectId" DataField="ProjectId" SortField="ProjectId" HeaderText="ProjectId" Width="110px" />
                <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" SortField="ProjectCode" HeaderText="ProjectCode" Width="110px" />
                <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" SortField="JOT_JointNo" HeaderText="焊口号" Width="110px" />
                <f:RenderField ColumnID="InstallationName" DataField="InstallationName" SortField="InstallationName" HeaderText="InstallationName" Width="110px" />
                <f:RenderField ColumnID="ConvertJointNo" DataField="ConvertJointNo" SortField="ConvertJointNo" HeaderText="ConvertJointNo" Width="110px" />
                <f:RenderField ColumnID="JOT_DailyReportNo" DataField="JOT_DailyReportNo" SortField="JOT_DailyReportNo" HeaderText="日报号" Width="110px" />
                <f:RenderField ColumnID="JOT_WeldDate" DataField="JOT_WeldDate" SortField="JOT_WeldDate" HeaderText="焊接日期" Width="110px" />
                <f:RenderField ColumnID="ISO_ID" DataField="ISO_ID" SortField="ISO_ID" HeaderText="ISO_ID" Hidden="true" Width="110px" />
                <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" SortField="ISO_IsoNo" HeaderText="管线号" Width="110px" />
                <f:RenderField ColumnID="STE_Name1" DataField="STE_Name1" SortField="STE_Name1" HeaderText="材质1" Width="110px" />
                <f:RenderField ColumnID="STE_Name2" DataField="STE_Name2" SortField="STE_Name2" HeaderText="材质2" Width="110px" />
                <f:RenderField ColumnID="WED_Code1" DataField="WED_Code1" SortField="WED_Code1" HeaderText="焊工号1" Width="110px" />
                <f:RenderField ColumnID="WED_Name1" DataField="WED_Name1" SortField="WED_Name1" HeaderText="焊工1" Width="110px" />
                <f:RenderField ColumnID="WED_Code2" DataField="WED_Code2" SortField="WED_Code2" HeaderText="焊工号2" Width="110px" />
                <f:RenderField ColumnID="材质" DataField="材质" SortField="材质" HeaderText="材质" Width="110px" />
                <f:RenderField ColumnID="WED_Name2" DataField="WED_Name2" SortField="WED_Name2" HeaderText="焊工2" Width="110px" />
                <f:RenderField ColumnID="WLO_Code" DataField="WLO_Code" SortField="WLO_Code" HeaderText="焊接位置代号" Width="110px" />
                <f:RenderField ColumnID="WLO_Name" DataField="WLO_Name" SortField="WLO_Name" HeaderText="焊接位置" Width="110px" />
                <f:RenderField ColumnID="JOT_DoneDin" DataField="JOT_DoneDin" SortField="JOT_DoneDin" HeaderText="完成达因" Width="110px" />
                <f:RenderField ColumnID="IS_Compute" DataField="IS_Compute" SortField="IS_Compute" HeaderText="是否计算" Width="110px" />
                <f:RenderField ColumnID="Component1" DataField="Component1" SortField="Component1" HeaderText="Component1" Width="110px" />
                <f:RenderField ColumnID="Component2" DataField="Component2" SortField="Component2" HeaderText="Component2" Width="110px" />
                <f:RenderField ColumnID="WeldMat" DataField="WeldMat" SortField="WeldMat" HeaderText="WeldMat" Width="110px" />
                <f:RenderField ColumnID="JointStatus" DataField="JointStatus" SortField="JointStatus" HeaderText="JointStatus" Width="110px" />
                <f:RenderField ColumnID="JointStatusName" DataField="JointStatusName" SortField="JointStatusName" HeaderText="JointStatusName" Width="110px" />
                <f:RenderField ColumnID="JOT_Dia" DataField="JOT_Dia" SortField="JOT_Dia" HeaderText="外径" Width="110px" />
                <f:RenderField ColumnID="JOT_Size" DataField="JOT_Size" SortField="JOT_Size" HeaderText="寸径" Width="110px" />
                <f:RenderField ColumnID="JOT_Sch" DataField="JOT_Sch" SortField="JOT_Sch" HeaderText="壁厚" Width="110px" />
                <f:RenderField ColumnID="JOT_FactSch" DataField="JOT_FactSch" SortField="JOT_FactSch" HeaderText="实际壁厚" Width="110px" />
                <f:RenderField ColumnID="JOT_JointDesc" DataField="JOT_JointDesc" SortField="JOT_JointDesc" HeaderText="规格" Width="110px" />
                <f:RenderField ColumnID="WeldSilk" DataField="WeldSilk" SortField="WeldSilk" HeaderText="WeldSilk" Width="110px" />
                <f:RenderField ColumnID="JOTY_Name" DataField="JOTY_Name" SortField="JOTY_Name" HeaderText="焊缝类型" Width="110px" />
                <f:RenderField ColumnID="WME_Name" DataField="WME_Name" SortField="WME_Name" HeaderText="焊接方法" Width="110px" />
                <f:RenderField ColumnID="JST_Name" DataField="JST_Name" SortField="JST_Name" HeaderText="坡口类型" Width="110px" />
                <f:RenderField ColumnID="IS_Proess" DataField="IS_Proess" SortField="IS_Proess" HeaderText="是否热处理" Width="110px" />
                <f:RenderField ColumnID="JOT_PrepareTemp" DataField="JOT_PrepareTemp" SortField="JOT_PrepareTemp" HeaderText="预热温度" Width="110px" />
                <f:RenderField ColumnID="JOT_CellTemp" DataField="JOT_CellTemp" SortField="JOT_CellTemp" HeaderText="层间温度" Width="110px" />
                <f:RenderField ColumnID="JOT_LastTemp" DataField="JOT_LastTemp" SortField="JOT_LastTemp" HeaderText="后热温度" Width="110px" />
                <f:RenderField ColumnID="JOT_JointAttribute" DataField="JOT_JointAttribute" SortField="JOT_JointAttribute" HeaderText="焊口属性" Width="110px" />
                <f:RenderField ColumnID="BatchCode" DataField="BatchCode" SortField="BatchCode" HeaderText="BatchCode" Width="110px" />
                <f:RenderField ColumnID="PointDate" DataField="PointDate" SortField="PointDate" HeaderText="PointDate" Width="110px" />
                <f:RenderField ColumnID="ProessTypes" DataField="ProessTypes" SortField="ProessTypes" HeaderText="ProessTypes" Width="110px" />
                <f:RenderField ColumnID="JOT_Remark" DataField="JOT_Remark" SortField="JOT_Remark" HeaderText="备注" Width="110px" />
                <f:RenderField ColumnID="NDTR_Name" DataField="NDTR_Name" SortField="NDTR_Name" HeaderText="检测比例" Width="110px" />
                <f:RenderField ColumnID="Is_hj" DataField="Is_hj" SortField="Is_hj" HeaderText="是否焊接" Width="110px" />
                <f:RenderField ColumnID="If_dk" DataField="If_dk" SortField="If_dk" HeaderText="是否点口" Width="110px" />
            </Columns>
            <PageItems>
                <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                <f:ToolbarText ID="ToolbarText1" Text="每页记录数：" runat="server" />
                <f:DropDownList ID="ddlPageSize" Width="80px" AutoPostBack="true" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" runat="server">
                    <f:ListItem Text="10" Value="10" />
                    <f:ListItem Text="15" Value="15" />
                    <f:ListItem Text="20" Value="20" />
                    <f:ListItem Text="50" Value="50" />
                </f:DropDownList>
            </PageItems>
        </f:Grid>
        <f:Menu ID="Menu1" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuDelete" Text="删除" OnClick="btnMenuDelete_Click" runat="server" />
            </Items>
        </f:Menu>
    </form>
</body>
</html>
