<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PreWeldReportMain.aspx.cs" Inherits="FineUIPro.Web.HJGL.WeldingManage.PreWeldReportMain" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>日报预提交审核</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" Layout="Region" ShowBorder="false" ShowHeader="false" runat="server">
            <Items>
                <f:Panel ID="panelLeftRegion" RegionPosition="Left" RegionSplit="true" Width="260px" ShowBorder="true" ShowHeader="false" BodyPadding="5px" runat="server">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                            <Items>
                                <f:DropDownList ID="drpProject" Label="项目" OnSelectedIndexChanged="drpProject_SelectedIndexChanged" AutoPostBack="true" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Items>
                        <f:Tree ID="tvControlItem" ShowHeader="false" ShowBorder="true" EnableIcons="true" AutoScroll="true" OnNodeCommand="tvControlItem_NodeCommand" runat="server">
                        </f:Tree>
                    </Items>
                </f:Panel>
                <f:Panel ID="panelCenterRegion" RegionPosition="Center" ShowBorder="true" ShowHeader="false" Layout="Fit" runat="server">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnAudit" Text="审核" ToolTip="审核选中的预提交焊口，生成焊接日报" Icon="Accept" OnClick="btnAudit_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Items>
                        <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="PreWeldReportId" DataIDField="PreWeldReportId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" IsDatabasePaging="true" PageSize="15" AllowSorting="true" SortField="JOT_JointNo" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" runat="server">
                            <Columns>
                                <f:RowNumberField HeaderText="序号" Width="50px" />
                                <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" SortField="JOT_JointNo" HeaderText="焊口号" Width="80px" />
                                <f:RenderField ColumnID="JOT_WeldDate" DataField="JOT_WeldDate" SortField="JOT_WeldDate" HeaderText="焊接日期" Width="100px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                                <f:RenderField ColumnID="CellWelderCode" DataField="CellWelderCode" HeaderText="盖面焊工" Width="80px" />
                                <f:RenderField ColumnID="FloorWelderCode" DataField="FloorWelderCode" HeaderText="打底焊工" Width="80px" />
                                <f:RenderField ColumnID="WLO_Code" DataField="WLO_Code" HeaderText="焊接区域" Width="80px" />
                                <f:RenderField ColumnID="JOT_JointAttribute" DataField="JOT_JointAttribute" HeaderText="焊口属性" Width="70px" />
                                <f:RenderField ColumnID="JOT_Location" DataField="JOT_Location" HeaderText="焊接位置" Width="70px" />
                                <f:RenderField ColumnID="JOT_Size" DataField="JOT_Size" HeaderText="寸径" Width="60px" />
                                <f:RenderField ColumnID="JOT_Dia" DataField="JOT_Dia" HeaderText="外径" Width="60px" />
                                <f:RenderField ColumnID="JOT_Sch" DataField="JOT_Sch" HeaderText="壁厚" Width="60px" />
                                <f:RenderField ColumnID="WeldMethod" DataField="WeldMethod" HeaderText="焊接方法" Width="90px" />
                                <f:RenderField ColumnID="WeldMat" DataField="WeldMat" HeaderText="焊条" Width="90px" />
                                <f:RenderField ColumnID="WeldSilk" DataField="WeldSilk" HeaderText="焊丝" Width="90px" />
                                <f:RenderField ColumnID="JOT_Remark" DataField="JOT_Remark" HeaderText="备注" Width="100px" />
                                <f:RenderField ColumnID="WelderHardManName" DataField="WelderHardManName" HeaderText="焊接负责人" Width="90px" />
                                <f:RenderField ColumnID="AuditManName" DataField="AuditManName" HeaderText="审核人" Width="80px" />
                                <f:RenderField ColumnID="AuditDate" DataField="AuditDate" HeaderText="审核日期" Width="100px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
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
    </form>
</body>
</html>
