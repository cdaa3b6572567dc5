<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Specifications.aspx.cs" Inherits="FineUIPro.Web.WeldMat.BaseInfo.Specifications" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>Specifications</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
            <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox" BodyPadding="5px" >
                <Items>
                    <f:Grid ID="Grid1" runat="server" ShowHeader="false" ShowBorder="true" BoxFlex="1" DataKeyNames="SpecificationsId" DataIDField="SpecificationsId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange" OnFilterChange="Grid1_FilterChange" AllowSorting="true" OnSort="Grid1_Sort" EnableRowClickEvent="true" OnRowClick="Grid1_RowClick">
                        <Columns>
                            <f:RowNumberField />
                            <f:RenderField ColumnID="Specifications" DataField="Specifications" HeaderText="规格" Width="110px" />
                            <f:RenderField ColumnID="WeldTypeName" DataField="WeldTypeName" HeaderText="焊材类型" Width="110px" />
                            <f:RenderField ColumnID="Remark" DataField="Remark" HeaderText="备注" Width="110px" />
                            <f:RenderField ColumnID="MaxUsingNum" DataField="MaxUsingNum" HeaderText="最大发放数量" Width="110px" />
                            <f:RenderField ColumnID="CreateMan" DataField="CreateMan" HeaderText="创建人" Width="110px" />
                            <f:RenderField ColumnID="ModifyMan" DataField="ModifyMan" HeaderText="修改人" Width="110px" />
                        </Columns>
                        <Toolbars>
                            <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                                <Items>
                                    <f:DropDownList ID="drpWeldTypeIdS" Label="焊材类型" AutoPostBack="true" OnSelectedIndexChanged="TextBox_TextChanged" runat="server" />
                                    <f:TextBox ID="txtSpecificationsS" Label="规格" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                                    <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                                    <f:ToolbarText ID="ToolbarText1" runat="server" />
                                    <f:DropDownList ID="ddlPageSize" Width="80px" AutoPostBack="true" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" runat="server">
                                        <f:ListItem Text="10" Value="10" />
                                        <f:ListItem Text="15" Value="15" />
                                        <f:ListItem Text="20" Value="20" />
                                        <f:ListItem Text="50" Value="50" />
                                    </f:DropDownList>
                                </Items>
                            </f:Toolbar>
                        </Toolbars>
                    </f:Grid>
                    <f:SimpleForm ID="SimpleForm1" runat="server" ShowBorder="true" ShowHeader="false" BodyPadding="10px" LabelWidth="120px" LabelAlign="Right" >
                        <Items>
                            <f:HiddenField ID="hfFormID" runat="server" />
                            <f:DropDownList ID="drpWeldTypeId" Label="焊材类型" runat="server" />
                            <f:TextBox ID="txtSpecifications" Label="规格" runat="server" />
                            <f:NumberBox ID="numMaxUsingNum" Label="最大发放数量" runat="server" />
                            <f:TextArea ID="txtRemark" Label="备注" runat="server" />
                        </Items>
                        <Toolbars>
                            <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                                <Items>
                                    <f:Button ID="btnNew" Text="新增" runat="server" />
                                    <f:Button ID="btnDelete" Text="删除" OnClick="btnDelete_Click" runat="server" />
                                    <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                    <f:Button ID="btnSave" Text="保存" OnClick="btnSave_Click" runat="server" />
                                </Items>
                            </f:Toolbar>
                        </Toolbars>
                    </f:SimpleForm>
                </Items>
            </f:Panel>
            <f:Menu ID="Menu1" runat="server">
                <Items>
                    <f:MenuButton ID="btnMenuEdit" Text="编辑" OnClick="btnMenuEdit_Click" runat="server" />
                    <f:MenuButton ID="btnMenuDelete" Text="删除" OnClick="btnMenuDelete_Click" runat="server" />
                </Items>
            </f:Menu>
        <script type="text/javascript">
            // After a save or delete the page asks for a fresh form; the server has already emptied it.
            function onNewButtonClick() {
            }
        </script>
    </form>
</body>
</html>
