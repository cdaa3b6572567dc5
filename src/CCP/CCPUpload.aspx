<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CCPUpload.aspx.cs" Inherits="FineUIPro.Web.CCP.CCPUpload" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>File Management</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="true" Title="File Management" Layout="VBox" BodyPadding="5px">
            <Items>
                <f:Form ID="Form2" ShowBorder="false" ShowHeader="false" BodyPadding="5px" LabelWidth="90px" LabelAlign="Right" runat="server">
                    <Rows>
                        <f:FormRow>
                            <Items>
                                <f:FileUpload ID="ccpFile" Label="File" Required="true" ShowRedStar="true" runat="server" />
                                <f:DropDownList ID="ddlType" Label="Type" runat="server">
                                    <f:ListItem Text="CCP" Value="CCP" />
                                    <f:ListItem Text="Invoice" Value="Invoice" />
                                    <f:ListItem Text="Other" Value="Other" />
                                </f:DropDownList>
                            </Items>
                        </f:FormRow>
                        <f:FormRow>
                            <Items>
                                <f:TextBox ID="txtRemark" Label="Remark" runat="server" />
                            </Items>
                        </f:FormRow>
                    </Rows>
                    <Toolbars>
                        <f:Toolbar ID="Toolbar1" Position="Bottom" runat="server">
                            <Items>
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnSubmit" Text="Upload" Icon="Attach" EnableAjax="false" ValidateForms="Form2" OnClick="btnSubmit_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                </f:Form>
                <f:Grid ID="Grid1" runat="server" ShowHeader="false" ShowBorder="true" BoxFlex="1"
                    DataKeyNames="FileId" DataIDField="FileId" AllowSorting="true" SortField="UploadDate" SortDirection="DESC" OnSort="Grid1_Sort"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange" OnRowCommand="Grid1_RowCommand">
                    <Columns>
                        <f:RowNumberField />
                        <f:TemplateField ColumnID="FileUrl" HeaderText="File" Width="260px">
                            <ItemTemplate>
                                <asp:LinkButton ID="lblLock" runat="server" CommandArgument='<%# Eval("FileUrl") %>'></asp:LinkButton>
                            </ItemTemplate>
                        </f:TemplateField>
                        <f:RenderField ColumnID="FileName" DataField="FileName" HeaderText="File Name" Width="200px" />
                        <f:RenderField ColumnID="FileType" DataField="FileType" HeaderText="Type" Width="90px" />
                        <f:RenderField ColumnID="FileLength" DataField="FileLength" HeaderText="Size" Width="80px" />
                        <f:RenderField ColumnID="UploadUser" DataField="UploadUser" HeaderText="Upload By" Width="100px" />
                        <f:RenderField ColumnID="UploadDate" DataField="UploadDate" HeaderText="Upload Date" Width="140px" />
                        <f:RenderField ColumnID="Remark" DataField="Remark" HeaderText="Remark" Width="150px" />
                        <f:LinkButtonField ColumnID="IsDownload" HeaderText="Download" Text="Download" CommandName="IsDownload" Width="80px" />
                        <f:LinkButtonField ColumnID="Delete" HeaderText="Delete" Text="Delete" CommandName="Delete" ConfirmText="Delete this file?" Width="70px" />
                    </Columns>
                </f:Grid>
            </Items>
        </f:Panel>
        <f:HiddenField ID="hidId" runat="server" />
        <f:HiddenField ID="hidContractNo" runat="server" />
        <f:HiddenField ID="hidccpNo" runat="server" />
        <f:HiddenField ID="hidtype" runat="server" />
    </form>
</body>
</html>
