<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CompanyStandards.aspx.cs" Inherits="FineUIPro.Web.PublicInfo.FileControl.CompanyStandards" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>公司标准</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="Fit" BodyPadding="5px">
            <Items>
                <f:Grid ID="Grid1" runat="server" Title="公司标准" ShowHeader="true" ShowBorder="true"
                    DataKeyNames="CompanyStandardsId" DataIDField="CompanyStandardsId" EnableCheckBoxSelect="true" EnableMultiSelect="true"
                    AllowSorting="true" SortField="CompanyStandardsCode" SortDirection="ASC" OnSort="Grid1_Sort"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange"
                    EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid1_RowDoubleClick">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:TextBox ID="txtCompanyStandardsCode" runat="server" Label="编号" EmptyText="按编号查询" LabelAlign="Right" Width="240px" LabelWidth="90px" />
                                <f:TextBox ID="txtCompanyStandardsName" runat="server" Label="名称" EmptyText="按名称查询" LabelAlign="Right" Width="240px" LabelWidth="90px" />
                                <f:Button ID="btnQuery" Text="查询" Icon="SystemSearch" OnClick="btnQuery_Click" runat="server" />
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnNew" Text="新增" Icon="Add" OnClick="btnNew_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="CompanyStandardsCode" DataField="CompanyStandardsCode" SortField="CompanyStandardsCode" HeaderText="编号" Width="150px" />
                        <f:RenderField ColumnID="CompanyStandardsName" DataField="CompanyStandardsName" SortField="CompanyStandardsName" HeaderText="名称" Width="250px" />
                        <f:RenderField ColumnID="Abstract" DataField="Abstract" SortField="Abstract" HeaderText="摘要" ExpandUnusedSpace="true" />
                        <f:RenderField ColumnID="CompileManName" DataField="CompileManName" SortField="CompileManName" HeaderText="编制人" Width="100px" />
                        <f:RenderField ColumnID="CompileDate" DataField="CompileDate" SortField="CompileDate" HeaderText="编制日期" Width="110px" Renderer="Date" FieldType="Date" />
                        <f:RenderField ColumnID="Remarks" DataField="Remarks" SortField="Remarks" HeaderText="备注" Width="150px" />
                        <f:WindowField ColumnID="AttachUrl" HeaderText="附件" Text="查看" WindowID="WindowAtt" Title="附件" DataIFrameUrlFields="CompanyStandardsId" DataIFrameUrlFormatString="~/AttachFile/webuploader.aspx?toKeyId={0}&amp;path=FileUpload/FileControl/CompanyStandards&amp;menuId=6C2AB5BD-7285-4EA7-B3C3-94746E9FFDB3&amp;edit=0" Width="80px" />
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
        <f:Window ID="Window1" Title="公司标准" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" OnClose="Window1_Close" IsModal="true"
            CloseAction="HidePostBack" Width="800px" Height="480px">
        </f:Window>
        <f:Window ID="WindowAtt" Title="附件" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" IsModal="true" Width="700px" Height="500px">
        </f:Window>
        <f:Menu ID="Menu1" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit" Text="编辑" Icon="Pencil" OnClick="btnMenuEdit_Click" runat="server" />
                <f:MenuButton ID="btnMenuDelete" Text="删除" Icon="Delete" ConfirmText="确定删除选中的记录吗？" OnClick="btnMenuDelete_Click" runat="server" />
                <f:MenuButton ID="btnView" Text="查看" Icon="Find" OnClick="btnView_Click" runat="server" />
            </Items>
        </f:Menu>
    </form>
</body>
</html>
