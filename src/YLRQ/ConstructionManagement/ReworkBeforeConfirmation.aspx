<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ReworkBeforeConfirmation.aspx.cs" Inherits="FineUIPro.Web.YLRQ.ConstructionManagement.ReworkBeforeConfirmation" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>返修前确认</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Grid1" runat="server" />
        <f:Grid ID="Grid1" runat="server" Title="返修前确认" ShowHeader="false" DataKeyNames="RepairItemRecordId" DataIDField="RepairItemRecordId" AllowCellEditing="true"
            AllowPaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange" AllowSorting="true" OnSort="Grid1_Sort" OnFilterChange="Grid1_FilterChange">
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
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
                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                        <f:Button ID="btnSave" Text="提交" Icon="SystemSave" runat="server" OnClick="btnSave_Click" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
            <Columns>
                <f:RenderField ColumnID="WeldingCode" DataField="WeldingCode" SortField="WeldingCode" HeaderText="焊缝编号" Width="140px" />
                <f:RenderField ColumnID="FilmNum" DataField="FilmNum" HeaderText="底片号" Width="90px" />
                <f:RenderField ColumnID="WME_Code" DataField="WME_Code" HeaderText="焊接方法" Width="100px" />
                <f:RenderField ColumnID="BackingWelderId" DataField="BackingWelderId" HeaderText="打底焊工" Width="160px">
                    <Editor>
                        <f:DropDownList ID="ddlBackingWelder" runat="server" EnableMultiSelect="true" />
                    </Editor>
                </f:RenderField>
                <f:RenderField ColumnID="CoverWelderId" DataField="CoverWelderId" HeaderText="盖面焊工" Width="160px">
                    <Editor>
                        <f:DropDownList ID="ddlCoverWelder" runat="server" EnableMultiSelect="true" />
                    </Editor>
                </f:RenderField>
                <f:RenderField ColumnID="SerialNumber" DataField="SerialNumber" HeaderText="序号" Width="90px">
                    <Editor>
                        <f:TextBox ID="txtSerialNumber" runat="server" />
                    </Editor>
                </f:RenderField>
                <f:RenderCheckField ColumnID="Confirmation" DataField="Confirmation" HeaderText="确认" Width="70px" />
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
    </form>
</body>
</html>
