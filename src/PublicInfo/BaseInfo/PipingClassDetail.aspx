<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PipingClassDetail.aspx.cs" Inherits="FineUIPro.Web.PublicInfo.BaseInfo.PipingClassDetail" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>管道等级条件设置</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="Fit" BodyPadding="5px">
            <Items>
                <f:Grid ID="Grid1" runat="server" Title="条件设置" ShowHeader="false" ShowBorder="true"
                    DataKeyNames="PipingClassDetailId" DataIDField="PipingClassDetailId" EnableCheckBoxSelect="true" EnableMultiSelect="true"
                    AllowSorting="true" SortField="WeldTypeCode" SortDirection="ASC" OnSort="Grid1_Sort"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange"
                    EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid1_RowDoubleClick">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:Label ID="lbPipingClassCode" runat="server" Label="管道等级" LabelWidth="80px" />
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:FileUpload ID="fuAttachUrl" runat="server" Label="导入文件" LabelWidth="80px" Width="300px" />
                                <f:HiddenField ID="hdFileName" runat="server" />
                                <f:Button ID="btnImport" Text="导入" Icon="Import" OnClick="btnImport_Click" runat="server" />
                                <f:Button ID="btnDownLoad" Text="模板下载" Icon="ApplicationGo" OnClick="btnDownLoad_Click" EnableAjax="false" DisableControlBeforePostBack="false" runat="server" />
                                <f:Button ID="btnNew" Text="新增" Icon="Add" OnClick="btnNew_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="PipingClassCode" DataField="PipingClassCode" SortField="PipingClassCode" HeaderText="管道等级" Width="110px" />
                        <f:RenderField ColumnID="WeldTypeCode" DataField="WeldTypeCode" SortField="WeldTypeCode" HeaderText="焊缝类型" Width="110px" />
                        <f:RenderField ColumnID="DetectionTypeCode" DataField="DetectionTypeCode" SortField="DetectionTypeCode" HeaderText="探伤类型" Width="110px" />
                        <f:RenderField ColumnID="DetectionRateCode" DataField="DetectionRateCode" SortField="DetectionRateCode" HeaderText="探伤比例" Width="110px" />
                        <f:RenderField ColumnID="Size" DataField="Size" HeaderText="管径" Width="130px" />
                        <f:RenderField ColumnID="Thickness" DataField="Thickness" HeaderText="壁厚" Width="130px" />
                        <f:RenderField ColumnID="AcceptLevel" DataField="AcceptLevel" SortField="AcceptLevel" HeaderText="合格等级" ExpandUnusedSpace="true" />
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
        <f:Window ID="Window1" Title="条件设置" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" OnClose="Window1_Close" IsModal="true"
            CloseAction="HidePostBack" Width="700px" Height="360px">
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
