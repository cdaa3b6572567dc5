<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TestPackageManage.aspx.cs" Inherits="FineUIPro.Web.HJGL.TestPackageManage.TestPackageManage" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>TestPackageManage</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
            <Items>
                <f:Tree ID="tvControlItem" ShowHeader="false" ShowBorder="true" OnNodeExpand="tvControlItem_NodeExpand" runat="server" />
                <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="BatchId" DataIDField="BatchId" EnableCheckBoxSelect="true" AllowPaging="true" PageSize="15" AllowSorting="true" OnSort="Grid1_Sort" runat="server">
                    <Columns>
                        <f:RenderField ColumnID="AskCompleteDate" DataField="AskCompleteDate" HeaderText="AskCompleteDate" Width="100px" />
                        <f:RenderField ColumnID="BatchCode" DataField="BatchCode" HeaderText="BatchCode" Width="100px" />
                        <f:RenderField ColumnID="BatchId" DataField="BatchId" HeaderText="BatchId" Width="100px" />
                        <f:RenderField ColumnID="ISO_ID" DataField="ISO_ID" HeaderText="ISO_ID" Hidden="true" Width="100px" />
                        <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" HeaderText="管线号" Width="100px" />
                        <f:RenderField ColumnID="JOTY_Name" DataField="JOTY_Name" HeaderText="焊缝类型" Width="100px" />
                        <f:RenderField ColumnID="NDTR_Name" DataField="NDTR_Name" HeaderText="检测比例" Width="100px" />
                        <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" HeaderText="ProjectCode" Width="100px" />
                        <f:RenderField ColumnID="ReportFeedback" DataField="ReportFeedback" HeaderText="ReportFeedback" Width="100px" />
                        <f:RenderField ColumnID="SubmitAskDate" DataField="SubmitAskDate" HeaderText="SubmitAskDate" Width="100px" />
                    </Columns>
                </f:Grid>
                <f:Grid ID="Grid2" ShowBorder="true" ShowHeader="false" DataKeyNames="BatchId" DataIDField="BatchId" EnableCheckBoxSelect="true" AllowPaging="true" PageSize="15" AllowSorting="true" OnSort="Grid2_Sort" runat="server">
                    <Columns>
                        <f:RenderField ColumnID="AskCompleteDate" DataField="AskCompleteDate" HeaderText="AskCompleteDate" Width="100px" />
                        <f:RenderField ColumnID="BatchCode" DataField="BatchCode" HeaderText="BatchCode" Width="100px" />
                        <f:RenderField ColumnID="BatchId" DataField="BatchId" HeaderText="BatchId" Width="100px" />
                        <f:RenderField ColumnID="ISO_ID" DataField="ISO_ID" HeaderText="ISO_ID" Hidden="true" Width="100px" />
                        <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" HeaderText="管线号" Width="100px" />
                        <f:RenderField ColumnID="JOTY_Name" DataField="JOTY_Name" HeaderText="焊缝类型" Width="100px" />
                        <f:RenderField ColumnID="NDTR_Name" DataField="NDTR_Name" HeaderText="检测比例" Width="100px" />
                        <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" HeaderText="ProjectCode" Width="100px" />
                        <f:RenderField ColumnID="ReportFeedback" DataField="ReportFeedback" HeaderText="ReportFeedback" Width="100px" />
                        <f:RenderField ColumnID="SubmitAskDate" DataField="SubmitAskDate" HeaderText="SubmitAskDate" Width="100px" />
                    </Columns>
                </f:Grid>
            </Items>
        </f:Panel>
        <f:Window ID="Window1" Title="Window1" Hidden="true" EnableIFrame="true" IsModal="true" Width="900px" Height="560px" OnClose="Window1_Close" runat="server" />
    </form>
</body>
</html>
