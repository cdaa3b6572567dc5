<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ReleaseRecovery.aspx.cs" Inherits="FineUIPro.Web.WeldMat.ReleaseRecovery.ReleaseRecovery" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>ReleaseRecovery</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
            <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox" BodyPadding="5px" >
                <Items>
                    <f:Panel ID="panelLeftRegion" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox" BodyPadding="5px" >
                        <Toolbars>
                            <f:Toolbar ID="Toolbar4" Position="Top" runat="server">
                                <Items>
                                    <f:DropDownList ID="drpProjectId" Label="项目" AutoPostBack="true" OnSelectedIndexChanged="drpProjectId_SelectedIndexChanged" runat="server" />
                                </Items>
                            </f:Toolbar>
                            <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                                <Items>
                                    <f:DropDownList ID="drpUnit" Label="单位" AutoPostBack="true" OnSelectedIndexChanged="drpUnit_OnSelectedIndexChanged" runat="server" />
                                </Items>
                            </f:Toolbar>
                            <f:Toolbar ID="Toolbar3" Position="Top" runat="server">
                                <Items>
                                    <f:TextBox ID="txtTeamGroup" Label="班组" runat="server" />
                                </Items>
                            </f:Toolbar>
                            <f:Toolbar ID="Toolbar5" Position="Top" runat="server">
                                <Items>
                                    <f:DatePicker ID="txtStarTime" Label="开始日期" runat="server" />
                                </Items>
                            </f:Toolbar>
                            <f:Toolbar ID="Toolbar6" Position="Top" runat="server">
                                <Items>
                                    <f:DatePicker ID="txtEndTime" Label="结束日期" runat="server" />
                                    <f:Button ID="btnTreeSearch" Text="查询" OnClick="btnTreeSearch_Click" runat="server" />
                                </Items>
                            </f:Toolbar>
                        </Toolbars>
                        <Items>
                            <f:Tree ID="tvControlItem" runat="server" ShowHeader="false" Width="220px" EnableNodeEvent="true" OnNodeCommand="tvControlItem_NodeCommand" />
                            <f:Panel ID="panelCenterRegion" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox" BodyPadding="5px" >
                                <Items>
                                    <f:Grid ID="Grid1" runat="server" ShowHeader="false" ShowBorder="true" BoxFlex="1" DataKeyNames="Id" DataIDField="Id" EnableCheckBoxSelect="true" EnableMultiSelect="true" OnFilterChange="Grid1_FilterChange" AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange" AllowSorting="true" OnSort="Grid1_Sort">
                                        <Columns>
                                            <f:RowNumberField />
                                        </Columns>
                                        <Toolbars>
                                            <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                                                <Items>
                                                    <f:DropDownList ID="drpStoreMan" Label="保管员" runat="server" />
                                                    <f:DropDownList ID="drpWeldType" Label="焊材类型" runat="server" />
                                                    <f:TextBox ID="txtWeldName" Label="焊材名称" runat="server" />
                                                    <f:Button ID="btnSearch" Text="查询" OnClick="btnSearch_Click" runat="server" />
                                                    <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                                    <f:Button ID="btnOut" Text="导出" OnClick="btnOut_Click" runat="server" />
                                                    <f:Button ID="btnPrint" Text="打印" OnClick="btnPrint_Click" runat="server" />
                                                    <f:Button ID="btnPrint2" Text="打印" OnClick="btnPrint2_Click" runat="server" />
                                                    <f:GroupField ID="GroupField2" runat="server" />
                                                    <f:GroupField ID="GroupField1" runat="server" />
                                                    <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                                                    <f:ToolbarText ID="ToolbarText1" runat="server" />
                                                    <f:DropDownList ID="ddlPageSize" Width="80px" AutoPostBack="true" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" runat="server">
                                                        <f:ListItem Text="10" Value="10" />
                                                        <f:ListItem Text="15" Value="15" />
                                                        <f:ListItem Text="20" Value="20" />
                                                        <f:ListItem Text="50" Value="50" />
                                                    </f:DropDownList>
                                                </Items>
                                            </f:Toolbar>
                                        </Toolbars>
                                    </f:Grid>
                                </Items>
                            </f:Panel>
                        </Items>
                    </f:Panel>
                </Items>
            </f:Panel>
            <f:Window ID="Window1" Title="" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Top" IsModal="true" Width="1000px" Height="600px" runat="server" />
    </form>
</body>
</html>
