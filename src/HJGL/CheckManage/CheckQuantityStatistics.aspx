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
                <f:DropDownList ID="drpProjectId" Label="项目" OnSelectedIndexChanged="drpProjectId_SelectedIndexChanged" AutoPostBack="true" runat="server" />
                <f:Tree ID="tvControlItem" ShowHeader="false" ShowBorder="true" OnNodeCommand="tvControlItem_NodeCommand" OnNodeExpand="tvControlItem_NodeExpand" runat="server" />
                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                <f:Button ID="btnOut" Text="导出" OnClick="btnOut_Click" runat="server" />
                <f:Label ID="txtWorkAreaCode" Label="区域编号" runat="server" />
                <f:Label ID="txtTestCategoryNumber" Label="检测类别序号" runat="server" />
                <f:Label ID="txtAcceptanceCriteria" Label="验收标准" runat="server" />
                <f:Label ID="txtTestingStandard" Label="检测标准" runat="server" />
                <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="ISO_ID" DataIDField="ISO_ID" AllowPaging="true" PageSize="15" AllowSorting="true" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" runat="server">
                    <Columns>
                        <f:RenderField ColumnID="IsoNo" DataField="IsoNo" HeaderText="管线号" Width="150px" />
                        <f:RenderField ColumnID="JointNum" DataField="JointNum" HeaderText="焊口数" Width="90px" />
                        <f:RenderField ColumnID="TrustNum" DataField="TrustNum" HeaderText="委托数" Width="90px" />
                        <f:RenderField ColumnID="PassNum" DataField="PassNum" HeaderText="合格数" Width="90px" />
                        <f:RenderField ColumnID="FailNum" DataField="FailNum" HeaderText="不合格数" Width="90px" />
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
