<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PV_Testing.aspx.cs" Inherits="FineUIPro.Web.YLRQ.BaseInfo.PV_Testing" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>检测方法</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="HBox" BodyPadding="5px">
            <Items>
                <f:Grid ID="Grid1" runat="server" Title="检测方法" ShowHeader="true" ShowBorder="true" BoxFlex="1" MarginRight="5px"
                    DataKeyNames="Ndt_Id" DataIDField="Ndt_Id" EnableCheckBoxSelect="true" EnableMultiSelect="true"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange"
                    AllowSorting="true" OnSort="Grid1_Sort" AllowFilters="true" OnFilterChange="Grid1_FilterChange">
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="Ndt_NdtCode" DataField="Ndt_NdtCode" SortField="Ndt_NdtCode" HeaderText="检测方法" Width="100px" />
                        <f:RenderField ColumnID="Ndt_NdtName" DataField="Ndt_NdtName" HeaderText="名称" Width="120px" />
                        <f:RenderField ColumnID="Ndt_NdtrRate" DataField="Ndt_NdtrRate" HeaderText="检测比例" Width="90px" />
                        <f:RenderField ColumnID="Ndt_Level" DataField="Ndt_Level" HeaderText="合格级别" Width="90px" />
                        <f:RenderField ColumnID="Ndt_TestStandardCode" DataField="Ndt_TestStandardCode" HeaderText="检测标准" Width="160px" />
                        <f:RenderField ColumnID="Ndt_Remarks" DataField="Ndt_Remarks" HeaderText="备注" ExpandUnusedSpace="true" />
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
                        <f:DropDownList ID="ddlmethodNdt" Label="检测方法" runat="server" />
                        <f:DropDownList ID="ddlmethodNdtr" Label="检测比例" runat="server" />
                        <f:DropDownList ID="ddlmethodLevel" Label="合格级别" runat="server">
                            <f:ListItem Text="Ⅰ" Value="Ⅰ" />
                            <f:ListItem Text="Ⅱ" Value="Ⅱ" />
                            <f:ListItem Text="Ⅲ" Value="Ⅲ" />
                        </f:DropDownList>
                        <f:DropDownList ID="ddlmethodTestStandard" Label="检测标准" runat="server" />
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
