<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AddManHours.aspx.cs" Inherits="FineUIPro.Web.ManHours.AddManHours" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>Add ManHours</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="SimpleForm1" runat="server" />
        <f:Form ID="SimpleForm1" ShowBorder="false" ShowHeader="false" BodyPadding="10px" LabelWidth="120px" runat="server">
            <Rows>
                <f:FormRow>
                    <Items>
                        <f:DropDownList ID="drpJobNo" Label="Job No" ShowRedStar="true" Required="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DropDownList ID="drpDiscipline" Label="Discipline" ShowRedStar="true" Required="true" runat="server" />
                        <f:DropDownList ID="drpEngineer" Label="Engineer" ShowRedStar="true" Required="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtAccount" Label="Account" runat="server" />
                        <f:NumberBox ID="txtManHours" Label="ManHours" NoDecimal="true" NoNegative="true" runat="server" />
                    </Items>
                </f:FormRow>
            </Rows>
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Bottom" runat="server">
                    <Items>
                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                        <f:Button ID="btnSave" Text="Save" Icon="SystemSave" ValidateForms="SimpleForm1" OnClick="btnSave_Click" runat="server" />
                        <f:Button ID="btnClose" Text="Close" Icon="SystemClose" EnablePostBack="false" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
        </f:Form>
    </form>
</body>
</html>
