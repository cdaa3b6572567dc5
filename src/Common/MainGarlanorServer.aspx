<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MainGarlanorServer.aspx.cs" Inherits="FineUIPro.Web.common.MainGarlanorServer" %>

<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>项目</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel2" runat="server" />
        <f:Panel ID="Panel2" runat="server" ShowBorder="false" ShowHeader="false" Layout="Region">
            <Items>
                <f:Panel ID="Panel1" runat="server" RegionPosition="Center" ShowBorder="false" ShowHeader="false" Layout="Fit">
                    <Items>
                        <f:Panel ID="Panel3" runat="server" Title="项目" Layout="Fit">
                            <Toolbars>
                                <f:Toolbar ID="Toolbar2" runat="server" Position="Top">
                                    <Items>
                                        <f:TextBox ID="txtProjectCode" runat="server" Label="项目号" LabelWidth="70px" EmptyText="按项目号查询" />
                                        <f:TextBox ID="txtProjectName" runat="server" Label="项目名称" LabelWidth="80px" EmptyText="按项目名称查询" />
                                        <f:Button ID="btnSelect" runat="server" Text="查询" Icon="SystemSearch" OnClick="btnSelect_Click" />
                                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                    </Items>
                                </f:Toolbar>
                            </Toolbars>
                            <Items>
                                <f:Grid ID="GridProject" runat="server" ShowHeader="false" ShowBorder="false" DataKeyNames="ProjectId"
                                    AllowPaging="true" IsDatabasePaging="true" PageSize="10"
                                    OnPageIndexChange="GridProject_PageIndexChange" OnRowCommand="GridProject_RowCommand">
                                    <Columns>
                                        <f:RowNumberField EnablePagingNumber="true" />
                                        <f:LinkButtonField HeaderText="项目号" DataTextField="ProjectCode" CommandName="project" Width="150px" />
                                        <f:LinkButtonField HeaderText="项目名称" DataTextField="ProjectName" CommandName="project" ExpandUnusedSpace="true" />
                                    </Columns>
                                    <PageItems>
                                        <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                                        <f:ToolbarText ID="ToolbarText1" runat="server" Text="每页记录数：" />
                                        <f:DropDownList ID="ddlPageSize" runat="server" Width="80px" AutoPostBack="true" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged">
                                            <f:ListItem Text="10" Value="10" />
                                            <f:ListItem Text="15" Value="15" />
                                            <f:ListItem Text="20" Value="20" />
                                            <f:ListItem Text="25" Value="25" />
                                        </f:DropDownList>
                                    </PageItems>
                                </f:Grid>
                            </Items>
                        </f:Panel>
                    </Items>
                </f:Panel>
                <f:Panel ID="Panel4" runat="server" RegionPosition="Right" Width="320px" ShowBorder="false" ShowHeader="false" Layout="VBox">
                    <Items>
                        <f:Panel ID="Panel5" runat="server" ShowBorder="false" ShowHeader="false">
                            <Items>
                                <f:Panel ID="Panel7" runat="server" Title="说明" BodyPadding="5">
                                    <Items>
                                        <f:Label ID="Label4" runat="server" Text="点击项目号或项目名称进入该项目。" />
                                    </Items>
                                </f:Panel>
                            </Items>
                        </f:Panel>
                        <f:Panel ID="Panel8" runat="server" Title="通知" BodyPadding="5">
                            <Items>
                                <f:Label ID="Label5" runat="server" Text="" />
                            </Items>
                        </f:Panel>
                    </Items>
                </f:Panel>
            </Items>
        </f:Panel>
    </form>
</body>
</html>
