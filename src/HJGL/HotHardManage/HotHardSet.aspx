<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="HotHardSet.aspx.cs" Inherits="FineUIPro.Web.HJGL.HotHardManage.HotHardSet" %>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>生成硬度检测记录</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" AutoScroll="true" runat="server">
            <Items>
                <f:DropDownList ID="drpProjectId" Label="项目" runat="server" OnSelectedIndexChanged="drpProjectId_SelectedIndexChanged" AutoPostBack="true" />
                <f:Tree ID="tvControlItem" ShowHeader="false" ShowBorder="true" runat="server" OnNodeCommand="tvControlItem_NodeCommand" />
                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                <f:Button ID="btnGenerating" Text="生成报告" runat="server" OnClick="btnGenerating_Click" />
                <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="JOT_ID,HotProessTrustId" DataIDField="JOT_ID" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" PageSize="15" AllowSorting="true" runat="server" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort">
                    <Columns>
                        <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" HeaderText="管线号" Width="110px" />
                        <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" HeaderText="焊口号" Width="110px" />
                        <f:RenderField ColumnID="JOT_Dia" DataField="JOT_Dia" HeaderText="外径" Width="110px" />
                        <f:RenderField ColumnID="JOT_Sch" DataField="JOT_Sch" HeaderText="壁厚" Width="110px" />
                        <f:RenderField ColumnID="JOT_WeldDate" DataField="JOT_WeldDate" HeaderText="焊接日期" FieldType="Date" Renderer="Date" RendererArgument="yyyy-MM-dd" Width="110px" />
                        <f:RenderField ColumnID="WME_Name" DataField="WME_Name" HeaderText="焊接方法" Width="110px" />
                        <f:RenderField ColumnID="WED_Code" DataField="WED_Code" HeaderText="焊工号" Width="110px" />
                        <f:RenderField ColumnID="STE_Code" DataField="STE_Code" HeaderText="材质" Width="110px" />
                    </Columns>
                </f:Grid>
                <f:DropDownList ID="drpIsoNo" Label="管线号" runat="server" OnSelectedIndexChanged="TextBox_TextChanged" AutoPostBack="true" DataTextField="ISO_IsoNo" DataValueField="ISO_ID" />
                <f:ToolbarFill ID="ToolbarFill2" runat="server" />
                <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                <f:ToolbarText ID="ToolbarText1" runat="server" />
                <f:DropDownList ID="ddlPageSize" Label="每页记录数" runat="server" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" AutoPostBack="true"><f:ListItem Text="10" Value="10" /><f:ListItem Text="15" Value="15" /><f:ListItem Text="20" Value="20" /><f:ListItem Text="50" Value="50" /></f:DropDownList>
            </Items>
        </f:Panel>
        <f:Panel ID="panelLeftRegion" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:Toolbar ID="Toolbar2" runat="server" />
        <f:Panel ID="panelCenterRegion" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:Toolbar ID="Toolbar3" runat="server" />
        <f:Toolbar ID="Toolbar1" runat="server" />
    </form>
</body>
</html>
