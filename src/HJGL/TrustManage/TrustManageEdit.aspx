<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TrustManageEdit.aspx.cs" Inherits="FineUIPro.Web.HJGL.TrustManage.TrustManageEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>TrustManageEdit</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
            <Items>
                <f:DropDownList ID="drpIsProjectClosed" Label="是否关闭" OnSelectedIndexChanged="drpIsProjectClosed_SelectedIndexChanged" AutoPostBack="true" runat="server" />
                <f:DropDownList ID="drpProjectId" Label="项目" OnSelectedIndexChanged="drpProjectId_SelectedIndexChanged" AutoPostBack="true" runat="server" />
                <f:DropDownList ID="drpNdtType" Label="检测方法" OnSelectedIndexChanged="drpNdtType_SelectedIndexChanged" AutoPostBack="true" runat="server" />
                <f:DropDownList ID="drpIsPrint" Label="已打印" OnSelectedIndexChanged="drpIsPrint_SelectedIndexChanged" AutoPostBack="true" runat="server" />
                <f:Tree ID="tvControlItem" ShowHeader="false" ShowBorder="true" OnNodeCommand="tvControlItem_NodeCommand" runat="server" />
                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                <f:Button ID="btnPrint" Text="打印" OnClick="btnPrint_Click" runat="server" />
                <f:Button ID="btnPrint2" Text="打印(按日期)" OnClick="btnPrint2_Click" runat="server" />
                <f:Button ID="Button1" runat="server" />
                <f:Button ID="btnEdit" Text="编辑" OnClick="btnEdit_Click" runat="server" />
                <f:Button ID="btnDelete" Text="删除" OnClick="btnDelete_Click" runat="server" />
                <f:Label ID="txtCH_TrustCode" Label="委托单号" runat="server" />
                <f:Label ID="drpCH_TrustUnit" Label="委托单位" runat="server" />
                <f:Label ID="drpInstallationId" Label="装置" runat="server" />
                <f:Label ID="txtCH_TrustDate" Label="委托日期" runat="server" />
                <f:Label ID="txtCH_TrustType" Label="委托类型" runat="server" />
                <f:Label ID="drpCH_TrustMan" Label="委托人" runat="server" />
                <f:Label ID="drpCH_NDTMethod" Label="检测方法" runat="server" />
                <f:Label ID="drpCH_CheckUnit" Label="检测单位" runat="server" />
                <f:Label ID="drpCH_NDTRate" Label="检测比例" runat="server" />
                <f:Label ID="drpCH_AcceptGrade" Label="合格等级" runat="server" />
                <f:Label ID="txtCH_NDTCriteria" Label="检测标准" runat="server" />
                <f:Label ID="drpCH_SlopeType" Label="坡口形式" runat="server" />
                <f:Label ID="drpCH_WeldMethod" Label="焊接方法" runat="server" />
                <f:Label ID="txtCH_Remark" Label="备注" runat="server" />
                <f:CheckBox ID="ckbIsPrint" Text="已打印" OnCheckedChanged="ckbIsPrint_OnCheckedChanged" AutoPostBack="true" runat="server" />
                <f:Label ID="lbPrinter" Label="打印人" runat="server" />
                <f:Label ID="lbPrintDate" Label="打印日期" runat="server" />
                <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="CH_TrustItemID" DataIDField="CH_TrustItemID" EnableCheckBoxSelect="true" AllowPaging="true" PageSize="15" AllowSorting="true" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" runat="server">
                    <Columns>
                        <f:RenderField ColumnID="BatchCode" DataField="BatchCode" HeaderText="BatchCode" Width="100px" />
                        <f:RenderField ColumnID="CHT_CheckItemId" DataField="CHT_CheckItemId" HeaderText="CHT_CheckItemId" Hidden="true" />
                        <f:RenderField ColumnID="CH_CheckMethod" DataField="CH_CheckMethod" HeaderText="检测方法" Width="100px" />
                        <f:RenderField ColumnID="CH_CheckResult" DataField="CH_CheckResult" HeaderText="检测结果" Width="100px" />
                        <f:RenderField ColumnID="CH_Remark" DataField="CH_Remark" HeaderText="备注" Width="100px" />
                        <f:RenderField ColumnID="CH_RepairLocation" DataField="CH_RepairLocation" HeaderText="返修位置" Width="100px" />
                        <f:RenderField ColumnID="CH_TrustID" DataField="CH_TrustID" HeaderText="CH_TrustID" Hidden="true" />
                        <f:RenderField ColumnID="CH_TrustItemID" DataField="CH_TrustItemID" HeaderText="CH_TrustItemID" Hidden="true" />
                        <f:RenderField ColumnID="CH_UnitNo" DataField="CH_UnitNo" HeaderText="单元号" Width="100px" />
                        <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" HeaderText="管线号" Width="100px" />
                        <f:RenderField ColumnID="JOT_Dia" DataField="JOT_Dia" HeaderText="外径" Width="100px" />
                        <f:RenderField ColumnID="JOT_ID" DataField="JOT_ID" HeaderText="JOT_ID" Hidden="true" />
                        <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" HeaderText="焊口号" Width="100px" />
                        <f:RenderField ColumnID="JOT_Sch" DataField="JOT_Sch" HeaderText="壁厚" Width="100px" />
                        <f:RenderField ColumnID="LoginProjectId" DataField="LoginProjectId" HeaderText="LoginProjectId" Hidden="true" />
                        <f:RenderField ColumnID="Sort1" DataField="Sort1" HeaderText="Sort1" Width="100px" />
                        <f:RenderField ColumnID="Sort2" DataField="Sort2" HeaderText="Sort2" Width="100px" />
                        <f:RenderField ColumnID="Sort3" DataField="Sort3" HeaderText="Sort3" Width="100px" />
                        <f:RenderField ColumnID="Sort4" DataField="Sort4" HeaderText="Sort4" Width="100px" />
                        <f:RenderField ColumnID="Sort5" DataField="Sort5" HeaderText="Sort5" Width="100px" />
                        <f:RenderField ColumnID="UserId" DataField="UserId" HeaderText="UserId" Hidden="true" />
                        <f:RenderField ColumnID="WLO_Code" DataField="WLO_Code" HeaderText="焊接位置" Width="100px" />
                        <f:RenderField ColumnID="WME_Name" DataField="WME_Name" HeaderText="焊接方法" Width="100px" />
                    </Columns>
                </f:Grid>
                <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                <f:ToolbarText ID="ToolbarText1" runat="server" />
                <f:DropDownList ID="ddlPageSize" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" AutoPostBack="true" runat="server"><f:ListItem Text="10" Value="10" /><f:ListItem Text="15" Value="15" /><f:ListItem Text="20" Value="20" /><f:ListItem Text="50" Value="50" /></f:DropDownList>
            </Items>
        </f:Panel>
        <f:Window ID="Window1" Title="Window1" Hidden="true" EnableIFrame="true" IsModal="true" Width="900px" Height="560px" OnClose="Window1_Close" runat="server" />
    </form>
</body>
</html>
