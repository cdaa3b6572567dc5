<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Email_SendTemplate_Edit.aspx.cs" Inherits="FineUIPro.Web.Email_Send.Email_SendTemplate_Edit" %>
<%@ Register Src="SelectUserControl.ascx" TagName="SelectUserControl" TagPrefix="uc1" %>
<%@ Register Src="SelectRoleControl.ascx" TagName="SelectRoleControl" TagPrefix="uc1" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>Mail template</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="SimpleForm1" runat="server" />
        <f:Form ID="SimpleForm1" runat="server" ShowHeader="false" ShowBorder="false" BodyPadding="10px" LabelWidth="130px" LabelAlign="Right">
            <Rows>
                <f:FormRow>
                    <Items>
                        <f:DropDownList ID="ddlEmailParamsID" Label="Parameter" Required="true" ShowRedStar="true" runat="server" />
                        <f:TextBox ID="txtTemplateCondition" Label="Condition" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtTemplateName" Label="Template name" Required="true" ShowRedStar="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:HtmlEditor ID="txtContent" Label="Content" Height="220px" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:RadioButtonList ID="rblAutoPostBack" Label="Receivers" AutoPostBack="true" OnSelectedIndexChanged="rblAutoPostBack_SelectedIndexChanged" runat="server">
                            <f:RadioItem Text="None" Value="0" Selected="true" />
                            <f:RadioItem Text="By user" Value="1" />
                            <f:RadioItem Text="By role" Value="2" />
                        </f:RadioButtonList>
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DropDownBox ID="ddlSendUserName" Label="Send to (users)" EnableMultiSelect="true" DataControlID="Grid1" Hidden="true" runat="server">
                            <PopPanel>
                                <f:ContentPanel ID="ContentPanel1" ShowHeader="false" ShowBorder="false" Hidden="true" runat="server">
                                    <uc1:SelectUserControl ID="SelectUserControl1" runat="server" />
                                </f:ContentPanel>
                            </PopPanel>
                        </f:DropDownBox>
                        <f:DropDownBox ID="ddlSendRole" Label="Send to (roles)" EnableMultiSelect="true" DataControlID="Grid1" Hidden="true" runat="server">
                            <PopPanel>
                                <f:ContentPanel ID="ContentPanel2" ShowHeader="false" ShowBorder="false" Hidden="true" runat="server">
                                    <uc1:SelectRoleControl ID="SelectRoleControl1" runat="server" />
                                </f:ContentPanel>
                            </PopPanel>
                        </f:DropDownBox>
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DropDownBox ID="ddlccUserName" Label="Copy to (users)" EnableMultiSelect="true" DataControlID="Grid1" Hidden="true" runat="server">
                            <PopPanel>
                                <f:ContentPanel ID="ContentPanel3" ShowHeader="false" ShowBorder="false" Hidden="true" runat="server">
                                    <uc1:SelectUserControl ID="SelectUserControl2" runat="server" />
                                </f:ContentPanel>
                            </PopPanel>
                        </f:DropDownBox>
                        <f:DropDownBox ID="ddlccRole" Label="Copy to (roles)" EnableMultiSelect="true" DataControlID="Grid1" Hidden="true" runat="server">
                            <PopPanel>
                                <f:ContentPanel ID="ContentPanel4" ShowHeader="false" ShowBorder="false" Hidden="true" runat="server">
                                    <uc1:SelectRoleControl ID="SelectRoleControl2" runat="server" />
                                </f:ContentPanel>
                            </PopPanel>
                        </f:DropDownBox>
                    </Items>
                </f:FormRow>
            </Rows>
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Bottom" runat="server">
                    <Items>
                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                        <f:Button ID="btnSave" Text="Save" Icon="SystemSave" ValidateForms="SimpleForm1" OnClick="btnSave_Click" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
        </f:Form>
    </form>
</body>
</html>
