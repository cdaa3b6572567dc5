<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TemplateType.aspx.cs" Inherits="FineUIPro.Web.BaseInfo.TemplateType" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>Template Type</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="HBox" BodyPadding="5px">
            <Items>
                <f:Grid ID="Grid1" runat="server" Title="Template Type" ShowHeader="true" ShowBorder="true" BoxFlex="1" MarginRight="5px"
                    DataKeyNames="TemplateTypeId" DataIDField="TemplateTypeId" EnableCheckBoxSelect="true" EnableMultiSelect="true"
                    EnableRowSelectEvent="true" OnRowSelect="Grid1_RowSelect"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange">
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="TemplateType" DataField="TemplateType" HeaderText="Template Type" Width="200px" />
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
                        <f:TextBox ID="txtTemplateType" Label="Template Type" Required="true" ShowRedStar="true" runat="server" />
                        <f:TextArea ID="txtRemark" Label="Remark" Height="80px" runat="server" />
                    </Items>
                    <Toolbars>
                        <f:Toolbar ID="Toolbar1" Position="Bottom" runat="server">
                            <Items>
                                <f:Button ID="btnNew" Text="New" Icon="Add" Hidden="true" EnablePostBack="true" OnClick="btnNew_Click" runat="server" />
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
    </form>
</body>
</html>
