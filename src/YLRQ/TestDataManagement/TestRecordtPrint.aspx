<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TestRecordtPrint.aspx.cs" Inherits="FineUIPro.Web.YLRQ.TestDataManagement.TestRecordtPrint" %>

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
                        <f:Grid ID="Grid1" runat="server" Title="项目" DataKeyNames="ProjectId,ProjectId" DataIDField="ProjectId"
                            EnableRowClickEvent="true" OnRowClick="Grid1_RowClick" OnRowDataBound="Grid1_RowDataBound"
                            AllowPaging="true" PageSize="10" OnPageIndexChange="Grid1_PageIndexChange" AllowSorting="true" OnSort="Grid1_Sort">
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
                                <f:RenderField ColumnID="EquipmentName" DataField="EquipmentName" HeaderText="设备名称" ExpandUnusedSpace="true" />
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
                        <f:Grid ID="Grid2" runat="server" Title="检测记录打印" EnableCheckBoxSelect="true" EnableMultiSelect="true" KeepCurrentSelection="true">
                            <Toolbars>
                                <f:Toolbar ID="Toolbar3" Position="Top" runat="server">
                                    <Items>
                                        <f:DropDownList ID="drpNDT" runat="server" Label="检测方法" LabelWidth="80px" Width="240px" AutoPostBack="true" OnSelectedIndexChanged="Text_TextChanged" />
                                        <f:DropDownList ID="drpIsPrint" runat="server" Label="已打印" LabelWidth="70px" Width="180px" AutoPostBack="true" OnSelectedIndexChanged="drpIsPrint_SelectedIndexChanged" />
                                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                        <f:Button ID="btnPrint" Text="打印" Icon="Printer" runat="server" EnableAjax="false" DisableControlBeforePostBack="false" OnClick="btnPrint_Click" />
                                    </Items>
                                </f:Toolbar>
                            </Toolbars>
                            <Columns>
                                <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" HeaderText="项目号" Width="110px" />
                                <f:RenderField ColumnID="EntrustCode" DataField="EntrustCode" HeaderText="委托单号" Width="160px" />
                                <f:RenderField ColumnID="EntrustData" DataField="EntrustData" HeaderText="委托日期" Width="100px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                                <f:RenderField ColumnID="Ndt_NdtCode" DataField="Ndt_NdtCode" HeaderText="检测方法" Width="80px" />
                                <f:RenderField ColumnID="WeldingCode" DataField="WeldingCode" HeaderText="焊缝编号" Width="120px" />
                                <f:RenderField ColumnID="JointDesc" DataField="JointDesc" HeaderText="规格" Width="100px" />
                                <f:RenderField ColumnID="WME_Code" DataField="WME_Code" HeaderText="焊接方法" Width="90px" />
                                <f:RenderField ColumnID="PrinterDate" DataField="PrinterDate" HeaderText="打印日期" Width="100px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                                <f:TemplateField ColumnID="Hidden" HeaderText="" Width="10px">
                                    <ItemTemplate>
                                        <asp:Label ID="lblContractor" runat="server" />
                                        <asp:HiddenField ID="hidMethodId" runat="server" Value='<%# Eval("MethodId") %>' />
                                        <asp:HiddenField ID="hidEntrustId" runat="server" Value='<%# Eval("EntrustId") %>' />
                                        <asp:HiddenField ID="hidNDT_Code" runat="server" Value='<%# Eval("Ndt_NdtCode") %>' />
                                        <asp:HiddenField ID="hidJointDesc" runat="server" Value='<%# Eval("JointDesc") %>' />
                                        <asp:HiddenField ID="hidTextureMaterial1" runat="server" Value='<%# Eval("TextureMaterial1") %>' />
                                        <asp:HiddenField ID="hidTextureMaterial2" runat="server" Value='<%# Eval("TextureMaterial2") %>' />
                                        <asp:HiddenField ID="hidWMEName" runat="server" Value='<%# Eval("WME_Name") %>' />
                                        <asp:HiddenField ID="hidWeldingId" runat="server" Value='<%# Eval("WeldingId") %>' />
                                    </ItemTemplate>
                                </f:TemplateField>
                            </Columns>
                        </f:Grid>
                    </Items>
                </f:Panel>
            </Items>
        </f:Panel>
        <f:Window ID="Window1" Title="打印" Hidden="true" EnableIFrame="true" runat="server" IsModal="true" Width="900px" Height="500px" OnClose="Window1_Close"></f:Window>
        <asp:Label ID="Label1" runat="server" Text="有已打印记录的项目以颜色标出" />
    </form>
</body>
</html>
