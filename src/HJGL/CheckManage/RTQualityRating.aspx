<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RTQualityRating.aspx.cs" Inherits="FineUIPro.Web.HJGL.CheckManage.RTQualityRating" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>RTQualityRating</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
            <Items>
                <f:DropDownList ID="drpProjectId" Label="项目" OnSelectedIndexChanged="drpProjectId_SelectedIndexChanged" AutoPostBack="true" runat="server" />
                <f:Tree ID="tvControlItem" ShowHeader="false" ShowBorder="true" OnNodeCommand="tvControlItem_NodeCommand" runat="server" />
                <f:HiddenField ID="hdItemsString" runat="server" />
                <f:TextBox ID="txtBatchCode" Label="批号" runat="server" />
                <f:TextBox ID="txtIsoNo" Label="管线号" runat="server" />
                <f:CheckBox ID="ckbShowAll" Text="显示全部" runat="server" />
                <f:Button ID="btnSearch" Text="查询" OnClick="btnSearch_Click" runat="server" />
                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                <f:Button ID="btnEdit" Text="编辑" OnClick="btnEdit_Click" runat="server" />
                <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="BatchId,ISO_ID,CH_NDTMethod" EnableCheckBoxSelect="true" AllowPaging="true" PageSize="15" AllowSorting="true" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" OnRowDoubleClick="Grid1_RowDoubleClick" runat="server">
                    <Columns>
                        <f:RenderField ColumnID="BatchCode" DataField="BatchCode" HeaderText="BatchCode" Width="100px" />
                        <f:RenderField ColumnID="BatchId" DataField="BatchId" HeaderText="BatchId" Hidden="true" />
                        <f:RenderField ColumnID="CH_NDTMethod" DataField="CH_NDTMethod" HeaderText="检测方法" Width="100px" />
                        <f:RenderField ColumnID="DESC" DataField="DESC" HeaderText="DESC" Width="100px" />
                        <f:RenderField ColumnID="ISO_ID" DataField="ISO_ID" HeaderText="ISO_ID" Hidden="true" />
                        <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" HeaderText="管线号" Width="100px" />
                        <f:RenderField ColumnID="Number" DataField="Number" HeaderText="Number" Width="100px" />
                        <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" HeaderText="ProjectCode" Width="100px" />
                        <f:RenderField ColumnID="ProjectId" DataField="ProjectId" HeaderText="ProjectId" Hidden="true" />
                        <f:RenderField ColumnID="UnitName" DataField="UnitName" HeaderText="UnitName" Width="100px" />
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
