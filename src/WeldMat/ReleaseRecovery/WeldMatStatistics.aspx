<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WeldMatStatistics.aspx.cs" Inherits="FineUIPro.Web.WeldMat.ReleaseRecovery.WeldMatStatistics" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>焊材统计</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="HBox" BodyPadding="5px">
            <Items>
                <f:Panel ID="panelLeftRegion" runat="server" Title="施工号" ShowHeader="true" ShowBorder="true" Width="240px" MarginRight="5px">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar4" Position="Top" runat="server">
                            <Items>
                                <f:DropDownList ID="drpProjectId" Label="施工号" LabelWidth="60px" Width="220px" AutoPostBack="true" OnSelectedIndexChanged="drpProjectId_SelectedIndexChanged" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Items>
                        <f:Tree ID="tvControlItem" ShowHeader="false" ShowBorder="false" OnNodeCommand="tvControlItem_NodeCommand" runat="server" />
                    </Items>
                </f:Panel>
                <f:Panel ID="Panel2" runat="server" ShowBorder="false" ShowHeader="false" BoxFlex="1" Layout="VBox">
                    <Items>
                        <f:Panel ID="panelTopRegion" runat="server" ShowBorder="false" ShowHeader="false" Layout="Fit">
                            <Items>
                                <f:Grid ID="Grid1" runat="server" Title="焊材统计" ShowHeader="true" ShowBorder="true" DataKeyNames="WeldName,WeldSpec" DataIDField="WeldName"
                                    EnableRowSelectEvent="true" OnRowSelect="Grid1_RowSelect" EnableSummary="true" SummaryPosition="Bottom"
                                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange" AllowSorting="true" OnSort="Grid1_Sort">
                                    <Toolbars>
                                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                                            <Items>
                                                <f:TextBox ID="txtWeldName" Label="焊材名称" LabelWidth="70px" Width="220px" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                                                <f:DatePicker ID="txtStarTime" Label="开始日期" LabelWidth="70px" Width="200px" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                                                <f:DatePicker ID="txtEndTime" Label="结束日期" LabelWidth="70px" Width="200px" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                                <f:Button ID="btnOut" Text="导出" Icon="FolderUp" EnableAjax="false" DisableControlBeforePostBack="false" OnClick="btnOut_Click" runat="server" />
                                            </Items>
                                        </f:Toolbar>
                                    </Toolbars>
                                    <Columns>
                                        <f:RowNumberField />
                                        <f:GroupField ID="GroupField1" HeaderText="焊材" runat="server">
                                            <Columns>
                                                <f:RenderField ColumnID="WeldNameAndSpec" DataField="WeldName" HeaderText="焊材名称" Width="140px" />
                                                <f:RenderField ColumnID="WeldSpec" DataField="WeldSpec" HeaderText="规格" Width="90px" />
                                                <f:RenderField ColumnID="WeldTypeName" DataField="WeldTypeName" HeaderText="焊材类型" Width="90px" />
                                            </Columns>
                                        </f:GroupField>
                                        <f:RenderField ColumnID="Amount" DataField="Amount" HeaderText="领用数量" Width="100px" />
                                        <f:RenderField ColumnID="RecycleAmount" DataField="RecycleAmount" HeaderText="退回数量" Width="100px" />
                                        <f:RenderField ColumnID="MatTopAmount" DataField="MatTopAmount" HeaderText="焊条头数量" Width="100px" />
                                        <f:RenderField ColumnID="UseAmount" DataField="UseAmount" HeaderText="使用数量" Width="100px" />
                                        <f:RenderField ColumnID="WeldUnit" DataField="WeldUnit" HeaderText="单位" Width="60px" />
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
                        <f:Panel ID="panelBottomRegion" runat="server" ShowBorder="false" ShowHeader="false" Layout="Fit">
                            <Items>
                                <f:Grid ID="Grid2" runat="server" Title="班组明细" ShowHeader="true" ShowBorder="true" DataKeyNames="TeamGroupName" DataIDField="TeamGroupName">
                                    <Columns>
                                        <f:RowNumberField />
                                        <f:GroupField ID="GroupField2" HeaderText="班组" runat="server">
                                            <Columns>
                                                <f:RenderField ColumnID="TeamGroupName" DataField="TeamGroupName" HeaderText="班组" Width="110px" />
                                                <f:RenderField ColumnID="UnitName" DataField="UnitName" HeaderText="单位" Width="120px" />
                                            </Columns>
                                        </f:GroupField>
                                        <f:RenderField ColumnID="WeldName" DataField="WeldName" HeaderText="焊材名称" Width="140px" />
                                        <f:RenderField ColumnID="WeldSpec" DataField="WeldSpec" HeaderText="规格" Width="90px" />
                                        <f:RenderField ColumnID="Amount" DataField="Amount" HeaderText="领用数量" Width="100px" />
                                        <f:RenderField ColumnID="RecycleAmount" DataField="RecycleAmount" HeaderText="退回数量" Width="100px" />
                                        <f:RenderField ColumnID="MatTopAmount" DataField="MatTopAmount" HeaderText="焊条头数量" Width="100px" />
                                        <f:RenderField ColumnID="UseAmount" DataField="UseAmount" HeaderText="使用数量" Width="100px" />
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
