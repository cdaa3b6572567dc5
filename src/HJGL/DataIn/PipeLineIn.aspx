<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PipeLineIn.aspx.cs" Inherits="FineUIPro.Web.HJGL.DataIn.PipeLineIn" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>PipeLineIn</title>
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
        <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="ISO_ID" DataIDField="ISO_ID" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" IsDatabasePaging="true" PageSize="15" AllowSorting="true" SortField="ISO_ID" OnPageIndexChange="Grid1_PageIndexChange" runat="server">
            <Columns>
                <f:RenderField ColumnID="ISO_ID" DataField="ISO_ID" SortField="ISO_ID" HeaderText="ISO_ID" Hidden="true" Width="110px" />
                <f:RenderField ColumnID="BSU_ID" DataField="BSU_ID" SortField="BSU_ID" HeaderText="BSU_ID" Hidden="true" Width="110px" />
                <f:RenderField ColumnID="ProjectId" DataField="ProjectId" SortField="ProjectId" HeaderText="ProjectId" Width="110px" />
                <f:RenderField ColumnID="SER_ID" DataField="SER_ID" SortField="SER_ID" HeaderText="SER_ID" Hidden="true" Width="110px" />
                <f:RenderField ColumnID="SERName" DataField="SERName" SortField="SERName" HeaderText="SERName" Width="110px" />
                <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" SortField="ISO_IsoNo" HeaderText="管线号" Width="110px" />
                <f:RenderField ColumnID="ISO_Insulator" DataField="ISO_Insulator" SortField="ISO_Insulator" HeaderText="绝热类别" Width="110px" />
                <f:RenderField ColumnID="STE_ID" DataField="STE_ID" SortField="STE_ID" HeaderText="STE_ID" Hidden="true" Width="110px" />
                <f:RenderField ColumnID="STECode" DataField="STECode" SortField="STECode" HeaderText="STECode" Width="110px" />
                <f:RenderField ColumnID="ISO_Executive" DataField="ISO_Executive" SortField="ISO_Executive" HeaderText="执行标准" Width="110px" />
                <f:RenderField ColumnID="ISO_Modifier" DataField="ISO_Modifier" SortField="ISO_Modifier" HeaderText="修改人" Width="110px" />
                <f:RenderField ColumnID="ISO_ModifyDate" DataField="ISO_ModifyDate" SortField="ISO_ModifyDate" HeaderText="修改日期" Width="110px" />
                <f:RenderField ColumnID="ISO_Creator" DataField="ISO_Creator" SortField="ISO_Creator" HeaderText="创建人" Width="110px" />
                <f:RenderField ColumnID="ISO_CreateDate" DataField="ISO_CreateDate" SortField="ISO_CreateDate" HeaderText="创建日期" Width="110px" />
                <f:RenderField ColumnID="ISO_Dia" DataField="ISO_Dia" SortField="ISO_Dia" HeaderText="外径" Width="110px" />
                <f:RenderField ColumnID="ISO_Sch" DataField="ISO_Sch" SortField="ISO_Sch" HeaderText="壁厚" Width="110px" />
                <f:RenderField ColumnID="ISO_DesignPress" DataField="ISO_DesignPress" SortField="ISO_DesignPress" HeaderText="设计压力" Width="110px" />
                <f:RenderField ColumnID="ISO_DesignTemperature" DataField="ISO_DesignTemperature" SortField="ISO_DesignTemperature" HeaderText="设计温度" Width="110px" />
                <f:RenderField ColumnID="ISO_TestPress" DataField="ISO_TestPress" SortField="ISO_TestPress" HeaderText="试验压力" Width="110px" />
                <f:RenderField ColumnID="ISO_TestTemperature" DataField="ISO_TestTemperature" SortField="ISO_TestTemperature" HeaderText="试验温度" Width="110px" />
                <f:RenderField ColumnID="IDName" DataField="IDName" SortField="IDName" HeaderText="IDName" Width="110px" />
                <f:RenderField ColumnID="ISO_Remark" DataField="ISO_Remark" SortField="ISO_Remark" HeaderText="备注" Width="110px" />
                <f:RenderField ColumnID="MaterialStandardId" DataField="MaterialStandardId" SortField="MaterialStandardId" HeaderText="MaterialStandardId" Width="110px" />
                <f:RenderField ColumnID="PressureTestPackageNo" DataField="PressureTestPackageNo" SortField="PressureTestPackageNo" HeaderText="PressureTestPackageNo" Width="110px" />
                <f:RenderField ColumnID="OperatingPressure" DataField="OperatingPressure" SortField="OperatingPressure" HeaderText="OperatingPressure" Width="110px" />
                <f:RenderField ColumnID="OperatingTemperature" DataField="OperatingTemperature" SortField="OperatingTemperature" HeaderText="OperatingTemperature" Width="110px" />
                <f:RenderField ColumnID="PipeLineClass" DataField="PipeLineClass" SortField="PipeLineClass" HeaderText="PipeLineClass" Width="110px" />
                <f:RenderField ColumnID="PipeLineLength" DataField="PipeLineLength" SortField="PipeLineLength" HeaderText="PipeLineLength" Width="110px" />
                <f:RenderField ColumnID="LeakageTest" DataField="LeakageTest" SortField="LeakageTest" HeaderText="LeakageTest" Width="110px" />
                <f:RenderField ColumnID="TestCategoryNum" DataField="TestCategoryNum" SortField="TestCategoryNum" HeaderText="TestCategoryNum" Width="110px" />
                <f:RenderField ColumnID="MaterialStandardCode" DataField="MaterialStandardCode" SortField="MaterialStandardCode" HeaderText="MaterialStandardCode" Width="110px" />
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
