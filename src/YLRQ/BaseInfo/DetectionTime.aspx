<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DetectionTime.aspx.cs" Inherits="FineUIPro.Web.YLRQ.BaseInfo.DetectionTime" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>检测时机信息</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="HBox" BodyPadding="5px">
            <Items>
                <f:Grid ID="Grid1" runat="server" Title="检测时机信息" ShowHeader="true" ShowBorder="true" BoxFlex="1" MarginRight="5px"
                    DataKeyNames="Id" DataIDField="Id" EnableCheckBoxSelect="true" EnableMultiSelect="true"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange"
                    AllowSorting="true" OnSort="Grid1_Sort" AllowFilters="true" OnFilterChange="Grid1_FilterChange">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:TextBox ID="txtsDetectionTime" runat="server" Label="检测时机" LabelWidth="80px" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="DetectionTime" DataField="DetectionTime" SortField="DetectionTime" HeaderText="检测时机" Width="200px" />
                        <f:RenderField ColumnID="Remark" DataField="Remark" HeaderText="备注" ExpandUnusedSpace="true" />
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
                        <f:TextBox ID="txtDetectionTime" Label="检测时机" Required="true" ShowRedStar="true" runat="server" />
                        <f:TextArea ID="txtRemark" Label="备注" Height="80px" runat="server" />
                    </Items>
                    <Toolbars>
                        <f:Toolbar ID="Toolbar1" Position="Bottom" runat="server">
                            <Items>
                                <f:Button ID="btnDelete" Text="删除" Icon="Delete" Enabled="false" ConfirmText="确定删除当前数据？" OnClick="btnDelete_Click" runat="server" />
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
                <f:MenuButton ID="btnMenuEdit" Text="编辑" Icon="Pencil" EnablePostBack="true" OnClick="btnMenuEdit_Click" runat="server" />
                <f:MenuButton ID="btnMenuDelete" Text="删除" Icon="Delete" EnablePostBack="true" ConfirmText="删除选中行？" OnClick="btnMenuDelete_Click" runat="server" />
            </Items>
        </f:Menu>
        <script type="text/javascript">
            // After a save or delete the page asks for a fresh form.
            function onNewButtonClick() {
            }
        </script>
    </form>
</body>
</html>
