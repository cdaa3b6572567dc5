<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RTQualityRating.aspx.cs" Inherits="FineUIPro.Web.YLRQ.TestDataManagement.RTQualityRating" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>RT质量评定</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="Region">
            <Items>
                <f:Panel ID="panelLeftRegion" RegionPosition="Left" RegionSplit="true" Width="300px" Title="项目" ShowBorder="true" ShowHeader="false" BodyPadding="5px" runat="server">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                            <Items>
                                <f:DropDownBox ID="drpProject" runat="server" Label="项目" LabelWidth="50px" Width="280px" DataControlID="GridProject" AutoPostBack="true" OnTextChanged="drpProject_TextChanged">
                                    <PopPanel>
                                        <f:Grid ID="GridProject" runat="server" DataKeyNames="ProjectId" DataIDField="ProjectId" DataTextField="ProjectCode" Hidden="true" AllowFilters="true" OnFilterChange="GridProject_FilterChange">
                                            <Columns>
                                                <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" HeaderText="项目号" />
                                                <f:RenderField ColumnID="ProjectName" DataField="ProjectName" HeaderText="项目名称" />
                                                <f:RenderField ColumnID="EquipmentName" DataField="EquipmentName" HeaderText="设备名称" />
                                            </Columns>
                                        </f:Grid>
                                    </PopPanel>
                                </f:DropDownBox>
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Items>
                        <f:Tree ID="tvControlItem" ShowHeader="false" Title="项目" OnNodeCommand="tvControlItem_NodeCommand" runat="server" ShowBorder="false" EnableCollapse="true" AutoLeafIdentification="true" />
                    </Items>
                </f:Panel>
                <f:Panel ID="panelCenterRegion" RegionPosition="Center" ShowHeader="false" ShowBorder="true" Layout="Fit" runat="server">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:HiddenField ID="hdItemsString" runat="server" />
                                <f:TextBox ID="txtEntrustCode" runat="server" Label="委托单号" LabelWidth="80px" Width="240px" />
                                <f:CheckBox ID="ckbShowAll" runat="server" Text="显示全部" />
                                <f:Button ID="btnSearch" Text="查询" Icon="SystemSearch" runat="server" OnClick="btnSearch_Click" />
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnEdit" Text="登记评定" Icon="Pencil" runat="server" OnClick="btnEdit_Click" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Items>
                        <f:Grid ID="Grid1" runat="server" Title="RT质量评定" ShowHeader="false" DataKeyNames="EntrustCode,WeldingId,NdtId"
                            EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid1_RowDoubleClick"
                            AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange" AllowSorting="true" SortField="EntrustCode" SortDirection="DESC" OnSort="Grid1_Sort">
                            <Columns>
                                <f:RowNumberField />
                                <f:RenderField ColumnID="WeldingCode" DataField="WeldingCode" SortField="WeldingCode" HeaderText="焊缝编号" Width="120px" />
                                <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" SortField="ProjectCode" HeaderText="项目号" Width="110px" />
                                <f:RenderField ColumnID="UnitName" DataField="UnitName" SortField="UnitName" HeaderText="施工单位" Width="140px" />
                                <f:RenderField ColumnID="EntrustCode" DataField="EntrustCode" SortField="EntrustCode" HeaderText="委托单号" Width="160px" />
                                <f:RenderField ColumnID="EntrustData" DataField="EntrustData" SortField="EntrustData" HeaderText="委托日期" Width="100px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                                <f:RenderField ColumnID="NdtCode" DataField="NdtCode" SortField="NdtCode" HeaderText="检测方法" Width="80px" />
                                <f:RenderField ColumnID="WME_Code" DataField="WME_Code" SortField="WME_Code" HeaderText="焊接方法" Width="90px" />
                                <f:RenderField ColumnID="JST_Name" DataField="JST_Name" SortField="JST_Name" HeaderText="坡口类型" Width="90px" />
                                <f:RenderField ColumnID="Ndt_TestStandardCode" DataField="Ndt_TestStandardCode" SortField="Ndt_TestStandardCode" HeaderText="检测标准" Width="120px" />
                            </Columns>
                            <PageItems>
                                <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                                <f:ToolbarText ID="ToolbarText1" runat="server" Text="每页记录数：" />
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
        <f:Window ID="Window1" Title="质量评定" Hidden="true" EnableIFrame="true" runat="server" IsModal="true" Width="1200px" Height="620px" OnClose="Window1_Close"></f:Window>
    </form>
</body>
</html>
