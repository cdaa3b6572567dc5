<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WeldAppearance.aspx.cs" Inherits="FineUIPro.Web.YLRQ.ReportInputOut.WeldAppearance" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>焊缝外观检查</title>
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
                                <f:RadioButtonList ID="rblIsEnter" runat="server" Width="180px" AutoPostBack="true" OnSelectedIndexChanged="rblIsEnter_SelectedIndexChanged">
                                    <f:RadioItem Text="未录入" Value="1" Selected="true" />
                                    <f:RadioItem Text="已录入" Value="2" />
                                </f:RadioButtonList>
                                <f:TextBox ID="txtWeldingCode" runat="server" Label="焊缝编号" LabelWidth="80px" Width="220px" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" />
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnSave" Text="提交" Icon="SystemSave" runat="server" OnClick="btnSave_Click" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Items>
                        <f:Grid ID="Grid1" runat="server" Title="焊缝外观检查" DataKeyNames="WeldingId,WeldingCode" DataIDField="WeldingId" AllowCellEditing="true" ClicksToEdit="1"
                            EnableRowClickEvent="true" OnRowClick="Grid1_RowClick"
                            AllowPaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange" AllowSorting="true" OnSort="Grid1_Sort">
                            <Columns>
                                <f:RenderField ColumnID="WeldingCode" DataField="WeldingCode" SortField="WeldingCode" HeaderText="焊缝编号" Width="140px" />
                                <f:RenderField ColumnID="MaxStaggerEdge" DataField="MaxStaggerEdge" HeaderText="最大错边量" Width="100px">
                                    <Editor><f:NumberBox ID="txtMaxStaggerEdge" runat="server" DecimalPrecision="2" /></Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="MaxAngularity" DataField="MaxAngularity" HeaderText="最大棱角度" Width="100px">
                                    <Editor><f:NumberBox ID="txtMaxAngularity" runat="server" DecimalPrecision="2" /></Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="MaxUndercutDepth" DataField="MaxUndercutDepth" HeaderText="最大咬边深度" Width="100px">
                                    <Editor><f:NumberBox ID="txtMaxUndercutDepth" runat="server" DecimalPrecision="2" /></Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="MaxUndercutLength" DataField="MaxUndercutLength" HeaderText="最大咬边长度" Width="100px">
                                    <Editor><f:NumberBox ID="txtMaxUndercutLength" runat="server" DecimalPrecision="2" /></Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="MaxContinuousLength" DataField="MaxContinuousLength" HeaderText="最大连续长度" Width="100px">
                                    <Editor><f:NumberBox ID="txtMaxContinuousLength" runat="server" DecimalPrecision="2" /></Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="WeldLegHeigth" DataField="WeldLegHeigth" HeaderText="焊脚高度" Width="100px">
                                    <Editor><f:NumberBox ID="txtWeldLegHeigth" runat="server" DecimalPrecision="2" /></Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="InspectConclusion" DataField="InspectConclusion" HeaderText="检查结论" Width="100px">
                                    <Editor>
                                        <f:DropDownList ID="ddlInspectConclusion" runat="server">
                                            <f:ListItem Text="合格" Value="合格" />
                                            <f:ListItem Text="不合格" Value="不合格" />
                                        </f:DropDownList>
                                    </Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="InspectTime" DataField="InspectTime" HeaderText="检查日期" Width="120px" Renderer="Date" RendererArgument="yyyy-MM-dd">
                                    <Editor><f:DatePicker ID="txtInspectTime" runat="server" /></Editor>
                                </f:RenderField>
                            </Columns>
                            <PageItems>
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
                        <f:Grid ID="Grid2" runat="server" Title="焊缝的检测方法" DataKeyNames="Ndt_Id" DataIDField="Ndt_Id">
                            <Columns>
                                <f:RenderField ColumnID="Ndt_NdtCode" DataField="Ndt_NdtCode" HeaderText="检测方法" Width="120px" />
                                <f:RenderField ColumnID="Ndt_NdtName" DataField="Ndt_NdtName" HeaderText="名称" Width="160px" />
                                <f:RenderField ColumnID="Ndt_NdtrRate" DataField="Ndt_NdtrRate" HeaderText="检测比例" Width="100px" />
                                <f:RenderField ColumnID="Ndt_Level" DataField="Ndt_Level" HeaderText="合格级别" Width="100px" />
                                <f:RenderField ColumnID="Ndt_TestStandardCode" DataField="Ndt_TestStandardCode" HeaderText="检测标准" ExpandUnusedSpace="true" />
                            </Columns>
                        </f:Grid>
                    </Items>
                </f:Panel>
            </Items>
        </f:Panel>
    </form>
</body>
</html>
