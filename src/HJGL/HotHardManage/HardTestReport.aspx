<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="HardTestReport.cs" Inherits="FineUIPro.Web.HJGL.HotHardManage.HardTestReport" %>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>硬度检测报告</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" AutoScroll="true" runat="server">
            <Items>
                <f:DropDownList ID="drpIsProjectClosed" Label="是否关闭" runat="server" OnSelectedIndexChanged="drpIsProjectClosed_SelectedIndexChanged" AutoPostBack="true" />
                <f:DropDownList ID="drpProjectId" Label="项目" runat="server" OnSelectedIndexChanged="drpProjectId_SelectedIndexChanged" AutoPostBack="true" />
                <f:TextBox ID="txtTreeIsoNo" Label="管线号" runat="server" OnTextChanged="Tree_TextChanged" AutoPostBack="true" />
                <f:TextBox ID="txtTreeJointNo" Label="焊口号" runat="server" OnTextChanged="Tree_TextChanged" AutoPostBack="true" />
                <f:TextBox ID="txtSearchNo" Label="委托单号" runat="server" OnTextChanged="Tree_TextChanged" AutoPostBack="true" />
                <f:RadioButtonList ID="rblPrint" Label="打印状态" runat="server" OnSelectedIndexChanged="rblPrint_SelectedIndexChanged" AutoPostBack="true"><f:RadioItem Text="全部" Value="2" Selected="true" /><f:RadioItem Text="已打印" Value="1" /><f:RadioItem Text="未打印" Value="0" /></f:RadioButtonList>
                <f:Tree ID="tvControlItem" ShowHeader="false" ShowBorder="true" runat="server" OnNodeCommand="tvControlItem_NodeCommand" />
                <f:HiddenField ID="hdTrustID" runat="server" />
                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                <f:Button ID="btnEdit" Text="编辑" runat="server" OnClick="btnEdit_Click" />
                <f:Button ID="btnUndo" Text="撤销" runat="server" OnClick="btnUndo_Click" />
                <f:Button ID="btnDelete" Text="删除" runat="server" OnClick="btnDelete_Click" />
                <f:Button ID="btnPrint" Text="打印" runat="server" OnClick="btnPrint_Click" />
                <f:Button ID="btnPrintNew" Text="打印(新)" runat="server" OnClick="btnPrintNew_Click" />
                <f:CheckBox ID="cbIsPrint" Text="已打印" runat="server" OnCheckedChanged="cbIsPrint_CheckedChanged" AutoPostBack="true" />
                <f:Label ID="txtHardTestReportCode" Label="报告编号" runat="server" />
                <f:Label ID="txtISO_IsoNo" Label="管线号" runat="server" />
                <f:Label ID="drpCH_TrustUnit" Label="委托单位" runat="server" />
                <f:Label ID="txtSTE_Code" Label="材质" runat="server" />
                <f:Label ID="txtHotProessState" Label="热处理状态" runat="server" />
                <f:Label ID="txtEquipmentName" Label="设备名称" runat="server" />
                <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="HardTestReportItemId" DataIDField="HardTestReportItemId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" PageSize="15" AllowSorting="true" runat="server" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort">
                    <Columns>
                        <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" HeaderText="管线号" Width="110px" />
                        <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" HeaderText="焊口号" Width="110px" />
                        <f:RenderField ColumnID="TestPart" DataField="TestPart" HeaderText="TestPart" Width="110px" />
                        <f:RenderField ColumnID="HardNessValue1" DataField="HardNessValue1" HeaderText="HardNessValue1" Width="110px" />
                        <f:RenderField ColumnID="HardNessValue2" DataField="HardNessValue2" HeaderText="HardNessValue2" Width="110px" />
                        <f:RenderField ColumnID="HardNessValue3" DataField="HardNessValue3" HeaderText="HardNessValue3" Width="110px" />
                        <f:RenderField ColumnID="Remark" DataField="Remark" HeaderText="Remark" Width="110px" />
                    </Columns>
                </f:Grid>
                <f:TextBox ID="txtIsoNo" Label="管线号" runat="server" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" />
                <f:CheckBox ID="cbShowAllJoint" Text="显示全部焊口" runat="server" OnCheckedChanged="cbShowAllJoint_CheckedChanged" AutoPostBack="true" />
                <f:TextBox ID="txtJointNo" Label="焊口号" runat="server" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" />
                <f:ToolbarFill ID="ToolbarFill2" runat="server" />
                <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                <f:ToolbarText ID="ToolbarText1" runat="server" />
                <f:DropDownList ID="ddlPageSize" Label="每页记录数" runat="server" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" AutoPostBack="true"><f:ListItem Text="10" Value="10" /><f:ListItem Text="15" Value="15" /><f:ListItem Text="20" Value="20" /><f:ListItem Text="50" Value="50" /></f:DropDownList>
                <f:Button ID="btnNew" Text="新增" OnClick="btnNew_Click" runat="server" />
            </Items>
        </f:Panel>
        <f:Panel ID="panelLeftRegion" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:Toolbar ID="Toolbar8" runat="server" />
        <f:Toolbar ID="Toolbar7" runat="server" />
        <f:Toolbar ID="Toolbar5" runat="server" />
        <f:Toolbar ID="Toolbar6" runat="server" />
        <f:Toolbar ID="Toolbar1" runat="server" />
        <f:Toolbar ID="Toolbar4" runat="server" />
        <f:Panel ID="panelCenterRegion" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:Toolbar ID="Toolbar2" runat="server" />
        <f:Form ID="SimpleForm1" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:Toolbar ID="Toolbar3" runat="server" />
        <f:Window ID="Window1" Title="Window1" Hidden="true" EnableIFrame="true" IsModal="true" Width="1000px" Height="600px" runat="server" OnClose="Window1_Close" />
        <f:Window ID="Window2" Title="Window2" Hidden="true" EnableIFrame="true" IsModal="true" Width="1000px" Height="600px" runat="server" />
        <f:Window ID="Window4" Title="Window4" Hidden="true" EnableIFrame="true" IsModal="true" Width="1000px" Height="600px" runat="server" />
        <f:Window ID="Window3" Title="Window3" Hidden="true" EnableIFrame="true" IsModal="true" Width="1000px" Height="600px" runat="server" />
    </form>
</body>
</html>
