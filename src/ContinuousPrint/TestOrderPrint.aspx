<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TestOrderPrint.aspx.cs" Inherits="FineUIPro.Web.ContinuousPrint.TestOrderPrint" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>检测委托单打印</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel2" runat="server" />
        <f:Panel ID="Panel2" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:Panel ID="panelTopRegion" runat="server" ShowBorder="false" ShowHeader="false">
                    <Items>
                        <f:Grid ID="Grid1" runat="server" Title="项目" DataKeyNames="ProjectId" DataIDField="ProjectId"
                            EnableRowClickEvent="true" OnRowClick="Grid1_RowClick"
                            AllowPaging="true" PageSize="10" OnPageIndexChange="Grid1_PageIndexChange" AllowSorting="true" SortField="ProjectCode" OnSort="Grid1_Sort">
                            <Toolbars>
                                <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                                    <Items>
                                        <f:TextBox ID="txtProjectCode" runat="server" Label="项目号" LabelWidth="70px" Width="240px" />
                                        <f:Button ID="btnSubmit" Text="查询" Icon="SystemSearch" runat="server" OnClick="btnSubmit_Click" />
                                    </Items>
                                </f:Toolbar>
                            </Toolbars>
                            <Columns>
                                <f:RowNumberField />
                                <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" SortField="ProjectCode" HeaderText="项目号" Width="140px" />
                                <f:RenderField ColumnID="ProjectName" DataField="ProjectName" HeaderText="项目名称" Width="240px" />
                                <f:RenderField ColumnID="StartDate" DataField="StartDate" HeaderText="开工日期" Width="100px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                            </Columns>
                            <PageItems>
                                <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                                <f:ToolbarText ID="ToolbarText1" runat="server" Text="每页记录数：" />
                                <f:DropDownList ID="ddlPageSize" Width="80px" AutoPostBack="true" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" runat="server">
                                    <f:ListItem Text="10" Value="10" />
                                    <f:ListItem Text="15" Value="15" />
                                    <f:ListItem Text="20" Value="20" />
                                </f:DropDownList>
                            </PageItems>
                        </f:Grid>
                    </Items>
                </f:Panel>
                <f:Panel ID="panelBottomRegion" runat="server" ShowBorder="false" ShowHeader="false">
                    <Items>
                        <f:Grid ID="Grid2" runat="server" Title="检测委托单" EnableCheckBoxSelect="true" EnableMultiSelect="true" KeepCurrentSelection="true"
                            AllowSorting="true" OnSort="Grid2_Sort">
                            <Toolbars>
                                <f:Toolbar ID="Toolbar3" Position="Top" runat="server">
                                    <Items>
                                        <f:DropDownList ID="drpIsPrint" runat="server" Label="已打印" LabelWidth="70px" Width="180px" AutoPostBack="true" OnSelectedIndexChanged="drpIsPrint_SelectedIndexChanged" />
                                        <f:Button ID="btnPrint" Text="打印" Icon="Printer" runat="server" EnableAjax="false" DisableControlBeforePostBack="false" OnClick="btnPrint_Click" />
                                    </Items>
                                </f:Toolbar>
                            </Toolbars>
                            <Columns>
                                <f:RenderField ColumnID="CH_TrustCode" DataField="CH_TrustCode" SortField="CH_TrustCode" HeaderText="委托单号" Width="160px" />
                                <f:RenderField ColumnID="CH_TrustDate" DataField="CH_TrustDate" SortField="CH_TrustDate" HeaderText="委托日期" Width="100px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                                <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" SortField="ProjectCode" HeaderText="项目号" Width="110px" />
                                <f:RenderField ColumnID="CH_Printer" DataField="CH_Printer" SortField="CH_Printer" HeaderText="打印人" Width="90px" />
                                <f:RenderField ColumnID="CH_PrintDate" DataField="CH_PrintDate" SortField="CH_PrintDate" HeaderText="打印日期" Width="100px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                                <f:TemplateField ColumnID="Hidden" HeaderText="" Width="10px">
                                    <ItemTemplate>
                                        <asp:Label ID="lblContractor" runat="server" />
                                        <asp:HiddenField ID="hidCH_TrustID" runat="server" Value='<%# Eval("CH_TrustID") %>' />
                                        <asp:HiddenField ID="hidProjectName" runat="server" Value='<%# Eval("ProjectName") %>' />
                                    </ItemTemplate>
                                </f:TemplateField>
                            </Columns>
                        </f:Grid>
                    </Items>
                </f:Panel>
            </Items>
        </f:Panel>
        <f:Window ID="Window1" Title="打印" Hidden="true" EnableIFrame="true" runat="server" IsModal="true" Width="900px" Height="500px" OnClose="Window1_Close"></f:Window>
        <asp:Label ID="Label1" runat="server" />
    </form>
</body>
</html>
