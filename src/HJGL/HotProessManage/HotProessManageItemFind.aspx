<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="HotProessManageItemFind.aspx.cs" Inherits="FineUIPro.Web.HJGL.HotProessManage.HotProessManageItemFind" %>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>选择焊口</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" AutoScroll="true" runat="server">
            <Items>
                <f:TextBox ID="txtIsono" Label="管线号" runat="server" OnTextChanged="Tree_TextChanged" AutoPostBack="true" />
                <f:Tree ID="tvControlItem" ShowHeader="false" ShowBorder="true" runat="server" OnNodeCommand="tvControlItem_NodeCommand" />
                <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="JOT_ID,New_ID" DataIDField="New_ID" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" PageSize="15" AllowSorting="true" AllowCellEditing="true" ClicksToEdit="1" runat="server" OnSort="Grid1_Sort">
                    <Columns>
                        <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" HeaderText="管线号" Width="110px" />
                        <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" HeaderText="焊口号" Width="110px" />
                        <f:RenderField ColumnID="JOT_JointDesc" DataField="JOT_JointDesc" HeaderText="规格" Width="110px" />
                        <f:RenderField ColumnID="STE_Code" DataField="STE_Code" HeaderText="材质" Width="110px" />
                        <f:RenderField ColumnID="JOT_JointAttribute" DataField="JOT_JointAttribute" HeaderText="焊口属性" Width="110px" />
                        <f:RenderField ColumnID="InstallationName" DataField="InstallationName" HeaderText="InstallationName" Width="110px" />
                        <f:RenderField ColumnID="TrustDate" DataField="TrustDate" HeaderText="TrustDate" FieldType="Date" Renderer="Date" RendererArgument="yyyy-MM-dd" Width="110px" />
                        <f:RenderField ColumnID="HotProessTrustId" DataField="HotProessTrustId" HeaderText="HotProessTrustId" Hidden="true" />
                        <f:RenderField ColumnID="HotProessRemark" DataField="HotProessRemark" HeaderText="备注" Width="120px"><Editor><f:TextBox ID="txtHotProessRemark" runat="server" /></Editor></f:RenderField>
                    </Columns>
                </f:Grid>
                <f:TextBox ID="txtRecordChartNo" Label="记录曲线图编号" runat="server" />
                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                <f:Button ID="btnAccept" Text="确定" runat="server" OnClick="btnAccept_Click" />
            </Items>
        </f:Panel>
        <f:Panel ID="panelLeftRegion" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:Toolbar ID="Toolbar2" runat="server" />
        <f:Panel ID="panelCenterRegion" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:Toolbar ID="Toolbar1" runat="server" />
    </form>
</body>
</html>
