<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SESRelatedDataSearch.aspx.cs" Inherits="FineUIPro.Web.SES.SESRelatedDataSearch" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>Search</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="SimpleForm1" runat="server" />
        <f:Form ID="SimpleForm1" ShowBorder="false" ShowHeader="false" AutoScroll="true" BodyPadding="10px" LabelWidth="150px" LabelAlign="Right" runat="server">
            <Rows>
                <f:FormRow>
                    <Items>
                        <f:DropDownList ID="drpConstRecords" Label="Const Records" runat="server" />
                        <f:TextBox ID="txtFoNo" Label="Fo No" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DropDownList ID="drpFoType" Label="Fo Type" runat="server" />
                        <f:DropDownList ID="drpDiscipline" Label="Discipline" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DropDownList ID="drpContractor" Label="Contractor" runat="server" />
                        <f:DropDownList ID="drpContractAdmin" Label="Contract Admin" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DropDownList ID="drpBuyer" Label="Buyer" runat="server" />
                        <f:DropDownList ID="drpMainCoord" Label="Main Coord" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DropDownList ID="drpMCDepartment" Label="MCDepartment" runat="server" />
                        <f:DropDownList ID="drpFCStatus" Label="FCStatus" runat="server" />
                    </Items>
                </f:FormRow>
            </Rows>
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Bottom" ToolbarAlign="Right" runat="server">
                    <Items>
                        <f:Button ID="btnReset" Text="Reset" OnClick="btnReset_Click" runat="server" />
                        <f:Button ID="btnSure" Text="OK" OnClick="btnSure_Click" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
        </f:Form>
    </form>
</body>
</html>
