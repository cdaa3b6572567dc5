<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Search.aspx.cs" Inherits="FineUIPro.Web.common.Search" %>

<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>查询</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="SimpleForm1" runat="server" />
        <f:Form ID="SimpleForm1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="10" LabelWidth="110px">
            <Rows>
                <f:FormRow runat="server">
                    <Items>
                        <f:TextBox ID="txtJobNo" runat="server" Label="Job No." />
                        <f:TextBox ID="txtJobTitle" runat="server" Label="Job Title" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:DropDownList ID="drpType" runat="server" Label="Type" EnableEdit="true" />
                        <f:DropDownList ID="drpStatus" runat="server" Label="Status" EnableEdit="true" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:DropDownList ID="drpDivision" runat="server" Label="Division" EnableEdit="true" />
                        <f:DropDownList ID="drpProjectManager" runat="server" Label="Project Manager" EnableEdit="true" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:DropDownList ID="drpConstManager" runat="server" Label="Const. Manager" EnableEdit="true" />
                        <f:DropDownList ID="drpOperationRep" runat="server" Label="Operation Rep" EnableEdit="true" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:TextBox ID="txtAccount" runat="server" Label="Account" />
                        <f:TextBox ID="txtMOCFormNo" runat="server" Label="MOC Form No." />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:DropDownList ID="drpLeadBy" runat="server" Label="Lead By" EnableEdit="true" />
                        <f:DropDownList ID="drpEngineer" runat="server" Label="Engineer" EnableEdit="true" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:DropDownList ID="drpCritical" runat="server" Label="Critical">
                            <f:ListItem Text="- 请选择 -" Value="0" />
                            <f:ListItem Text="Yes" Value="Yes" />
                            <f:ListItem Text="No" Value="No" />
                        </f:DropDownList>
                        <f:Label runat="server" />
                    </Items>
                </f:FormRow>
            </Rows>
            <Toolbars>
                <f:Toolbar ID="Toolbar1" runat="server" Position="Bottom" ToolbarAlign="Right">
                    <Items>
                        <f:Button ID="btnReset" runat="server" Text="重置" Icon="ArrowUndo" OnClick="btnReset_Click" />
                        <f:Button ID="btnSure" runat="server" Text="确定" Icon="Accept" OnClick="btnSure_Click" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
        </f:Form>
    </form>
</body>
</html>
