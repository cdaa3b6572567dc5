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
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="HBox" BodyPadding="5px">
            <Items>
                <f:Panel ID="panelLeftRegion" runat="server" Title="施工号" ShowHeader="true" ShowBorder="true" Width="260px" MarginRight="5px">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar4" Position="Top" runat="server">
                            <Items>
                                <f:DropDownList ID="drpProjectId" Label="施工号" LabelWidth="60px" Width="240px" AutoPostBack="true" OnSelectedIndexChanged="drpProjectId_SelectedIndexChanged" runat="server" />
                            </Items>
                        </f:Toolbar>
                        <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                            <Items>
                                <f:DropDownList ID="drpUnit" Label="单位" LabelWidth="60px" Width="240px" AutoPostBack="true" OnSelectedIndexChanged="drpUnit_OnSelectedIndexChanged" runat="server" />
                            </Items>
                        </f:Toolbar>
                        <f:Toolbar ID="Toolbar3" Position="Top" runat="server">
                            <Items>
                                <f:TextBox ID="txtTeamGroup" Label="班组" LabelWidth="60px" Width="240px" runat="server" />
                            </Items>
                        </f:Toolbar>
                        <f:Toolbar ID="Toolbar5" Position="Top" runat="server">
                            <Items>
                                <f:DatePicker ID="txtStarTime" Label="开始日期" LabelWidth="60px" Width="240px" runat="server" />
                            </Items>
                        </f:Toolbar>
                        <f:Toolbar ID="Toolbar6" Position="Top" runat="server">
                            <Items>
                                <f:DatePicker ID="txtEndTime" Label="结束日期" LabelWidth="60px" Width="180px" runat="server" />
                                <f:Button ID="btnTreeSearch" Text="查询" Icon="Find" OnClick="btnTreeSearch_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Items>
                        <f:Tree ID="tvControlItem" runat="server" ShowHeader="false" ShowBorder="false" OnNodeCommand="tvControlItem_NodeCommand" />
                    </Items>
                </f:Panel>
                <f:Panel ID="panelCenterRegion" runat="server" ShowBorder="false" ShowHeader="false" BoxFlex="1" Layout="Fit">
                    <Items>
                        <f:Grid ID="Grid1" runat="server" Title="发放回收记录" ShowHeader="true" ShowBorder="true" DataKeyNames="UsingMatId" DataIDField="UsingMatId"
                            EnableCheckBoxSelect="true" EnableMultiSelect="true" EnableSummary="true" SummaryPosition="Bottom" OnFilterChange="Grid1_FilterChange"
                            AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange" AllowSorting="true" OnSort="Grid1_Sort">
                            <Toolbars>
                                <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                                    <Items>
                                        <f:DropDownList ID="drpStoreMan" Label="保管员" LabelWidth="60px" Width="200px" runat="server" />
                                        <f:DropDownList ID="drpWeldType" Label="焊材类型" LabelWidth="70px" Width="200px" runat="server" />
                                        <f:TextBox ID="txtWeldName" Label="焊材名称" LabelWidth="70px" Width="200px" runat="server" />
                                        <f:Button ID="btnSearch" Text="查询" Icon="Find" OnClick="btnSearch_Click" runat="server" />
                                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                        <f:Button ID="btnOut" Text="导出" Icon="FolderUp" EnableAjax="false" DisableControlBeforePostBack="false" OnClick="btnOut_Click" runat="server" />
                                        <f:Button ID="btnPrint" Text="打印" Icon="Printer" OnClick="btnPrint_Click" runat="server" />
                                        <f:Button ID="btnPrint2" Text="打印(按日期)" Icon="Printer" OnClick="btnPrint2_Click" runat="server" />
                                    </Items>
                                </f:Toolbar>
                            </Toolbars>
                            <Columns>
                                <f:RowNumberField />
                                <f:RenderField ColumnID="UsePosition" DataField="UsePosition" HeaderText="使用位置" Width="100px" />
                                <f:RenderField ColumnID="TeamGroupName" DataField="TeamGroupName" HeaderText="班组" Width="100px" />
                                <f:RenderField ColumnID="UsingManName" DataField="UsingManName" HeaderText="领料人" Width="100px" />
                                <f:RenderField ColumnID="UsingDate" DataField="UsingDate" HeaderText="领用时间" Width="100px" Renderer="Date" RendererArgument="yyyy-MM-dd HH:mm" />
                                <f:RenderField ColumnID="Amount" DataField="Amount" HeaderText="领用数量" Width="100px" />
                                <f:RenderField ColumnID="StoreName" DataField="StoreName" HeaderText="保管员" Width="100px" />
                                <f:GroupField ID="GroupField2" HeaderText="焊材" runat="server">
                                    <Columns>
                                        <f:RenderField ColumnID="WeldTypeName" DataField="WeldTypeName" HeaderText="焊材类型" Width="100px" />
                                        <f:RenderField ColumnID="WeldName" DataField="WeldName" HeaderText="焊材名称" Width="100px" />
                                        <f:RenderField ColumnID="WeldSpec" DataField="WeldSpec" HeaderText="规格" Width="100px" />
                                        <f:RenderField ColumnID="Warrantybook" DataField="Warrantybook" HeaderText="质保书编号" Width="100px" />
                                        <f:RenderField ColumnID="Number" DataField="Number" HeaderText="自编号" Width="100px" />
                                    </Columns>
                                </f:GroupField>
                                <f:GroupField ID="GroupField1" HeaderText="回收" runat="server">
                                    <Columns>
                                        <f:RenderField ColumnID="RecycleDate" DataField="RecycleDate" HeaderText="退回时间" Width="100px" Renderer="Date" RendererArgument="yyyy-MM-dd HH:mm" />
                                        <f:RenderField ColumnID="RecycleAmount" DataField="RecycleAmount" HeaderText="退回数量" Width="100px" />
                                        <f:RenderField ColumnID="MatTopAmount" DataField="MatTopAmount" HeaderText="焊条头数量" Width="100px" />
                                    </Columns>
                                </f:GroupField>
                            </Columns>
                            <PageItems>
                                <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                                <f:ToolbarText ID="ToolbarText1" Text="每页记录数：" runat="server" />
                                <f:DropDownList ID="ddlPageSize" Width="80px" AutoPostBack="true" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" runat="server">
                                    <f:ListItem Text="10" Value="10" />
                                    <f:ListItem Text="15" Value="15" />
                                    <f:ListItem Text="20" Value="20" />
                                    <f:ListItem Text="50" Value="50" />
                                </f:DropDownList>
                            </PageItems>
                        </f:Grid>
                    </Items>
                </f:Panel>
            </Items>
        </f:Panel>
            <f:Window ID="Window1" Title="" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Top" IsModal="true" Width="1000px" Height="600px" runat="server" />
    </form>
</body>
</html>
