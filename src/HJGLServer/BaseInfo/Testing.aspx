<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Testing.aspx.cs" Inherits="FineUIPro.Web.HJGLServer.BaseInfo.Testing" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>探伤类型</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="HBox" BodyPadding="5px">
            <Items>
                <f:Grid ID="Grid1" runat="server" Title="探伤类型" ShowHeader="true" ShowBorder="true" BoxFlex="1" MarginRight="5px"
                    DataKeyNames="NDT_ID" DataIDField="NDT_ID" EnableCheckBoxSelect="true" EnableMultiSelect="true"
                    AllowSorting="true" SortField="NDT_Code" SortDirection="ASC" OnSort="Grid1_Sort" OnFilterChange="Grid1_FilterChange"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:TextBox ID="txtCode" Label="代号" LabelWidth="60px" Width="200px" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                                <f:TextBox ID="txtName" Label="名称" LabelWidth="60px" Width="200px" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="NDT_Code" DataField="NDT_Code" SortField="NDT_Code" HeaderText="探伤代号" Width="100px" />
                        <f:RenderField ColumnID="NDT_Name" DataField="NDT_Name" SortField="NDT_Name" HeaderText="探伤类型" Width="140px" />
                        <f:RenderField ColumnID="SysType" DataField="SysType" SortField="SysType" HeaderText="类型" Width="80px" />
                        <f:RenderField ColumnID="NDT_Description" DataField="NDT_Description" SortField="NDT_Description" HeaderText="定义" Width="160px" />
                        <f:RenderField ColumnID="NDT_SecuritySpace" DataField="NDT_SecuritySpace" SortField="NDT_SecuritySpace" HeaderText="安全距离" Width="90px" />
                        <f:RenderField ColumnID="NDT_Harm" DataField="NDT_Harm" SortField="NDT_Harm" HeaderText="伤害程度" Width="100px" />
                        <f:RenderField ColumnID="NDT_Remark" DataField="NDT_Remark" SortField="NDT_Remark" HeaderText="备注" ExpandUnusedSpace="true" />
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
                        <f:TextBox ID="txtTestingCode" Label="探伤代号" Required="true" ShowRedStar="true" MaxLength="50" runat="server" />
                        <f:TextBox ID="txtTestingType" Label="探伤类型" Required="true" ShowRedStar="true" MaxLength="100" runat="server" />
                        <f:DropDownList ID="ddlSysType" Label="类型" runat="server">
                            <f:ListItem Text="- 请选择 -" Value="0" />
                            <f:ListItem Text="射线检测" Value="射线检测" />
                            <f:ListItem Text="非射线检测" Value="非射线检测" />
                        </f:DropDownList>
                        <f:TextBox ID="txtDef" Label="定义" runat="server" />
                        <f:NumberBox ID="txtSafeRange" Label="安全距离" NoNegative="true" runat="server" />
                        <f:TextBox ID="txtInjuryLevel" Label="伤害程度" runat="server" />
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
