<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="StandardTemplate.aspx.cs" Inherits="FineUIPro.Web.SES.StandardTemplate" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>Standard Template</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="HBox" BodyPadding="5px">
            <Items>
                <f:Panel ID="panelLeftRegion" runat="server" Title="Template Type" ShowBorder="true" ShowHeader="true" Width="260px" MarginRight="5px" Layout="Fit" AutoScroll="true">
                    <Items>
                        <f:Tree ID="tvStandardTemp" ShowHeader="false" ShowBorder="false" EnableCollapse="true" OnNodeCommand="tvStandardTemp_NodeCommand" runat="server" />
                    </Items>
                </f:Panel>
                <f:Panel ID="Panel2" runat="server" ShowBorder="false" ShowHeader="false" Layout="Fit" BoxFlex="1">
                    <Items>
                        <f:Grid ID="Grid1" runat="server" Title="Standard Template" ShowHeader="true" ShowBorder="true"
                            DataKeyNames="TemplateId" DataIDField="TemplateId" EnableCheckBoxSelect="true" EnableMultiSelect="true"
                            AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange"
                            EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid1_RowDoubleClick">
                            <Toolbars>
                                <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                                    <Items>
                                        <f:ToolbarFill ID="ToolbarFill2" runat="server" />
                                        <f:Button ID="btnNew" Text="Add" Icon="Add" Hidden="true" OnClick="btnAdd_Click" runat="server" />
                                        <f:Button ID="btnEdit" Text="Modify" Icon="Pencil" Hidden="true" OnClick="btnEdit_Click" runat="server" />
                                        <f:Button ID="btnDelete" Text="Delete" Icon="Delete" Hidden="true" ConfirmText="Are you sure you want to delete the selected rows?" OnClick="btnDelete_Click" runat="server" />
                                        <f:Button ID="btnBatchDownload" Text="Download" Icon="Download" Hidden="true" EnableAjax="false" DisableControlBeforePostBack="false" OnClick="btnBatchDownload_Click" runat="server" />
                                    </Items>
                                </f:Toolbar>
                            </Toolbars>
                            <Columns>
                                <f:RowNumberField />
                                <f:RenderField ColumnID="TemplateType" DataField="TemplateType" HeaderText="Template Type" Width="200px" />
                                <f:RenderField ColumnID="UploadManName" DataField="UploadManName" HeaderText="Upload By" Width="120px" />
                                <f:RenderField ColumnID="UploadDate" DataField="UploadDate" HeaderText="Upload Date" Width="110px" Renderer="Date" FieldType="Date" />
                                <f:TemplateField ColumnID="AttachUrl" HeaderText="File" ExpandUnusedSpace="true">
                                    <ItemTemplate>
                                        <asp:LinkButton ID="lbtnUrl1" runat="server" CommandArgument='<%# Eval("AttachUrl") %>'></asp:LinkButton>
                                    </ItemTemplate>
                                </f:TemplateField>
                            </Columns>
                            <PageItems>
                                <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                                <f:ToolbarText ID="ToolbarText1" runat="server" Text="Records per page:" />
                                <f:DropDownList ID="ddlPageSize" Width="80px" AutoPostBack="true" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" runat="server">
                                    <f:ListItem Text="10" Value="10" />
                                    <f:ListItem Text="15" Value="15" Selected="true" />
                                    <f:ListItem Text="20" Value="20" />
                                    <f:ListItem Text="50" Value="50" />
                                </f:DropDownList>
                            </PageItems>
                        </f:Grid>
                    </Items>
                </f:Panel>
            </Items>
        </f:Panel>
        <asp:Label ID="Label1" runat="server" Visible="false" />
        <f:Window ID="WindowAtt" Title="Upload" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" OnClose="Window1_Close" IsModal="true"
            CloseAction="HidePostBack" Width="700px" Height="500px">
        </f:Window>
    </form>
</body>
</html>
