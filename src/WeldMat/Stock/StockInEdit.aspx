<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="StockInEdit.aspx.cs" Inherits="FineUIPro.Web.WeldMat.Stock.StockInEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>StockInEdit</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Form2" runat="server" />
            <f:Form ID="Form2" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="10px" LabelWidth="120px" LabelAlign="Right" >
                <Items>
                    <f:HiddenField ID="hdWeldId" runat="server" />
                    <f:TextBox ID="txtWeldName" Label="txtWeldName" runat="server" />
                    <f:Button ID="btnSelect" Text="btnSelect" OnClick="btnSelect_Click" runat="server" />
                    <f:TextBox ID="txtWeldSpec" Label="txtWeldSpec" runat="server" />
                    <f:TextBox ID="txtWarrantybook" Label="txtWarrantybook" runat="server" />
                    <f:TextBox ID="txtWeldType" Label="txtWeldType" runat="server" />
                    <f:TextBox ID="txtHeartNo" Label="txtHeartNo" runat="server" />
                    <f:TextBox ID="txtWeldUnit" Label="txtWeldUnit" runat="server" />
                    <f:NumberBox ID="txtWeight" Label="txtWeight" AutoPostBack="true" OnTextChanged="txtWeight_TextChanged" runat="server" />
                    <f:NumberBox ID="txtAmount" Label="txtAmount" runat="server" />
                    <f:DropDownList ID="drpUnitStore" Label="drpUnitStore" runat="server" />
                    <f:DropDownList ID="drpMaterialman" Label="drpMaterialman" runat="server" />
                    <f:DatePicker ID="txtInStockDate" Label="txtInStockDate" runat="server" />
                    <f:DatePicker ID="txtReviewDate" Label="txtReviewDate" runat="server" />
                    <f:LinkButton ID="UploadAttach" runat="server" />
                </Items>
                <Toolbars>
                    <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                        <Items>
                            <f:Button ID="btnSave" Text="btnSave" OnClick="btnSave_Click" runat="server" />
                            <f:Button ID="btnClose" Text="btnClose" runat="server" />
                        </Items>
                    </f:Toolbar>
                </Toolbars>
            </f:Form>
            <f:Window ID="Window1" Title="" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Top" IsModal="true" Width="1000px" Height="600px" OnClose="Window1_Close" runat="server" />
            <f:Window ID="Window2" Title="" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Top" IsModal="true" Width="1000px" Height="600px" runat="server" />
    </form>
</body>
</html>
