<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RepairManageEdit.aspx.cs" Inherits="FineUIPro.Web.HJGL.RepairManage.RepairManageEdit" %>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>返修委托</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" AutoScroll="true" runat="server">
            <Items>
                <f:DropDownList ID="drpIsProjectClosed" Label="是否关闭" runat="server" OnSelectedIndexChanged="drpIsProjectClosed_SelectedIndexChanged" AutoPostBack="true" />
                <f:DropDownBox ID="DropDownBox1" Label="项目" runat="server" OnTextChanged="DropDownBox1_TextChanged" AutoPostBack="true" />
                <f:CheckBoxList ID="RadioButtonList1" Label="施工号" runat="server" />
                <f:DropDownList ID="drpNdtType" Label="检测方法" runat="server" OnSelectedIndexChanged="drpNdtType_SelectedIndexChanged" AutoPostBack="true" />
                <f:DropDownList ID="drpIsPrint" Label="已打印" runat="server" OnSelectedIndexChanged="drpIsPrint_SelectedIndexChanged" AutoPostBack="true"><f:ListItem Text="全部" Value="0" /><f:ListItem Text="已打印" Value="1" /><f:ListItem Text="未打印" Value="2" /></f:DropDownList>
                <f:Tree ID="tvControlItem" ShowHeader="false" ShowBorder="true" runat="server" OnNodeCommand="tvControlItem_NodeCommand" />
                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                <f:Button ID="btnPrint" Text="打印" runat="server" OnClick="btnPrint_Click" />
                <f:Button ID="btnPrint2" Text="打印(按日期)" runat="server" OnClick="btnPrint2_Click" />
                <f:Button ID="btnEdit" Text="编辑" runat="server" OnClick="btnEdit_Click" />
                <f:Button ID="btnDelete" Text="删除" runat="server" OnClick="btnDelete_Click" />
                <f:HiddenField ID="hdCH_RepairID" runat="server" />
                <f:Label ID="txtCH_RepairNo" Label="返修委托单号" runat="server" />
                <f:Label ID="drpCH_TrustUnit" Label="委托单位" runat="server" />
                <f:Label ID="drpInstallationId" Label="装置" runat="server" />
                <f:Label ID="txtRepairTrustDate" Label="委托日期" runat="server" />
                <f:Label ID="txtCH_TrustType" Label="委托类型" runat="server" />
                <f:Label ID="drpCH_Tabler" Label="制表人" runat="server" />
                <f:Label ID="drpCH_NDTMethod" Label="检测方法" runat="server" />
                <f:Label ID="drpCH_CheckUnit" Label="检测单位" runat="server" />
                <f:Label ID="drpCH_NDTRate" Label="检测比例" runat="server" />
                <f:Label ID="drpCH_AcceptGrade" Label="合格等级" runat="server" />
                <f:Label ID="txtCH_NDTCriteria" Label="检测标准" runat="server" />
                <f:Label ID="txtCH_ItemName" Label="检测项目" runat="server" />
                <f:Label ID="drpCH_SlopeType" Label="坡口形式" runat="server" />
                <f:Label ID="drpCH_WeldMethod" Label="焊接方法" runat="server" />
                <f:Label ID="txtCH_Remark" Label="备注" runat="server" />
                <f:CheckBox ID="ckbIsPrint" Text="已打印" runat="server" OnCheckedChanged="ckbIsPrint_OnCheckedChanged" AutoPostBack="true" />
                <f:Label ID="lbPrinter" Label="打印人" runat="server" />
                <f:Label ID="lbPrintDate" Label="打印日期" runat="server" />
                <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="CH_RepairItemId" DataIDField="CH_RepairItemId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" PageSize="15" AllowSorting="true" runat="server" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort">
                    <Columns>
                        <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" HeaderText="管线号" Width="110px" />
                        <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" HeaderText="焊口号" Width="110px" />
                        <f:RenderField ColumnID="FilmNum" DataField="FilmNum" HeaderText="FilmNum" Width="110px" />
                        <f:RenderField ColumnID="DefectNature" DataField="DefectNature" HeaderText="DefectNature" Width="110px" />
                        <f:RenderField ColumnID="JOT_Dia" DataField="JOT_Dia" HeaderText="外径" Width="110px" />
                        <f:RenderField ColumnID="JOT_Sch" DataField="JOT_Sch" HeaderText="壁厚" Width="110px" />
                        <f:RenderField ColumnID="WME_Name" DataField="WME_Name" HeaderText="焊接方法" Width="110px" />
                        <f:RenderField ColumnID="BatchCode" DataField="BatchCode" HeaderText="BatchCode" Width="110px" />
                        <f:RenderField ColumnID="Remark" DataField="Remark" HeaderText="Remark" Width="110px" />
                    </Columns>
                </f:Grid>
                <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                <f:ToolbarText ID="ToolbarText1" runat="server" />
                <f:DropDownList ID="ddlPageSize" Label="每页记录数" runat="server" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" AutoPostBack="true"><f:ListItem Text="10" Value="10" /><f:ListItem Text="15" Value="15" /><f:ListItem Text="20" Value="20" /><f:ListItem Text="50" Value="50" /></f:DropDownList>
            </Items>
        </f:Panel>
        <f:Panel ID="panelLeftRegion" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:Toolbar ID="Toolbar1" runat="server" />
        <f:Panel ID="panel2" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:Toolbar ID="Toolbar2" runat="server" />
        <f:Form ID="SimpleForm1" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:Window ID="Window1" Title="Window1" Hidden="true" EnableIFrame="true" IsModal="true" Width="1000px" Height="600px" runat="server" OnClose="Window1_Close" />
    </form>
</body>
</html>
