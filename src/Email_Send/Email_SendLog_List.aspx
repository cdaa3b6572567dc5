<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Email_SendLog_List.aspx.cs" Inherits="FineUIPro.Web.Email_Send.Email_SendLog_List" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>Email send log</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="Fit" BodyPadding="5px">
            <Items>
                <f:Grid ID="Grid1" runat="server" Title="Email send log" ShowHeader="true" ShowBorder="true"
                    DataKeyNames="EmailId" DataIDField="EmailId" EnableFilter="true" OnFilterChange="Grid1_FilterChange"
                    AllowSorting="true" SortField="CreateTime" SortDirection="DESC" OnSort="Grid1_Sort"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange">
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="EmailTile" DataField="EmailTile" SortField="EmailTile" HeaderText="Subject" Width="220px" />
                        <f:RenderField ColumnID="EmailURL" DataField="EmailURL" SortField="EmailURL" HeaderText="Receiver" Width="180px" />
                        <f:RenderField ColumnID="EmailStatus" DataField="EmailStatus" SortField="EmailStatus" HeaderText="Status" Width="90px" />
                        <f:RenderField ColumnID="CreateTime" DataField="CreateTime" SortField="CreateTime" HeaderText="Sent" Width="150px" />
                        <f:RenderField ColumnID="CreateName" DataField="CreateName" HeaderText="Sent by" Width="80px" />
                        <f:RenderField ColumnID="EmailContent" DataField="EmailContent" HeaderText="Content" ExpandUnusedSpace="true" />
                    </Columns>
                    <PageItems>
                        <f:DropDownList ID="DropDownList4" Hidden="true" runat="server" />
                        <f:DatePicker ID="DatePicker2" Hidden="true" runat="server" />
                        <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                        <f:ToolbarText ID="ToolbarText1" runat="server" Text="Records per page:" />
                        <f:DropDownList ID="ddlPageSize" Width="80px" AutoPostBack="true" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" runat="server">
                            <f:ListItem Text="10" Value="10" />
                            <f:ListItem Text="15" Value="15" Selected="true" />
                            <f:ListItem Text="20" Value="20" />
                            <f:ListItem Text="50" Value="50" />
                        </f:DropDownList>
                    </PageItems>
                </f:Grid>
            </Items>
        </f:Panel>
        <asp:Label ID="Label1" runat="server" Visible="false" />
    </form>
</body>
</html>
