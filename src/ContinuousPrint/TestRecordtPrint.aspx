<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TestRecordtPrint.aspx.cs" Inherits="FineUIPro.Web.ContinuousPrint.TestRecordtPrint" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>检测记录打印</title>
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
                        <f:Grid ID="Grid2" runat="server" Title="检测记录" EnableCheckBoxSelect="true" EnableMultiSelect="true" KeepCurrentSelection="true"
                            AllowSorting="true" OnSort="Grid2_Sort">
                            <Toolbars>
                                <f:Toolbar ID="Toolbar3" Position="Top" runat="server">
                                    <Items>
                                        <f:DropDownList ID="drpNDT" runat="server" Label="检测方法" LabelWidth="80px" Width="240px" EnableMultiSelect="true" AutoPostBack="true" OnSelectedIndexChanged="Text_TextChanged" />
                                        <f:DropDownList ID="drpIsPrint" runat="server" Label="已打印" LabelWidth="70px" Width="180px" AutoPostBack="true" OnSelectedIndexChanged="drpIsPrint_SelectedIndexChanged" />
                                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                        <f:Button ID="btnPrint" Text="打印" Icon="Printer" runat="server" EnableAjax="false" DisableControlBeforePostBack="false" OnClick="btnPrint_Click" />
                                    </Items>
                                </f:Toolbar>
                            </Toolbars>
                            <Columns>
                                <f:RenderField ColumnID="CH_TrustCode" DataField="CH_TrustCode" SortField="CH_TrustCode" HeaderText="委托单号" Width="150px" />
                                <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" SortField="ISO_IsoNo" HeaderText="管线号" Width="140px" />
                                <f:RenderField ColumnID="NDT_Code" DataField="NDT_Code" SortField="NDT_Code" HeaderText="检测方法" Width="70px" />
                                <f:RenderField ColumnID="JOT_JointDesc" DataField="JOT_JointDesc" SortField="JOT_JointDesc" HeaderText="规格" Width="100px" />
                                <f:RenderField ColumnID="WME_Name" DataField="WME_Name" SortField="WME_Name" HeaderText="焊接方法" Width="90px" />
                                <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" SortField="JOT_JointNo" HeaderText="焊口号" Width="160px" />
                                <f:RenderField ColumnID="Record_Printer" DataField="Record_Printer" SortField="Record_Printer" HeaderText="打印人" Width="80px" />
                                <f:RenderField ColumnID="Record_PrintDate" DataField="Record_PrintDate" SortField="Record_PrintDate" HeaderText="打印日期" Width="100px" />
                                <f:TemplateField ColumnID="Hidden" HeaderText="" Width="10px">
                                    <ItemTemplate>
                                        <asp:Label ID="lblContractor" runat="server" />
                                        <asp:HiddenField ID="hidCH_TrustID" runat="server" Value='<%# Eval("CH_TrustID") %>' />
                                        <asp:HiddenField ID="hidJOT_JointDesc" runat="server" Value='<%# Eval("JOT_JointDesc") %>' />
                                        <asp:HiddenField ID="hidISO_ID" runat="server" Value='<%# Eval("ISO_ID") %>' />
                                        <asp:HiddenField ID="hidCH_NDTMethod" runat="server" Value='<%# Eval("CH_NDTMethod") %>' />
                                        <asp:HiddenField ID="hidNDT_Code" runat="server" Value='<%# Eval("NDT_Code") %>' />
                                        <asp:HiddenField ID="hidSTE_ID" runat="server" Value='<%# Eval("STE_ID") %>' />
                                        <asp:HiddenField ID="hidSTE_ID2" runat="server" Value='<%# Eval("STE_ID2") %>' />
                                        <asp:HiddenField ID="hidWME_ID" runat="server" Value='<%# Eval("WME_ID") %>' />
                                        <asp:HiddenField ID="hidWME_Name" runat="server" Value='<%# Eval("WME_Name") %>' />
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
