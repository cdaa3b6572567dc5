<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RepairHotProessTrust.aspx.cs" Inherits="FineUIPro.Web.HJGL.HotProessManage.RepairHotProessTrust" %>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>返修热处理委托</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" AutoScroll="true" runat="server">
            <Items>
                <f:TextBox ID="txtSearchNo" Label="委托单号" runat="server" OnTextChanged="Tree_TextChanged" AutoPostBack="true" />
                <f:RadioButtonList ID="rblPrint" Label="打印状态" runat="server" OnSelectedIndexChanged="rblPrint_SelectedIndexChanged" AutoPostBack="true"><f:RadioItem Text="全部" Value="2" Selected="true" /><f:RadioItem Text="已打印" Value="1" /><f:RadioItem Text="未打印" Value="0" /></f:RadioButtonList>
                <f:Tree ID="tvControlItem" ShowHeader="false" ShowBorder="true" runat="server" OnNodeCommand="tvControlItem_NodeCommand" />
                <f:HiddenField ID="hdTrustID" runat="server" />
                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                <f:Button ID="btnNew" Text="新增" runat="server" OnClick="btnNew_Click" />
                <f:Button ID="btnEdit" Text="编辑" runat="server" OnClick="btnEdit_Click" />
                <f:Button ID="btnDelete" Text="删除" runat="server" OnClick="btnDelete_Click" />
                <f:Button ID="btnPrint" Text="打印" runat="server" OnClick="btnPrint_Click" />
                <f:Label ID="txtProjectName" Label="工程名称" runat="server" />
                <f:CheckBox ID="cbIsPrint" Text="已打印" runat="server" OnCheckedChanged="cbIsPrint_CheckedChanged" AutoPostBack="true" />
                <f:Label ID="txtHotProessTrustCode" Label="委托单号" runat="server" />
                <f:Label ID="drpCH_TrustUnit" Label="委托单位" runat="server" />
                <f:Label ID="txtConstructionNo" Label="施工号" runat="server" />
                <f:Label ID="drpCH_TrustMan" Label="委托人" runat="server" />
                <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="HotProessTrustItemId" DataIDField="HotProessTrustItemId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" PageSize="15" AllowSorting="true" runat="server">
                    <Columns>
                        <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" HeaderText="管线号" Width="110px" />
                        <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" HeaderText="焊口号" Width="110px" />
                        <f:TemplateField ColumnID="ProessTypes" HeaderText="热处理类型" Width="120px"><ItemTemplate><asp:Label ID="lbProessTypes" ClientIDMode="AutoID" runat="server" Text='<%# ConvertProessTypes(Eval("ProessTypes")) %>' /></ItemTemplate></f:TemplateField>
                        <f:RenderField ColumnID="TrustDate" DataField="TrustDate" HeaderText="TrustDate" FieldType="Date" Renderer="Date" RendererArgument="yyyy-MM-dd" Width="110px" />
                        <f:RenderField ColumnID="RepairMark" DataField="RepairMark" HeaderText="RepairMark" Width="110px" />
                        <f:RenderField ColumnID="Remark" DataField="Remark" HeaderText="Remark" Width="110px" />
                    </Columns>
                </f:Grid>
                <f:DropDownList ID="drpProessTypes" Label="热处理类型" runat="server" OnSelectedIndexChanged="TextBox_TextChanged" AutoPostBack="true" />
                <f:TextBox ID="txtIsoNo" Label="管线号" runat="server" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" />
                <f:ToolbarFill ID="ToolbarFill2" runat="server" />
                <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                <f:ToolbarText ID="ToolbarText1" runat="server" />
                <f:DropDownList ID="ddlPageSize" Label="每页记录数" runat="server"><f:ListItem Text="10" Value="10" /><f:ListItem Text="15" Value="15" /><f:ListItem Text="20" Value="20" /><f:ListItem Text="50" Value="50" /></f:DropDownList>
            </Items>
        </f:Panel>
        <f:Panel ID="panelLeftRegion" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:Toolbar ID="Toolbar1" runat="server" />
        <f:Toolbar ID="Toolbar4" runat="server" />
        <f:Panel ID="panelCenterRegion" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:Toolbar ID="Toolbar2" runat="server" />
        <f:Form ID="SimpleForm1" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:Toolbar ID="Toolbar3" runat="server" />
        <asp:Label ID="Label8" runat="server" />
        <f:Window ID="Window1" Title="Window1" Hidden="true" EnableIFrame="true" IsModal="true" Width="1000px" Height="600px" runat="server" OnClose="Window1_Close" />
        <f:Window ID="Window2" Title="Window2" Hidden="true" EnableIFrame="true" IsModal="true" Width="1000px" Height="600px" runat="server" />
        <f:Window ID="Window3" Title="Window3" Hidden="true" EnableIFrame="true" IsModal="true" Width="1000px" Height="600px" runat="server" />
    </form>
</body>
</html>
