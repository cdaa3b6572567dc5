<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ReworkCommissionPrint.aspx.cs" Inherits="FineUIPro.Web.YLRQ.EntrustedManagement.ReworkCommissionPrint" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>返修委托单打印</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:Panel ID="panelCenterRegion" runat="server" ShowBorder="false" ShowHeader="false">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:DropDownBox ID="drpProject" runat="server" Label="项目" LabelWidth="60px" Width="300px" DataControlID="GridProject" AutoPostBack="true" OnTextChanged="drpProject_TextChanged">
                                    <PopPanel>
                                        <f:Grid ID="GridProject" runat="server" DataKeyNames="ProjectId" DataIDField="ProjectId" DataTextField="ProjectCode" Hidden="true">
                                            <Columns>
                                                <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" HeaderText="项目号" />
                                                <f:RenderField ColumnID="ProjectName" DataField="ProjectName" HeaderText="项目名称" />
                                            </Columns>
                                        </f:Grid>
                                    </PopPanel>
                                </f:DropDownBox>
                                <f:TextBox ID="txtEntrustCode" runat="server" Label="委托单号" LabelWidth="80px" AutoPostBack="true" OnTextChanged="txtEntrustCode_TextChanged" />
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnExport" Text="返修委托单打印" Icon="Printer" EnableAjax="false" DisableControlBeforePostBack="false" runat="server" OnClick="btnExport_Click" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Items>
                        <f:Grid ID="Grid1" runat="server" Title="返修委托单" DataKeyNames="Id,EntrustCode" DataIDField="Id" EnableCheckBoxSelect="true" EnableMultiSelect="true"
                            EnableRowClickEvent="true" OnRowClick="Grid1_RowClick" AllowPaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange" AllowSorting="true" OnSort="Grid1_Sort">
                            <Columns>
                                <f:TemplateField ColumnID="EntrustCode" HeaderText="委托单号" Width="200px">
                                    <ItemTemplate>
                                        <asp:Label ID="lblEntrustCode" runat="server" Text='<%# Eval("EntrustCode") %>'></asp:Label>
                                    </ItemTemplate>
                                </f:TemplateField>
                                <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" HeaderText="项目号" Width="120px" />
                                <f:RenderField ColumnID="EntrustData" DataField="EntrustData" HeaderText="委托日期" Renderer="Date" Width="100px" />
                                <f:RenderField ColumnID="Ndt_NdtCode" DataField="Ndt_NdtCode" HeaderText="检测方法" Width="90px" />
                                <f:RenderField ColumnID="Ndt_NdtrRate" DataField="Ndt_NdtrRate" HeaderText="检测比例" Width="90px" />
                                <f:RenderField ColumnID="Ndt_Level" DataField="Ndt_Level" HeaderText="合格级别" Width="90px" />
                                <f:RenderField ColumnID="WME_Code" DataField="WME_Code" HeaderText="焊接方法" Width="100px" />
                                <f:RenderField ColumnID="JST_Name" DataField="JST_Name" HeaderText="坡口类型" Width="100px" />
                                <f:RenderField ColumnID="ndt_TestStandardCode" DataField="ndt_TestStandardCode" HeaderText="检测标准" ExpandUnusedSpace="true" />
                            </Columns>
                            <PageItems>
                                <f:HiddenField ID="hidEntrustCode" runat="server" />
                                <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                                <f:ToolbarText ID="ToolbarText1" runat="server" Text="每页记录数：" />
                                <f:DropDownList ID="ddlPageSize" Width="80px" AutoPostBack="true" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" runat="server">
                                    <f:ListItem Text="10" Value="10" />
                                    <f:ListItem Text="15" Value="15" Selected="true" />
                                    <f:ListItem Text="20" Value="20" />
                                </f:DropDownList>
                            </PageItems>
                        </f:Grid>
                    </Items>
                </f:Panel>
                <f:Panel ID="panelBottomRegion" runat="server" ShowBorder="false" ShowHeader="false">
                    <Items>
                        <f:Grid ID="Grid2" runat="server" Title="返修焊缝" DataKeyNames="ReworkId" DataIDField="ReworkId">
                            <Columns>
                                <f:RenderField ColumnID="WeldingCode" DataField="WeldingCode" HeaderText="焊缝编号" Width="140px" />
                                <f:RenderField ColumnID="FilmNum" DataField="FilmNum" HeaderText="底片号" Width="90px" />
                                <f:RenderField ColumnID="RepairMark" DataField="RepairMark" HeaderText="返修标记" Width="90px" />
                                <f:RenderField ColumnID="DefectNature" DataField="DefectNature" HeaderText="缺陷性质" Width="110px" />
                                <f:RenderField ColumnID="WeldLength" DataField="WeldLength" HeaderText="焊缝长度" Width="90px" />
                                <f:RenderField ColumnID="Thickness" DataField="Thickness" HeaderText="厚度" Width="80px" />
                                <f:TemplateField ColumnID="HeatTreatmentType" HeaderText="热处理类型" Width="160px">
                                    <ItemTemplate>
                                        <asp:Label ID="lblProessTypes" runat="server" Text='<%# ConvertProessTypes(Eval("HeatTreatmentType")) %>'></asp:Label>
                                    </ItemTemplate>
                                </f:TemplateField>
                                <f:RenderField ColumnID="SerialNumber" DataField="SerialNumber" HeaderText="序号" ExpandUnusedSpace="true" />
                            </Columns>
                        </f:Grid>
                    </Items>
                </f:Panel>
            </Items>
        </f:Panel>
    </form>
</body>
</html>
