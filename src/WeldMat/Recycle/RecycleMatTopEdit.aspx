<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RecycleMatTopEdit.aspx.cs" Inherits="FineUIPro.Web.WeldMat.Recycle.RecycleMatTopEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>RecycleMatTopEdit</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="SimpleForm1" runat="server" />
            <f:Form ID="SimpleForm1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="10px" LabelWidth="120px" LabelAlign="Right" >
                <Items>
                    <f:TextBox ID="txtWeldName" Label="txtWeldName" runat="server" />
                    <f:TextBox ID="txtWeldSpec" Label="txtWeldSpec" runat="server" />
                    <f:TextBox ID="txtWarrantybook" Label="txtWarrantybook" runat="server" />
                    <f:TextBox ID="txtNumber" Label="txtNumber" runat="server" />
                    <f:NumberBox ID="txtRecycleAmount" Label="txtRecycleAmount" runat="server" />
                    <f:DropDownList ID="drpWelder" Label="drpWelder" runat="server" />
                    <f:DropDownList ID="drpStoreMan" Label="drpStoreMan" runat="server" />
                    <f:DatePicker ID="txtRecycleDate" Label="txtRecycleDate" runat="server" />
                </Items>
                <Toolbars>
                    <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                        <Items>
                            <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                            <f:Button ID="btnSave" Text="btnSave" OnClick="btnSave_Click" runat="server" />
                        </Items>
                    </f:Toolbar>
                </Toolbars>
            </f:Form>
    </form>
</body>
</html>
