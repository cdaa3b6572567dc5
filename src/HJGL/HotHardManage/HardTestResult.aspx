<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="HardTestResult.aspx.cs" Inherits="FineUIPro.Web.HJGL.HotHardManage.HardTestResult" %>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>硬度检测结果</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" OnCustomEvent="PageManager1_CustomEvent" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" AutoScroll="true" runat="server">
            <Items>
                <f:TextBox ID="txtSearchNo" Label="委托单号" runat="server" OnTextChanged="Tree_TextChanged" AutoPostBack="true" />
                <f:DropDownList ID="drpProjectId" Label="项目" runat="server" OnSelectedIndexChanged="drpProjectId_SelectedIndexChanged" AutoPostBack="true" />
                <f:Tree ID="tvHardTestTrust" ShowHeader="false" ShowBorder="true" runat="server" OnNodeCommand="tvHardTestTrust_NodeCommand" OnNodeExpand="tvControlItem_NodeExpand" />
                <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="JOT_ID,HardTestReportId" DataIDField="New_ID" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" PageSize="15" AllowSorting="true" AllowCellEditing="true" ClicksToEdit="1" runat="server" OnRowCommand="Grid1_RowCommand" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort">
                    <Columns>
                        <f:TemplateField ColumnID="Number" HeaderText="Number" Width="50px"><ItemTemplate><asp:Label ID="labNumber" ClientIDMode="AutoID" runat="server" /></ItemTemplate></f:TemplateField>
                        <f:RenderField ColumnID="JOT_ID" DataField="JOT_ID" HeaderText="JOT_ID" Hidden="true" />
                        <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" HeaderText="焊口号" Width="110px" />
                        <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" HeaderText="管线号" Width="110px" />
                        <f:CheckBoxField ColumnID="IsOK1" DataField="IsOK1" HeaderText="IsOK1" RenderAsStaticField="false" AutoPostBack="true" CommandName="CheckBox1" Width="80px" />
                        <f:CheckBoxField ColumnID="IsOK2" DataField="IsOK2" HeaderText="IsOK2" RenderAsStaticField="false" AutoPostBack="true" CommandName="CheckBox2" Width="80px" />
                        <f:CheckBoxField ColumnID="CannotCheck" DataField="CannotCheck" HeaderText="CannotCheck" RenderAsStaticField="false" Width="80px" />
                        <f:RenderField ColumnID="HotHardCode" DataField="HotHardCode" HeaderText="HotHardCode" Width="110px" />
                        <f:RenderField ColumnID="Remark" DataField="Remark" HeaderText="Remark" Width="110px"><Editor><f:TextBox ID="edRemark" runat="server" /></Editor></f:RenderField>
                    </Columns>
                </f:Grid>
                <f:HiddenField ID="hdIndex" runat="server" />
                <f:Button ID="btnView" Text="查看" runat="server" OnClick="btnView_Click" />
                <f:Button ID="btnSave" Text="保存" runat="server" OnClick="btnSave_Click" />
                <f:Button ID="btnOut" Text="导出" runat="server" OnClick="btnOut_Click" />
                <f:TextBox ID="txtIsoNo" Label="管线号" runat="server" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" />
                <f:TextBox ID="txtJointNo" Label="焊口号" runat="server" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" />
                <f:RadioButtonList ID="rblState" Label="检测结果" runat="server" OnSelectedIndexChanged="TextBox_TextChanged" AutoPostBack="true"><f:RadioItem Text="全部" Value="2" Selected="true" /><f:RadioItem Text="合格" Value="1" /><f:RadioItem Text="不合格" Value="0" /><f:RadioItem Text="未反馈" Value="3" /></f:RadioButtonList>
                <f:ToolbarFill ID="ToolbarFill2" runat="server" />
                <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                <f:ToolbarText ID="ToolbarText1" runat="server" />
                <f:DropDownList ID="ddlPageSize" Label="每页记录数" runat="server" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" AutoPostBack="true"><f:ListItem Text="10" Value="10" /><f:ListItem Text="15" Value="15" /><f:ListItem Text="20" Value="20" /><f:ListItem Text="50" Value="50" /></f:DropDownList>
            </Items>
        </f:Panel>
        <f:Panel ID="panelLeftRegion" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:Toolbar ID="Toolbar1" runat="server" />
        <f:Toolbar ID="Toolbar7" runat="server" />
        <f:Panel ID="panelCenterRegion" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:Toolbar ID="Toolbar3" runat="server" />
        <f:Toolbar ID="Toolbar2" runat="server" />
        <f:Window ID="Window1" Title="Window1" Hidden="true" EnableIFrame="true" IsModal="true" Width="1000px" Height="600px" runat="server" />
    </form>
</body>
</html>
