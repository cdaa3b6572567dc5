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
                    <f:TextBox ID="txtWeldName" Label="焊材名称" runat="server" />
                    <f:TextBox ID="txtWeldSpec" Label="规格" runat="server" />
                    <f:TextBox ID="txtWarrantybook" Label="质保书编号" runat="server" />
                    <f:TextBox ID="txtNumber" Label="自编号" runat="server" />
                    <f:NumberBox ID="txtRecycleAmount" Label="退回数量" runat="server" />
                    <f:DropDownList ID="drpWelder" Label="焊工" runat="server" />
                    <f:DropDownList ID="drpStoreMan" Label="保管员" runat="server" />
                    <f:DatePicker ID="txtRecycleDate" Label="退回时间" runat="server" />
                </Items>
                <Toolbars>
                    <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                        <Items>
                            <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                            <f:Button ID="btnSave" Text="保存" OnClick="btnSave_Click" runat="server" />
                        </Items>
                    </f:Toolbar>
                </Toolbars>
            </f:Form>
    </form>
</body>
</html>
