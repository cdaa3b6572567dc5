<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PreWeldReportMain.aspx.cs" Inherits="FineUIPro.Web.HJGL.WeldingManage.PreWeldReportMain" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>PreWeldReportMain</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
            <Items>
                <f:Panel ID="panelLeftRegion" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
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
                <f:Panel ID="panelCenterRegion" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnAudit" Text="审核" OnClick="btnAudit_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Items>
                        <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="PreWeldReportId" DataIDField="PreWeldReportId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" IsDatabasePaging="true" PageSize="15" AllowSorting="true" SortField="PreWeldReportId" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" runat="server">
                            <Columns>
                                <f:RenderField ColumnID="PreWeldReportId" DataField="PreWeldReportId" SortField="PreWeldReportId" HeaderText="PreWeldReportId" Width="110px" />
                                <f:RenderField ColumnID="ProjectId" DataField="ProjectId" SortField="ProjectId" HeaderText="ProjectId" Width="110px" />
                                <f:RenderField ColumnID="JOT_ID" DataField="JOT_ID" SortField="JOT_ID" HeaderText="JOT_ID" Width="110px" />
                                <f:RenderField ColumnID="JOT_WeldDate" DataField="JOT_WeldDate" SortField="JOT_WeldDate" HeaderText="JOT_WeldDate" Width="110px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                                <f:RenderField ColumnID="JOT_CellWelderID" DataField="JOT_CellWelderID" SortField="JOT_CellWelderID" HeaderText="JOT_CellWelderID" Width="110px" />
                                <f:RenderField ColumnID="JOT_FloorWelderID" DataField="JOT_FloorWelderID" SortField="JOT_FloorWelderID" HeaderText="JOT_FloorWelderID" Width="110px" />
                                <f:RenderField ColumnID="WLO_Code" DataField="WLO_Code" SortField="WLO_Code" HeaderText="WLO_Code" Width="110px" />
                                <f:RenderField ColumnID="JOT_JointAttribute" DataField="JOT_JointAttribute" SortField="JOT_JointAttribute" HeaderText="JOT_JointAttribute" Width="110px" />
                                <f:RenderField ColumnID="JOT_Location" DataField="JOT_Location" SortField="JOT_Location" HeaderText="JOT_Location" Width="110px" />
                                <f:RenderField ColumnID="JOT_Size" DataField="JOT_Size" SortField="JOT_Size" HeaderText="JOT_Size" Width="110px" />
                                <f:RenderField ColumnID="JOT_Dia" DataField="JOT_Dia" SortField="JOT_Dia" HeaderText="JOT_Dia" Width="110px" />
                                <f:RenderField ColumnID="JOT_Sch" DataField="JOT_Sch" SortField="JOT_Sch" HeaderText="JOT_Sch" Width="110px" />
                                <f:RenderField ColumnID="WME_ID" DataField="WME_ID" SortField="WME_ID" HeaderText="WME_ID" Width="110px" />
                                <f:RenderField ColumnID="JOT_WeldMat" DataField="JOT_WeldMat" SortField="JOT_WeldMat" HeaderText="JOT_WeldMat" Width="110px" />
                                <f:RenderField ColumnID="JOT_WeldSilk" DataField="JOT_WeldSilk" SortField="JOT_WeldSilk" HeaderText="JOT_WeldSilk" Width="110px" />
                                <f:RenderField ColumnID="JOT_Remark" DataField="JOT_Remark" SortField="JOT_Remark" HeaderText="JOT_Remark" Width="110px" />
                                <f:RenderField ColumnID="AttachUrl" DataField="AttachUrl" SortField="AttachUrl" HeaderText="AttachUrl" Width="110px" />
                                <f:RenderField ColumnID="WelderHardMan" DataField="WelderHardMan" SortField="WelderHardMan" HeaderText="WelderHardMan" Width="110px" />
                                <f:RenderField ColumnID="AuditMan" DataField="AuditMan" SortField="AuditMan" HeaderText="AuditMan" Width="110px" />
                                <f:RenderField ColumnID="AuditDate" DataField="AuditDate" SortField="AuditDate" HeaderText="AuditDate" Width="110px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                                <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" SortField="ProjectCode" HeaderText="ProjectCode" Width="110px" />
                                <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" SortField="JOT_JointNo" HeaderText="JOT_JointNo" Width="110px" />
                                <f:RenderField ColumnID="CellWelderCode" DataField="CellWelderCode" SortField="CellWelderCode" HeaderText="CellWelderCode" Width="110px" />
                                <f:RenderField ColumnID="FloorWelderCode" DataField="FloorWelderCode" SortField="FloorWelderCode" HeaderText="FloorWelderCode" Width="110px" />
                                <f:RenderField ColumnID="WeldMethod" DataField="WeldMethod" SortField="WeldMethod" HeaderText="WeldMethod" Width="110px" />
                                <f:RenderField ColumnID="WeldMat" DataField="WeldMat" SortField="WeldMat" HeaderText="WeldMat" Width="110px" />
                                <f:RenderField ColumnID="WeldSilk" DataField="WeldSilk" SortField="WeldSilk" HeaderText="WeldSilk" Width="110px" />
                                <f:RenderField ColumnID="WelderHardManName" DataField="WelderHardManName" SortField="WelderHardManName" HeaderText="WelderHardManName" Width="110px" />
                                <f:RenderField ColumnID="AuditManName" DataField="AuditManName" SortField="AuditManName" HeaderText="AuditManName" Width="110px" />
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
