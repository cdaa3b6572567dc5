<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="HotProessResult.aspx.cs" Inherits="FineUIPro.Web.HJGL.HotProessManage.HotProessResult" %>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>热处理结果</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" AutoScroll="true" runat="server">
            <Items>
                <f:DropDownList ID="drpProjectId" Label="项目" runat="server" OnSelectedIndexChanged="drpProjectId_SelectedIndexChanged" AutoPostBack="true" />
                <f:RadioButtonList ID="rblIsOK" Label="热处理结果" runat="server" OnSelectedIndexChanged="Tree_TextChanged" AutoPostBack="true"><f:RadioItem Text="全部" Value="2" Selected="true" /><f:RadioItem Text="合格" Value="1" /><f:RadioItem Text="未合格" Value="0" /></f:RadioButtonList>
                <f:Tree ID="tvHotProessTrust" ShowHeader="false" ShowBorder="true" runat="server" OnNodeCommand="tvHotProessTrust_NodeCommand" />
                <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="HotProessResultId" DataIDField="HotProessResultId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" PageSize="15" AllowSorting="true" AllowCellEditing="true" ClicksToEdit="1" runat="server" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort">
                    <Columns>
                        <f:RenderField ColumnID="JOT_ID" DataField="JOT_ID" HeaderText="JOT_ID" Hidden="true" />
                        <f:RenderField ColumnID="HotProessTrustId" DataField="HotProessTrustId" HeaderText="HotProessTrustId" Hidden="true" />
                        <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" HeaderText="管线号" Width="110px" />
                        <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" HeaderText="焊口号" Width="110px" />
                        <f:TemplateField ColumnID="ProessTypes" HeaderText="热处理类型" Width="120px"><ItemTemplate><asp:Label ID="lbProessTypes" ClientIDMode="AutoID" runat="server" Text='<%# ConvertProessTypes(Eval("ProessTypes")) %>' /></ItemTemplate></f:TemplateField>
                        <f:RenderField ColumnID="RecordChartNo" DataField="RecordChartNo" HeaderText="RecordChartNo" Width="110px" />
                        <f:TemplateField ColumnID="IsNeedHardTest" HeaderText="需硬度检测" Width="90px"><ItemTemplate><asp:CheckBox ID="cbIsNeedHardTest" ClientIDMode="AutoID" OnCheckedChanged="cbIsNeedHardTest_OnCheckedChanged" AutoPostBack="true" runat="server" Checked='<%# Eval("IsNeedHardTest") is bool && (bool)Eval("IsNeedHardTest") %>' /></ItemTemplate></f:TemplateField>
                        <f:TemplateField ColumnID="IsOK" HeaderText="合格" Width="60px"><ItemTemplate><asp:CheckBox ID="cbIsOK" ClientIDMode="AutoID" runat="server" Checked='<%# Eval("IsOK") is bool && (bool)Eval("IsOK") %>' /></ItemTemplate></f:TemplateField>
                        <f:TemplateField ColumnID="HardIsOK" HeaderText="硬度结果" Width="90px"><ItemTemplate><asp:Label ID="Label1" ClientIDMode="AutoID" runat="server" Text='<%# ConvertHardTestResult(Eval("HotProessResultId")) %>' /></ItemTemplate></f:TemplateField>
                        <f:RenderField ColumnID="Remark" DataField="Remark" HeaderText="备注" Width="120px"><Editor><f:TextBox ID="txtRemark" runat="server" /></Editor></f:RenderField>
                    </Columns>
                </f:Grid>
                <f:DropDownList ID="drpProessTypes" Label="热处理类型" runat="server" OnSelectedIndexChanged="TextBox_TextChanged" AutoPostBack="true" />
                <f:TextBox ID="txtSearchNo" Label="委托单号" runat="server" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" />
                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                <f:Button ID="btnSave" Text="提交" runat="server" OnClick="btnSave_Click" />
                <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                <f:ToolbarText ID="ToolbarText1" runat="server" />
                <f:DropDownList ID="ddlPageSize" Label="每页记录数" runat="server" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" AutoPostBack="true"><f:ListItem Text="10" Value="10" /><f:ListItem Text="15" Value="15" /><f:ListItem Text="20" Value="20" /><f:ListItem Text="50" Value="50" /></f:DropDownList>
                <f:Button ID="btnView" Text="查看" OnClick="btnView_Click" runat="server" />
            </Items>
        </f:Panel>
        <f:Panel ID="panelLeftRegion" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:Toolbar ID="Toolbar5" runat="server" />
        <f:Toolbar ID="Toolbar4" runat="server" />
        <f:Panel ID="panelCenterRegion" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:Toolbar ID="Toolbar3" runat="server" />
        <f:Window ID="Window1" Title="Window1" Hidden="true" EnableIFrame="true" IsModal="true" Width="1000px" Height="600px" runat="server" />
    </form>
</body>
</html>
