<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WeldControl.aspx.cs" Inherits="FineUIPro.Web.HJGLServer.BaseInfo.WeldControl" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>焊缝检测比例对照表</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="HBox" BodyPadding="5px">
            <Items>
                <f:Grid ID="Grid1" runat="server" Title="焊缝检测比例对照表" ShowHeader="true" ShowBorder="true" BoxFlex="1" MarginRight="5px"
                    DataKeyNames="WeldControlId" DataIDField="WeldControlId" EnableCheckBoxSelect="true" EnableMultiSelect="true"
                    AllowSorting="true" SortField="ExecStandardName" SortDirection="ASC" OnSort="Grid1_Sort" OnFilterChange="Grid1_FilterChange"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:TextBox ID="txtExecStandardNameS" Label="执行标准" LabelWidth="70px" Width="240px" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                                <f:TextBox ID="txtISC_IsoNameS" Label="管道等级" LabelWidth="70px" Width="240px" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="ExecStandardName" DataField="ExecStandardName" SortField="ExecStandardName" HeaderText="执行标准" Width="150px" />
                        <f:RenderField ColumnID="ISC_IsoName" DataField="ISC_IsoName" SortField="ISC_IsoName" HeaderText="管道等级" Width="110px" />
                        <f:RenderField ColumnID="Joty_RateName" DataField="Joty_RateName" SortField="Joty_RateName" HeaderText="对接焊缝比例" Width="100px" />
                        <f:RenderField ColumnID="Joty_Level" DataField="Joty_Level" SortField="Joty_Level" HeaderText="对接焊缝级别" Width="100px" />
                        <f:RenderField ColumnID="Joty_C_RateName" DataField="Joty_C_RateName" SortField="Joty_C_RateName" HeaderText="角焊缝比例" Width="100px" />
                        <f:RenderField ColumnID="Joty_C_Level" DataField="Joty_C_Level" SortField="Joty_C_Level" HeaderText="角焊缝级别" Width="100px" />
                        <f:RenderField ColumnID="Joty_D_RateName" DataField="Joty_D_RateName" SortField="Joty_D_RateName" HeaderText="支管连接焊缝比例" Width="120px" />
                        <f:RenderField ColumnID="Joty_D_Level" DataField="Joty_D_Level" SortField="Joty_D_Level" HeaderText="支管连接焊缝级别" ExpandUnusedSpace="true" />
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
                <f:SimpleForm ID="SimpleForm1" runat="server" Title="编辑" ShowHeader="true" ShowBorder="true" Width="380px"
                    BodyPadding="10px" LabelWidth="100px" LabelAlign="Right">
                    <Items>
                        <f:HiddenField ID="hfFormID" runat="server" />
                        <f:DropDownList ID="drpExecStandardId" Label="执行标准" Required="true" ShowRedStar="true" runat="server" />
                        <f:DropDownList ID="drpISC_ID" Label="管道等级" runat="server" />
                        <f:GroupPanel ID="GroupPanel1" Title="对接焊缝" runat="server">
                            <Items>
                                <f:SimpleForm ID="SimpleForm2" ShowBorder="false" ShowHeader="false" LabelWidth="80px" runat="server">
                                    <Items>
                                        <f:DropDownList ID="drpJoty_Rate" Label="检测比例" runat="server" />
                                        <f:DropDownList ID="drpJoty_Level" Label="合格级别" runat="server" />
                                    </Items>
                                </f:SimpleForm>
                            </Items>
                        </f:GroupPanel>
                        <f:GroupPanel ID="GroupPanel2" Title="角焊缝" runat="server">
                            <Items>
                                <f:SimpleForm ID="SimpleForm3" ShowBorder="false" ShowHeader="false" LabelWidth="80px" runat="server">
                                    <Items>
                                        <f:DropDownList ID="drpJoty_C_Rate" Label="检测比例" runat="server" />
                                        <f:DropDownList ID="drpJoty_C_Level" Label="合格级别" runat="server" />
                                    </Items>
                                </f:SimpleForm>
                            </Items>
                        </f:GroupPanel>
                        <f:GroupPanel ID="GroupPanel3" Title="支管连接焊缝" runat="server">
                            <Items>
                                <f:SimpleForm ID="SimpleForm4" ShowBorder="false" ShowHeader="false" LabelWidth="80px" runat="server">
                                    <Items>
                                        <f:DropDownList ID="drpJoty_D_Rate" Label="检测比例" runat="server" />
                                        <f:DropDownList ID="drpJoty_D_Level" Label="合格级别" runat="server" />
                                    </Items>
                                </f:SimpleForm>
                            </Items>
                        </f:GroupPanel>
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
