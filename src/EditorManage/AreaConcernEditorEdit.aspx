<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AreaConcernEditorEdit.aspx.cs" Inherits="FineUIPro.Web.EditorManage.AreaConcernEditorEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>Area Concern</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="SimpleForm1" runat="server" />
        <f:Form ID="SimpleForm1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="10px" LabelWidth="120px" LabelAlign="Right">
            <Items>
                <f:TextBox ID="txtSN" Label="SN" Readonly="true" runat="server" />
                <f:DatePicker ID="txtEntryDate" Label="Entry Date" DateFormatString="yyyy-MM-dd" runat="server" />
                <f:DropDownList ID="drpCreatedBy" Label="Created By" EnableEdit="true" runat="server" />
                <f:DropDownList ID="drpCategoryCause" Label="Category/Cause" runat="server" />
                <f:TextArea ID="txtRemark" Label="Remark" Height="120px" runat="server" />
            </Items>
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Bottom" ToolbarAlign="Right" runat="server">
                    <Items>
                        <f:Button ID="btnSave" Text="Save" Icon="SystemSave" Hidden="true" ValidateForms="SimpleForm1" OnClick="btnSave_Click" runat="server" />
                        <f:Button ID="btnClose" Text="Close" Icon="SystemClose" EnablePostBack="false" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
        </f:Form>
    </form>
</body>
</html>
