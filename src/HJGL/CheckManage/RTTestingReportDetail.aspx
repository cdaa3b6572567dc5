<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RTTestingReportDetail.aspx.cs" Inherits="FineUIPro.Web.HJGL.CheckManage.RTTestingReportDetail" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>RTTestingReportDetail</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
            <Items>
                <f:DropDownList ID="drpProjectId" Label="项目" OnSelectedIndexChanged="drpProjectId_SelectedIndexChanged" AutoPostBack="true" runat="server" />
                <f:Tree ID="tvControlItem" ShowHeader="false" ShowBorder="true" OnNodeCommand="tvControlItem_NodeCommand" runat="server" />
                <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="ProjectId" DataIDField="ProjectId" EnableCheckBoxSelect="true" AllowPaging="true" PageSize="15" AllowSorting="true" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" runat="server">
                    <Columns>
                        <f:RenderField ColumnID="DefectNature" DataField="DefectNature" HeaderText="DefectNature" Width="100px" />
                        <f:RenderField ColumnID="DefectResult" DataField="DefectResult" HeaderText="DefectResult" Width="100px" />
                        <f:RenderField ColumnID="DefectSize" DataField="DefectSize" HeaderText="DefectSize" Width="100px" />
                        <f:RenderField ColumnID="FilmNum" DataField="FilmNum" HeaderText="FilmNum" Width="100px" />
                        <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" HeaderText="管线号" Width="100px" />
                        <f:RenderField ColumnID="JOT_JointDesc" DataField="JOT_JointDesc" HeaderText="规格" Width="100px" />
                        <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" HeaderText="焊口号" Width="100px" />
                        <f:RenderField ColumnID="Number" DataField="Number" HeaderText="Number" Width="100px" />
                        <f:RenderField ColumnID="PointType" DataField="PointType" HeaderText="PointType" Width="100px" />
                        <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" HeaderText="ProjectCode" Width="100px" />
                        <f:RenderField ColumnID="ProjectId" DataField="ProjectId" HeaderText="ProjectId" Width="100px" />
                        <f:RenderField ColumnID="ProjectName" DataField="ProjectName" HeaderText="ProjectName" Width="100px" />
                        <f:RenderField ColumnID="QualityRatingId" DataField="QualityRatingId" HeaderText="QualityRatingId" Width="100px" />
                        <f:RenderField ColumnID="Remark" DataField="Remark" HeaderText="Remark" Width="100px" />
                        <f:RenderField ColumnID="RepairMark" DataField="RepairMark" HeaderText="RepairMark" Width="100px" />
                        <f:RenderField ColumnID="STE_Code" DataField="STE_Code" HeaderText="材质" Width="100px" />
                        <f:RenderField ColumnID="WED_Code" DataField="WED_Code" HeaderText="焊工号" Width="100px" />
                    </Columns>
                </f:Grid>
                <f:TextBox ID="txtIsoNo" Label="管线号" OnTextChanged="Text_TextChanged" AutoPostBack="true" runat="server" />
                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                <f:Button ID="btnOut" Text="导出" OnClick="btnOut_Click" runat="server" />
                <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                <f:ToolbarText ID="ToolbarText1" runat="server" />
                <f:DropDownList ID="ddlPageSize" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" AutoPostBack="true" runat="server"><f:ListItem Text="10" Value="10" /><f:ListItem Text="15" Value="15" /><f:ListItem Text="20" Value="20" /><f:ListItem Text="50" Value="50" /></f:DropDownList>
            </Items>
        </f:Panel>

    </form>
</body>
</html>
