<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TestingReportNotRT.aspx.cs" Inherits="FineUIPro.Web.HJGL.CheckManage.TestingReportNotRT" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>TestingReportNotRT</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
            <Items>
                <f:DropDownList ID="drpProjectId" Label="项目" OnSelectedIndexChanged="drpProjectId_SelectedIndexChanged" AutoPostBack="true" runat="server" />
                <f:Tree ID="tvControlItem" ShowHeader="false" ShowBorder="true" OnNodeCommand="tvControlItem_NodeCommand" runat="server" />
                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                <f:Button ID="btnPrint" Text="打印" OnClick="btnPrint_Click" runat="server" />
                <f:Label ID="lblTrustUnit" Label="委托单位" runat="server" />
                <f:Label ID="lblConstructionUnit" Label="施工单位" runat="server" />
                <f:Label ID="lblProjectCode" Label="工程编号" runat="server" />
                <f:Label ID="lblProjectName" Label="工程名称" runat="server" />
                <f:Label ID="lblProjectCodes" Label="施工号" runat="server" />
                <f:Label ID="lblCH_NDTCriteria" Label="检测标准" runat="server" />
                <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" EnableCheckBoxSelect="true" AllowPaging="true" PageSize="15" AllowSorting="true" OnSort="Grid1_Sort" runat="server">
                    <Columns>
                        <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" HeaderText="管线号" Width="140px" />
                        <f:RenderField ColumnID="NDT_Code" DataField="NDT_Code" HeaderText="检测方法" Width="80px" />
                        <f:RenderField ColumnID="TrustNum" DataField="TrustNum" HeaderText="委托数" Width="80px" />
                        <f:RenderField ColumnID="CheckNum" DataField="CheckNum" HeaderText="检测数" Width="80px" />
                        <f:RenderField ColumnID="PassNum" DataField="PassNum" HeaderText="合格数" Width="80px" />
                        <f:RenderField ColumnID="NoPassNum" DataField="NoPassNum" HeaderText="不合格数" Width="80px" />
                    </Columns>
                </f:Grid>
                <f:Label ID="labNumber" runat="server" />
            </Items>
        </f:Panel>
        <f:Window ID="Window1" Title="Window1" Hidden="true" EnableIFrame="true" IsModal="true" Width="900px" Height="560px" runat="server" />
    </form>
</body>
</html>
