<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="QuantityDesctiption.aspx.cs" Inherits="FineUIPro.Web.BaseInfo.QuantityDesctiption" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>Key Quantity - Quantity Description</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="HBox" BodyPadding="5px">
            <Items>
                <f:Grid ID="Grid1" runat="server" Title="Key Quantity - Quantity Description" ShowHeader="true" ShowBorder="true" BoxFlex="1" MarginRight="5px"
                    DataKeyNames="KeyId" DataIDField="KeyId" EnableCheckBoxSelect="true" EnableMultiSelect="true"
                    EnableRowSelectEvent="true" OnRowSelect="Grid1_RowSelect"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:DropDownList ID="drpTypes" Label="Type" LabelWidth="50px" Width="220px" AutoPostBack="true" OnSelectedIndexChanged="Text_TextChanged" runat="server" />
                                <f:DropDownList ID="drpDescipline" Label="Discipline" LabelWidth="80px" Width="280px" AutoPostBack="true" OnSelectedIndexChanged="Text_TextChanged" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="DisciplinesWBSCode" DataField="DisciplinesWBSCode" HeaderText="Number" Width="90px" />
                        <f:RenderField ColumnID="DisciplinesWBSName" DataField="DisciplinesWBSName" HeaderText="Discipline" Width="180px" />
                        <f:RenderField ColumnID="QuantityDesctiption" DataField="QuantityDesctiption" HeaderText="Quantity Description" ExpandUnusedSpace="true" />
                        <f:RenderField ColumnID="PlanMHRsUnit" DataField="PlanMHRsUnit" HeaderText="Plan MHRs/Unit" Width="120px" />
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
                <f:SimpleForm ID="SimpleForm1" runat="server" Title="Edit" ShowHeader="true" ShowBorder="true" Width="420px"
                    BodyPadding="10px" LabelWidth="150px" LabelAlign="Right">
                    <Items>
                        <f:HiddenField ID="hfFormID" runat="server" />
                        <f:DropDownList ID="drpType" Label="Type" runat="server" />
                        <f:DropDownList ID="drpDisciplinesWBSId" Label="Discipline" Required="true" ShowRedStar="true" AutoPostBack="true" OnSelectedIndexChanged="drpDisciplinesWBSId_SelectedIndexChanged" runat="server" />
                        <f:TextBox ID="txtDisciplinesWBSCode" Label="Number" Readonly="true" runat="server" />
                        <f:TextBox ID="txtQuantityDesctiption" Label="Quantity Description" Required="true" ShowRedStar="true" runat="server" />
                        <f:NumberBox ID="txtPlanMHRsUnit" Label="Plan MHRs/Unit" runat="server" />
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
