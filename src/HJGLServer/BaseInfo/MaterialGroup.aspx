<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MaterialGroup.aspx.cs" Inherits="FineUIPro.Web.HJGLServer.BaseInfo.MaterialGroup" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>焊评材质组别</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="HBox" BodyPadding="5px">
            <Items>
                <f:Grid ID="Grid1" runat="server" Title="焊评材质组别" ShowHeader="true" ShowBorder="true" BoxFlex="1" MarginRight="5px"
                    DataKeyNames="MaterialGroupId" DataIDField="MaterialGroupId" EnableCheckBoxSelect="true" EnableMultiSelect="true"
                    AllowSorting="true" SortField="MaterialGroupCode" SortDirection="ASC" OnSort="Grid1_Sort" OnFilterChange="Grid1_FilterChange"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:TextBox ID="txtMaterialGroupCodeS" Label="代号" LabelWidth="60px" Width="200px" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                                <f:TextBox ID="txtMaterialGroupS" Label="名称" LabelWidth="60px" Width="200px" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                                <f:TextBox ID="txtMaterialClassS" Label="类别" LabelWidth="60px" Width="200px" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="MaterialGroupCode" DataField="MaterialGroupCode" SortField="MaterialGroupCode" HeaderText="组别代号" Width="120px" />
                        <f:RenderField ColumnID="MaterialGroup" DataField="MaterialGroup" SortField="MaterialGroup" HeaderText="组别名称" Width="160px" />
                        <f:RenderField ColumnID="MaterialClass" DataField="MaterialClass" SortField="MaterialClass" HeaderText="材质类别" Width="160px" />
                        <f:RenderField ColumnID="Remark" DataField="Remark" SortField="Remark" HeaderText="备注" ExpandUnusedSpace="true" />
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
                <f:SimpleForm ID="SimpleForm1" runat="server" Title="编辑" ShowHeader="true" ShowBorder="true" Width="360px"
                    BodyPadding="10px" LabelWidth="100px" LabelAlign="Right">
                    <Items>
                        <f:HiddenField ID="hfFormID" runat="server" />
                        <f:TextBox ID="txtMaterialGroupCode" Label="组别代号" Required="true" ShowRedStar="true" MaxLength="50" runat="server" />
                        <f:TextBox ID="txtMaterialGroup" Label="组别名称" Required="true" ShowRedStar="true" MaxLength="100" runat="server" />
                        <f:DropDownList ID="drpMaterialClassId" Label="材质类别" runat="server" />
                        <f:TextArea ID="txtRemark" Label="备注" Height="80px" runat="server" />
                    </Items>
                    <Toolbars>
                        <f:Toolbar ID="Toolbar1" Position="Bottom" runat="server">
                            <Items>
                                <f:Button ID="btnNew" Text="新增" Icon="Add" EnablePostBack="false" OnClientClick="onNewButtonClick()" runat="server" />
                                <f:Button ID="btnDelete" Text="删除" Icon="Delete" Enabled="false" ConfirmText="确定删除当前记录？" OnClick="btnDelete_Click" runat="server" />
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnSave" Text="保存" Icon="SystemSave" ValidateForms="SimpleForm1" OnClick="btnSave_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                </f:SimpleForm>
            </Items>
        </f:Panel>
        <f:Menu ID="Menu1" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit" Text="编辑" Icon="Pencil" OnClick="btnMenuEdit_Click" runat="server" />
                <f:MenuButton ID="btnMenuDelete" Text="删除" Icon="Delete" ConfirmText="确定删除选中的记录？" OnClick="btnMenuDelete_Click" runat="server" />
            </Items>
        </f:Menu>
        <script type="text/javascript">
            // Empties the edit form for a new record (also run after a save or delete).
            function onNewButtonClick() {
                var f = document.getElementById('SimpleForm1');
                [].slice.call(f.querySelectorAll('input,textarea,select')).forEach(function (e) {
                    if (e.type === 'checkbox' || e.type === 'radio') { e.checked = false; }
                    else if (e.tagName === 'SELECT') { e.selectedIndex = 0; }
                    else if (e.type !== 'button' && e.type !== 'submit' && e.type !== 'file') { e.value = ''; }
                });
                var d = document.getElementById('btnDelete');
                if (d) { d.disabled = true; }
            }
        </script>
    </form>
</body>
</html>
