<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TestingReportPrint.aspx.cs" Inherits="FineUIPro.Web.YLRQ.TestDataManagement.TestingReportPrint" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>检测报告打印</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="Region">
            <Items>
                <f:Panel ID="panelLeftRegion" RegionPosition="Left" RegionSplit="true" Width="300px" Title="项目" ShowBorder="true" ShowHeader="false" BodyPadding="5px" runat="server">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar4" Position="Top" runat="server">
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
                                <f:RadioButtonList ID="rblPrint" runat="server" Width="260px" AutoPostBack="true" OnSelectedIndexChanged="rblPrint_SelectedIndexChanged">
                                    <f:RadioItem Text="未打印" Value="0" Selected="true" />
                                    <f:RadioItem Text="已打印" Value="1" />
                                    <f:RadioItem Text="全部" Value="2" />
                                </f:RadioButtonList>
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Items>
                        <f:Tree ID="tvControlItem" ShowHeader="false" Title="项目" OnNodeCommand="tvControlItem_NodeCommand" OnNodeExpand="tvControlItem_NodeExpand" runat="server" ShowBorder="false" EnableCollapse="true" AutoLeafIdentification="true" />
                    </Items>
                </f:Panel>
                <f:Panel ID="panelCenterRegion" RegionPosition="Center" ShowHeader="false" ShowBorder="true" Layout="Fit" runat="server">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                            <Items>
                                <f:DropDownList ID="drpNDT" runat="server" Label="检测方法" LabelWidth="80px" Width="200px" AutoPostBack="true" OnSelectedIndexChanged="Text_TextChanged" />
                                <f:DropDownList ID="drpIsPrint" runat="server" Label="已打印" LabelWidth="70px" Width="180px" AutoPostBack="true" OnSelectedIndexChanged="Text_TextChanged" />
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Items>
                        <f:Grid ID="Grid1" runat="server" Title="检测报告打印" ShowHeader="false" DataKeyNames="WeldingId,JointDesc,NdtId,ReportCode,PrintTime,EntrustId,STE_ID,STE_ID2,WME_ID,ProjectId"
                            OnRowCommand="Grid1_RowCommand" AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange" AllowSorting="true" OnSort="Grid1_Sort">
                            <Columns>
                                <f:RowNumberField />
                                <f:RenderField ColumnID="ReportCode" DataField="ReportCode" HeaderText="报告编号" Width="150px" />
                                <f:RenderField ColumnID="EntrustCode" DataField="EntrustCode" HeaderText="委托单号" Width="160px" />
                                <f:RenderField ColumnID="NdtCode" DataField="NdtCode" HeaderText="检测方法" Width="80px" />
                                <f:RenderField ColumnID="WeldingCode" DataField="WeldingCode" HeaderText="焊缝编号" Width="120px" />
                                <f:RenderField ColumnID="JointDesc" DataField="JointDesc" HeaderText="规格" Width="100px" />
                                <f:RenderField ColumnID="STE_Code" DataField="STE_Code" HeaderText="材质" Width="90px" />
                                <f:RenderField ColumnID="WME_Code" DataField="WME_Code" HeaderText="焊接方法" Width="90px" />
                                <f:RenderField ColumnID="IsPassName" DataField="IsPassName" HeaderText="检测结果" Width="90px" />
                                <f:RenderField ColumnID="PrintTime" DataField="PrintTime" HeaderText="打印时间" Width="100px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                                <f:LinkButtonField ColumnID="edit" HeaderText="编辑" Width="60px" Text="编辑" CommandName="edit" />
                                <f:LinkButtonField ColumnID="print" HeaderText="打印" Width="60px" Text="打印" CommandName="print" />
                                <f:LinkButtonField ColumnID="fileName" HeaderText="文件名" Width="60px" Text="文件名" CommandName="fileName" />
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
        <f:Window ID="Window1" Title="检测报告" Hidden="true" EnableIFrame="true" runat="server" IsModal="true" Width="1200px" Height="620px" OnClose="Window1_Close"></f:Window>
        <f:Window ID="Window2" Title="文件名" Hidden="true" EnableIFrame="true" runat="server" IsModal="true" Width="600px" Height="300px"></f:Window>
        <asp:Label ID="lblNDT_Code" runat="server" />
    </form>
</body>
</html>
