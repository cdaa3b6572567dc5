<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ReCheckRecordPrint.aspx.cs" Inherits="FineUIPro.Web.HJGL.CheckManage.ReCheckRecordPrint" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>ReCheckRecordPrint</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
            <Items>
                <f:DropDownList ID="drpProjectId" Label="项目" OnSelectedIndexChanged="drpProjectId_SelectedIndexChanged" AutoPostBack="true" runat="server" />
                <f:Tree ID="tvControlItem" ShowHeader="false" ShowBorder="true" OnNodeCommand="tvControlItem_NodeCommand" runat="server" />
                <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="NewIds" DataIDField="NewIds" EnableCheckBoxSelect="true" AllowPaging="true" PageSize="15" AllowSorting="true" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" OnRowCommand="Grid1_RowCommand" runat="server">
                    <Columns>
                        <f:RenderField ColumnID="BatchCode" DataField="BatchCode" HeaderText="BatchCode" Width="100px" />
                        <f:RenderField ColumnID="CH_TrustCode" DataField="CH_TrustCode" HeaderText="委托单号" Width="100px" />
                        <f:RenderField ColumnID="CH_TrustDate" DataField="CH_TrustDate" HeaderText="委托日期" Width="100px" />
                        <f:RenderField ColumnID="CH_TrustID" DataField="CH_TrustID" HeaderText="CH_TrustID" Hidden="true" Width="100px" />
                        <f:RenderField ColumnID="ISO_ID" DataField="ISO_ID" HeaderText="ISO_ID" Hidden="true" Width="100px" />
                        <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" HeaderText="管线号" Width="100px" />
                        <f:RenderField ColumnID="JOT_JointDesc" DataField="JOT_JointDesc" HeaderText="规格" Width="100px" />
                        <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" HeaderText="焊口号" Width="100px" />
                        <f:RenderField ColumnID="NDT_Code" DataField="NDT_Code" HeaderText="检测方法" Width="100px" />
                        <f:RenderField ColumnID="NewIds" DataField="NewIds" HeaderText="NewIds" Width="100px" />
                        <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" HeaderText="ProjectCode" Width="100px" />
                        <f:RenderField ColumnID="ReRecord_PrintDate" DataField="ReRecord_PrintDate" HeaderText="打印日期" Width="100px" />
                        <f:RenderField ColumnID="ReRecord_Printer" DataField="ReRecord_Printer" HeaderText="打印人" Width="100px" />
                        <f:RenderField ColumnID="STE_Code" DataField="STE_Code" HeaderText="材质" Width="100px" />
                        <f:RenderField ColumnID="STE_ID" DataField="STE_ID" HeaderText="STE_ID" Hidden="true" Width="100px" />
                        <f:RenderField ColumnID="STE_ID2" DataField="STE_ID2" HeaderText="STE_ID2" Hidden="true" Width="100px" />
                        <f:RenderField ColumnID="WME_ID" DataField="WME_ID" HeaderText="WME_ID" Hidden="true" Width="100px" />
                        <f:RenderField ColumnID="WME_Name" DataField="WME_Name" HeaderText="焊接方法" Width="100px" />
                    </Columns>
                </f:Grid>
                <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                <f:ToolbarText ID="ToolbarText1" runat="server" />
                <f:DropDownList ID="ddlPageSize" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" AutoPostBack="true" runat="server"><f:ListItem Text="10" Value="10" /><f:ListItem Text="15" Value="15" /><f:ListItem Text="20" Value="20" /><f:ListItem Text="50" Value="50" /></f:DropDownList>
            </Items>
        </f:Panel>
        <f:Window ID="Window1" Title="Window1" Hidden="true" EnableIFrame="true" IsModal="true" Width="900px" Height="560px" OnClose="Window1_Close" runat="server" />
        <f:Window ID="Window2" Title="Window2" Hidden="true" EnableIFrame="true" IsModal="true" Width="900px" Height="560px" OnClose="Window2_Close" runat="server" />
        <f:Window ID="Window3" Title="Window3" Hidden="true" EnableIFrame="true" IsModal="true" Width="900px" Height="560px" runat="server" />
    </form>
</body>
</html>
