<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RecycleMatEdit.aspx.cs" Inherits="FineUIPro.Web.WeldMat.Recycle.RecycleMatEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>RecycleMatEdit</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="SimpleForm1" runat="server" />
            <f:Form ID="SimpleForm1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="10px" LabelWidth="120px" LabelAlign="Right" >
                <Items>
                    <f:Label ID="txtWeldName" Label="txtWeldName" runat="server" />
                    <f:Label ID="txtWeldSpec" Label="txtWeldSpec" runat="server" />
                    <f:Label ID="txtWarrantybook" Label="txtWarrantybook" runat="server" />
                    <f:Label ID="txtNumber" Label="txtNumber" runat="server" />
                    <f:NumberBox ID="txtRecycleAmount" Label="txtRecycleAmount" runat="server" />
                    <f:NumberBox ID="txtRecycleTopAmount" Label="txtRecycleTopAmount" runat="server" />
                    <f:DatePicker ID="txtRecycleDate" Label="txtRecycleDate" runat="server" />
                    <f:DropDownList ID="drpWelder" Label="drpWelder" runat="server" />
                    <f:DropDownList ID="drpStoreMan" Label="drpStoreMan" runat="server" />
                </Items>
                <Toolbars>
                    <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                        <Items>
                            <f:Button ID="btnSave" Text="btnSave" OnClick="btnSave_Click" runat="server" />
                        </Items>
                    </f:Toolbar>
                </Toolbars>
            </f:Form>
    </form>
</body>
</html>
