<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TimeOutNoReturn.aspx.cs" Inherits="FineUIPro.Web.WeldMat.ReleaseRecovery.TimeOutNoReturn" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>TimeOutNoReturn</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Region1" runat="server" />
            <f:RegionPanel ID="RegionPanel1" runat="server" />
            <f:Region ID="Region1" runat="server" ShowBorder="false" ShowHeader="false" >
                <Toolbars>
                    <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                        <Items>
                            <f:DropDownList ID="drpProject" Label="项目" runat="server" />
                            <f:TextBox ID="txtWeldName" Label="焊材名称" runat="server" />
                            <f:TextBox ID="txtUnitName" Label="单位" runat="server" />
                            <f:TextBox ID="txtWEDCode" Label="焊工号" runat="server" />
                            <f:TextBox ID="txtWEDName" Label="焊工姓名" runat="server" />
                            <f:ToolbarFill ID="ToolbarFill2" runat="server" />
                        </Items>
                    </f:Toolbar>
                    <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                        <Items>
                            <f:TextBox ID="txtTeamGroupName" Label="班组" runat="server" />
                            <f:DatePicker ID="txtStarTime" Label="开始日期" runat="server" />
                            <f:DatePicker ID="txtEndTime" Label="结束日期" runat="server" />
                            <f:TextBox ID="txtStoreMan" Label="保管员" runat="server" />
                            <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                            <f:Button ID="BtnAnalyse" Text="统计" OnClick="BtnAnalyse_Click" runat="server" />
                            <f:Button ID="btnOut" Text="导出" OnClick="btnOut_Click" runat="server" />
                        </Items>
                    </f:Toolbar>
                </Toolbars>
            </f:Region>
            <f:Region ID="Region2" runat="server" ShowBorder="false" ShowHeader="false" >
                <Items>
                    <f:Grid ID="Grid1" runat="server" ShowHeader="false" ShowBorder="true" BoxFlex="1" DataKeyNames="ProjectCode" DataIDField="ProjectCode" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange" AllowSorting="true" OnSort="Grid1_Sort">
                        <Columns>
                            <f:RowNumberField />
                            <f:RenderField ColumnID="WeldName" DataField="WeldName" HeaderText="焊材名称" Width="110px" />
                            <f:RenderField ColumnID="WeldCode" DataField="WeldCode" HeaderText="焊材编号" Width="110px" />
                            <f:RenderField ColumnID="WeldSpec" DataField="WeldSpec" HeaderText="规格" Width="110px" />
                            <f:RenderField ColumnID="WeldTypeName" DataField="WeldTypeName" HeaderText="焊材类型" Width="110px" />
                            <f:RenderField ColumnID="WED_Code" DataField="WED_Code" HeaderText="焊工号" Width="110px" />
                            <f:RenderField ColumnID="WED_Name" DataField="WED_Name" HeaderText="焊工姓名" Width="110px" />
                            <f:RenderField ColumnID="UsingDate" DataField="UsingDate" HeaderText="领用时间" Width="110px" />
                            <f:RenderField ColumnID="TeamGroupName" DataField="TeamGroupName" HeaderText="班组" Width="110px" />
                            <f:RenderField ColumnID="UnitName" DataField="UnitName" HeaderText="单位" Width="110px" />
                            <f:RenderField ColumnID="StoreMan" DataField="StoreMan" HeaderText="保管员" Width="110px" />
                            <f:RenderField ColumnID="Amount" DataField="Amount" HeaderText="数量" Width="110px" />
                        </Columns>
                        <PageItems>
                            <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                            <f:ToolbarText ID="ToolbarText1" runat="server" />
                            <f:DropDownList ID="ddlPageSize" Width="80px" AutoPostBack="true" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" runat="server">
                                <f:ListItem Text="10" Value="10" />
                                <f:ListItem Text="15" Value="15" />
                                <f:ListItem Text="20" Value="20" />
                                <f:ListItem Text="50" Value="50" />
                            </f:DropDownList>
                        </PageItems>
                    </f:Grid>
                </Items>
            </f:Region>
    </form>
</body>
</html>
