<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WeldReport.aspx.cs" Inherits="FineUIPro.Web.YLRQ.ConstructionManagement.WeldReport" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>焊接日报</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="Region">
            <Items>
                <f:Panel ID="panelLeftRegion" runat="server" RegionPosition="Left" Width="300px" Title="焊接日报" ShowBorder="true" ShowHeader="false">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                            <Items>
                                <f:DropDownBox ID="drpProject" runat="server" Label="项目" LabelWidth="50px" DataControlID="GridProject" AutoPostBack="true" OnTextChanged="drpProject_TextChanged">
                                    <PopPanel>
                                        <f:Grid ID="GridProject" runat="server" DataKeyNames="ProjectId" DataIDField="ProjectId" DataTextField="ProjectCode" Hidden="true">
                                            <Columns>
                                                <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" HeaderText="项目号" />
                                                <f:RenderField ColumnID="ProjectName" DataField="ProjectName" HeaderText="项目名称" />
                                            </Columns>
                                        </f:Grid>
                                    </PopPanel>
                                </f:DropDownBox>
                                <f:DatePicker ID="txtReportDate" runat="server" Label="月份" LabelWidth="50px" DateFormatString="yyyy-MM" DisplayType="Month" AutoPostBack="true" OnTextChanged="Tree_TextChanged" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Items>
                        <f:Tree ID="tvControlItem" runat="server" ShowHeader="false" EnableCollapse="true" OnNodeCommand="tvControlItem_NodeCommand" OnNodeExpand="tvControlItem_NodeExpand" />
                    </Items>
                </f:Panel>
                <f:Panel ID="panelCenterRegion" runat="server" RegionPosition="Center" ShowBorder="true" ShowHeader="false">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:HiddenField ID="hdDReportID" runat="server" />
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnNew" Text="新增" Icon="Add" runat="server" OnClick="btnNew_Click" />
                                <f:Button ID="btnEdit" Text="编辑" Icon="Pencil" runat="server" OnClick="btnEdit_Click" />
                                <f:Button ID="btnDelete" Text="删除" Icon="Delete" ConfirmText="确定删除此日报？" runat="server" OnClick="btnDelete_Click" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Items>
                        <f:Form ID="SimpleForm1" runat="server" ShowBorder="false" ShowHeader="false">
                            <Rows>
                                <f:FormRow>
                                    <Items>
                                        <f:Label ID="lblWeldDailyReportNo" runat="server" Label="日报编号" />
                                        <f:Label ID="lblUnit" runat="server" Label="单位" />
                                        <f:Label ID="lblTabler" runat="server" Label="制单人" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow>
                                    <Items>
                                        <f:Label ID="lblTableDate" runat="server" Label="制单日期" />
                                        <f:Label ID="lblbReportDate" runat="server" Label="焊接日期" />
                                        <f:Label ID="lblRemark" runat="server" Label="备注" />
                                    </Items>
                                </f:FormRow>
                            </Rows>
                        </f:Form>
                        <f:Grid ID="Grid1" runat="server" Title="焊缝" ShowHeader="false" DataKeyNames="WeldingId" DataIDField="WeldingId"
                            AllowPaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange" AllowSorting="true" SortField="SortField" OnSort="Grid1_Sort">
                            <Columns>
                                <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" HeaderText="项目号" Width="120px" />
                                <f:RenderField ColumnID="WeldingCode" DataField="WeldingCode" SortField="WeldingCode" HeaderText="焊缝编号" Width="140px" />
                                <f:RenderField ColumnID="WME_Name" DataField="WME_Name" HeaderText="焊接方法" Width="120px" />
                                <f:RenderField ColumnID="BackingWelderName" DataField="BackingWelderName" HeaderText="打底焊工" Width="140px" />
                                <f:RenderField ColumnID="CoverWelderName" DataField="CoverWelderName" HeaderText="盖面焊工" Width="140px" />
                                <f:RenderField ColumnID="ConfirmationName" DataField="ConfirmationName" HeaderText="确认" Width="80px" />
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
            </Items>
        </f:Panel>
        <f:Window ID="Window1" Title="焊接日报" Hidden="true" EnableIFrame="true" Target="Parent" runat="server" IsModal="true" Width="1100px" Height="620px" OnClose="Window1_Close"></f:Window>
    </form>
</body>
</html>
