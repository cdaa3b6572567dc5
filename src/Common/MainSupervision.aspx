<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MainSupervision.aspx.cs" Inherits="FineUIPro.Web.common.MainSupervision" %>

<%@ Register Assembly="System.Web.DataVisualization" Namespace="System.Web.UI.DataVisualization.Charting" TagPrefix="asp" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>首页</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox">
            <Items>
                <f:Panel ID="Panel2" runat="server" ShowBorder="false" ShowHeader="false" Layout="HBox">
                    <Items>
                        <f:Panel ID="Panel5" runat="server" BoxFlex="1" ShowHeader="false">
                            <Toolbars>
                                <f:Toolbar ID="Toolbar2" runat="server" Position="Top">
                                    <Items>
                                        <f:ToolbarText runat="server" Text="焊接工作量（达因）" />
                                    </Items>
                                </f:Toolbar>
                            </Toolbars>
                            <Items>
                                <f:ContentPanel runat="server" ShowBorder="false" ShowHeader="false">
                                    <asp:Chart ID="Chart1" runat="server" Width="500px" Height="260px" />
                                </f:ContentPanel>
                            </Items>
                        </f:Panel>
                        <f:Panel ID="Panel6" runat="server" BoxFlex="1" ShowHeader="false">
                            <Toolbars>
                                <f:Toolbar ID="Toolbar4" runat="server" Position="Top">
                                    <Items>
                                        <f:ToolbarText runat="server" Text="射线检测工作量（焊口）" />
                                    </Items>
                                </f:Toolbar>
                            </Toolbars>
                            <Items>
                                <f:ContentPanel ID="cpArea1" runat="server" ShowBorder="false" ShowHeader="false">
                                    <asp:Chart ID="Chart2" runat="server" Width="500px" Height="260px" />
                                </f:ContentPanel>
                            </Items>
                        </f:Panel>
                    </Items>
                </f:Panel>
                <f:Panel ID="Panel3" runat="server" ShowBorder="false" ShowHeader="false" Layout="HBox">
                    <Items>
                        <f:Panel ID="Panel7" runat="server" BoxFlex="1" ShowHeader="false" Layout="Fit">
                            <Toolbars>
                                <f:Toolbar ID="Toolbar1" runat="server" Position="Top">
                                    <Items>
                                        <f:Label ID="Label2" runat="server" Text="未委托焊口" />
                                    </Items>
                                </f:Toolbar>
                            </Toolbars>
                            <Items>
                                <f:Grid ID="gvPointNoTrust" runat="server" ShowHeader="false" ShowBorder="false"
                                    AllowPaging="true" IsDatabasePaging="true" PageSize="10" OnPageIndexChange="gvPointNoTrust_PageIndexChange">
                                    <Columns>
                                        <f:BoundField DataField="PointNoTrust" HeaderText="批号 | 管线号 | 焊口号 | 点口日期" ExpandUnusedSpace="true" />
                                    </Columns>
                                    <PageItems>
                                        <f:ToolbarSeparator ID="ToolbarSeparator2" runat="server" />
                                        <f:ToolbarText ID="ToolbarText2" runat="server" Text="每页记录数：" />
                                        <f:DropDownList ID="drpPageSize" runat="server" Width="80px" AutoPostBack="true" OnSelectedIndexChanged="drpPageSize_SelectedIndexChanged">
                                            <f:ListItem Text="10" Value="10" />
                                            <f:ListItem Text="15" Value="15" />
                                            <f:ListItem Text="20" Value="20" />
                                            <f:ListItem Text="25" Value="25" />
                                        </f:DropDownList>
                                    </PageItems>
                                </f:Grid>
                            </Items>
                        </f:Panel>
                        <f:Panel ID="Panel8" runat="server" BoxFlex="1" ShowHeader="false" Layout="Fit">
                            <Toolbars>
                                <f:Toolbar ID="Toolbar6" runat="server" Position="Top">
                                    <Items>
                                        <f:Label ID="Label4" runat="server" Text="已委托未检测焊口" />
                                    </Items>
                                </f:Toolbar>
                            </Toolbars>
                            <Items>
                                <f:Grid ID="gvTrustNoCheck" runat="server" ShowHeader="false" ShowBorder="false"
                                    AllowPaging="true" IsDatabasePaging="true" PageSize="10" OnPageIndexChange="gvTrustNoCheck_PageIndexChange">
                                    <Columns>
                                        <f:BoundField DataField="TrustNoCheck" HeaderText="委托单号 检测类型 管线号 焊口号" ExpandUnusedSpace="true" />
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
                <f:Panel ID="Panel4" runat="server" ShowBorder="false" ShowHeader="false" Layout="HBox">
                    <Items>
                        <f:Panel ID="Panel9" runat="server" BoxFlex="1" ShowHeader="false" Layout="Fit">
                            <Toolbars>
                                <f:Toolbar ID="Toolbar3" runat="server" Position="Top">
                                    <Items>
                                        <f:Label ID="Label1" runat="server" Text="已检测未审核" />
                                    </Items>
                                </f:Toolbar>
                            </Toolbars>
                            <Items>
                                <f:Grid ID="gvCheckNoAudit" runat="server" ShowHeader="false" ShowBorder="false">
                                    <Columns>
                                        <f:BoundField DataField="CheckNoAudit" HeaderText="检测单号 管线号 焊口号" ExpandUnusedSpace="true" />
                                    </Columns>
                                </f:Grid>
                            </Items>
                        </f:Panel>
                        <f:Panel ID="Panel10" runat="server" BoxFlex="1" ShowHeader="false" Layout="Fit">
                            <Toolbars>
                                <f:Toolbar ID="Toolbar5" runat="server" Position="Top">
                                    <Items>
                                        <f:Label ID="Label3" runat="server" Text="通知" />
                                    </Items>
                                </f:Toolbar>
                            </Toolbars>
                            <Items>
                                <f:Grid ID="Grid2" runat="server" ShowHeader="false" ShowBorder="false">
                                    <Columns>
                                        <f:RowNumberField />
                                    </Columns>
                                </f:Grid>
                            </Items>
                        </f:Panel>
                    </Items>
                </f:Panel>
            </Items>
        </f:Panel>
    </form>
</body>
</html>
