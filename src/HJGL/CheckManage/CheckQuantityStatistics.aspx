<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CheckQuantityStatistics.aspx.cs" Inherits="FineUIPro.Web.HJGL.CheckManage.CheckQuantityStatistics" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>CheckQuantityStatistics</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
            <Items>
                <f:DropDownList ID="drpProjectId" Label="drpProjectId" OnSelectedIndexChanged="drpProjectId_SelectedIndexChanged" AutoPostBack="true" runat="server" />
                <f:Tree ID="tvControlItem" ShowHeader="false" ShowBorder="true" OnNodeCommand="tvControlItem_NodeCommand" OnNodeExpand="tvControlItem_NodeExpand" runat="server" />
                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                <f:Button ID="btnOut" Text="btnOut" OnClick="btnOut_Click" runat="server" />
                <f:Label ID="txtWorkAreaCode" Label="txtWorkAreaCode" runat="server" />
                <f:Label ID="txtTestCategoryNumber" Label="txtTestCategoryNumber" runat="server" />
                <f:Label ID="txtAcceptanceCriteria" Label="txtAcceptanceCriteria" runat="server" />
                <f:Label ID="txtTestingStandard" Label="txtTestingStandard" runat="server" />
                <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="ID" DataIDField="ID" EnableCheckBoxSelect="true" AllowPaging="true" PageSize="15" AllowSorting="true" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" runat="server">
                    <Columns>
                        <f:RenderField ColumnID="ID" DataField="ID" HeaderText="ID" Width="100px" />
                        <f:RenderField ColumnID="Node" DataField="Node" HeaderText="Node" Width="100px" />
                        <f:RenderField ColumnID="node" DataField="node" HeaderText="node" Width="100px" />
                        <f:RenderField ColumnID="null" DataField="null" HeaderText="null" Width="100px" />
                        <f:RenderField ColumnID="references" DataField="references" HeaderText="references" Width="100px" />
                        <f:RenderField ColumnID="sender" DataField="sender" HeaderText="sender" Width="100px" />
                        <f:RenderField ColumnID="twice" DataField="twice" HeaderText="twice" Width="100px" />
                    </Columns>
                </f:Grid>
                <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                <f:ToolbarText ID="ToolbarText1" runat="server" />
                <f:DropDownList ID="ddlPageSize" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" AutoPostBack="true" runat="server"><f:ListItem Text="10" Value="10" /><f:ListItem Text="15" Value="15" /><f:ListItem Text="20" Value="20" /><f:ListItem Text="50" Value="50" /></f:DropDownList>
            </Items>
        </f:Panel>

    </form>
</body>
</html>
