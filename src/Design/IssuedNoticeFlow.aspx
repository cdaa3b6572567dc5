<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="IssuedNoticeFlow.aspx.cs" Inherits="FineUIPro.Web.Design.IssuedNoticeFlow" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>IssuedNoticeFlow</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px" AutoScroll="true">
            <Items>
                <f:Grid ID="Grid1" runat="server" ShowHeader="false" ShowBorder="true" EnableCheckBoxSelect="true" DataKeyNames="NoticeFlowId" DataIDField="NoticeFlowId" AllowSorting="true" OnSort="Grid1_Sort">
                <Toolbars><f:Toolbar ID="Toolbar1" Position="Top" runat="server"><Items><f:Label ID="lbMutualIssuedNo" runat="server" /></Items></f:Toolbar></Toolbars>
                <Columns>
                <f:RenderField ColumnID="SubmitStep" DataField="SubmitStep" HeaderText="Step" Width="130px" />
                <f:RenderField ColumnID="SubmitMan" DataField="SubmitMan" HeaderText="Person" Width="110px" />
                <f:RenderField ColumnID="HandleState" DataField="HandleState" HeaderText="State" Width="90px" />
                <f:RenderField ColumnID="HandleIdea" DataField="HandleIdea" HeaderText="Opinion" Width="240px" />
                <f:RenderField ColumnID="SubmitDate" DataField="SubmitDate" HeaderText="Date" Width="150px" />
                </Columns>
                </f:Grid>
            </Items>
        </f:Panel>
    </form>
</body>
</html>
