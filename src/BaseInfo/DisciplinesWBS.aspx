<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DisciplinesWBS.aspx.cs" Inherits="FineUIPro.Web.BaseInfo.DisciplinesWBS" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>Disciplines / WBS</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="HBox" BodyPadding="5px">
            <Items>
                <f:Grid ID="Grid1" runat="server" Title="Disciplines / WBS" ShowHeader="true" ShowBorder="true" BoxFlex="1" MarginRight="5px"
                    DataKeyNames="DisciplinesWBSId" DataIDField="DisciplinesWBSId" EnableCheckBoxSelect="true" EnableMultiSelect="true"
                    EnableRowSelectEvent="true" OnRowSelect="Grid1_RowSelect"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:DropDownList ID="drpTypeS" Label="Type" LabelWidth="50px" Width="220px" AutoPostBack="true" OnSelectedIndexChanged="Text_TextChanged" runat="server" />
                                <f:TextBox ID="txtDisciplinesWBSNameS" Label="Disciplines/WBS" LabelWidth="120px" Width="280px" AutoPostBack="true" OnTextChanged="Text_TextChanged" runat="server" />
                                <f:DropDownList ID="drpDepartmentIdS" Label="BU" LabelWidth="40px" Width="220px" AutoPostBack="true" OnSelectedIndexChanged="Text_TextChanged" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="DisciplinesWBSCode" DataField="DisciplinesWBSCode" HeaderText="Number" Width="90px" />
                        <f:RenderField ColumnID="DisciplinesWBSName" DataField="DisciplinesWBSName" HeaderText="Disciplines/WBS" Width="150px" />
                        <f:RenderField ColumnID="WBS" DataField="WBS" HeaderText="WBS" Width="90px" />
                        <f:RenderField ColumnID="DepartName" DataField="DepartName" HeaderText="BU" Width="110px" />
                        <f:RenderField ColumnID="NetworkOper" DataField="NetworkOper" HeaderText="Network Oper" Width="100px" />
                        <f:RenderField ColumnID="NetworkOper1" DataField="NetworkOper1" HeaderText="Network Oper1" Width="100px" />
                        <f:RenderField ColumnID="WorkorderOper" DataField="WorkorderOper" HeaderText="Workorder Oper" Width="100px" />
                        <f:RenderField ColumnID="Designer" DataField="Designer" HeaderText="Designer" Width="90px" />
                        <f:RenderField ColumnID="Checker" DataField="Checker" HeaderText="Checker" Width="90px" />
                        <f:RenderField ColumnID="Approver" DataField="Approver" HeaderText="Approver" Width="90px" />
                        <f:RenderField ColumnID="Leader" DataField="Leader" HeaderText="Leader" Width="90px" />
                        <f:RenderField ColumnID="Roles" DataField="Roles" HeaderText="Roles" Width="90px" />
                        <f:RenderField ColumnID="Remark" DataField="Remark" HeaderText="Remark" ExpandUnusedSpace="true" />
                    </Columns>
                    <PageItems>
                        <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                        <f:ToolbarText ID="ToolbarText1" runat="server" Text="Records per page:" />
                        <f:DropDownList ID="ddlPageSize" Width="80px" AutoPostBack="true" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" runat="server">
                            <f:ListItem Text="10" Value="10" />
                            <f:ListItem Text="15" Value="15" />
                            <f:ListItem Text="20" Value="20" />
                            <f:ListItem Text="50" Value="50" />
                        </f:DropDownList>
                    </PageItems>
                </f:Grid>
                <f:SimpleForm ID="SimpleForm1" runat="server" Title="Edit" ShowHeader="true" ShowBorder="true" Width="380px"
                    BodyPadding="10px" LabelWidth="110px" LabelAlign="Right">
                    <Items>
                        <f:HiddenField ID="hfFormID" runat="server" />
                        <f:TextBox ID="txtDisciplinesWBSCode" Label="Number" runat="server" />
                        <f:TextBox ID="txtDisciplinesWBSName" Label="Disciplines/WBS" Required="true" ShowRedStar="true" runat="server" />
                        <f:TextBox ID="txtWBS" Label="WBS" runat="server" />
                        <f:DropDownList ID="drpDepartId" Label="BU" runat="server" />
                        <f:DropDownList ID="drpType" Label="Type" Required="true" ShowRedStar="true" runat="server" />
                        <f:TextBox ID="txtNetworkOper" Label="Network Oper" runat="server" />
                        <f:TextBox ID="txtNetworkOper1" Label="Network Oper1" runat="server" />
                        <f:TextBox ID="txtWorkorderOper" Label="Workorder Oper" runat="server" />
                        <f:TextBox ID="txtDesigner" Label="Designer" runat="server" />
                        <f:TextBox ID="txtChecker" Label="Checker" runat="server" />
                        <f:TextBox ID="txtApprover" Label="Approver" runat="server" />
                        <f:TextBox ID="txtLeader" Label="Leader" runat="server" />
                        <f:TextBox ID="txtRoles" Label="Roles" runat="server" />
                        <f:TextArea ID="txtRemark" Label="Remark" Height="80px" runat="server" />
                    </Items>
                    <Toolbars>
                        <f:Toolbar ID="Toolbar1" Position="Bottom" runat="server">
                            <Items>
                                <f:Button ID="btnAdd" Text="New" Icon="Add" Hidden="true" EnablePostBack="true" OnClick="btnAdd_Click" runat="server" />
                                <f:Button ID="btnDelete" Text="Delete" Icon="Delete" Hidden="true" Enabled="false" ConfirmText="Are you sure you want to delete this record?" OnClick="btnDelete_Click" runat="server" />
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnSave" Text="Save" Icon="SystemSave" Hidden="true" ValidateForms="SimpleForm1" OnClick="btnSave_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                </f:SimpleForm>
            </Items>
        </f:Panel>
        <f:Menu ID="Menu1" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit" Text="Edit" Icon="Pencil" Hidden="true" EnablePostBack="true" OnClick="btnMenuEdit_Click" runat="server" />
                <f:MenuButton ID="btnMenuDelete" Text="Delete" Icon="Delete" Hidden="true" EnablePostBack="true" ConfirmText="Are you sure you want to delete the selected rows?" OnClick="btnMenuDelete_Click" runat="server" />
            </Items>
        </f:Menu>
        <script type="text/javascript">
            // After a save the page asks for a fresh form; the server has already emptied it.
            function onNewButtonClick() {
            }
        </script>
    </form>
</body>
</html>
