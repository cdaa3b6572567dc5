<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="StockInCheckEdit.aspx.cs" Inherits="FineUIPro.Web.WeldMat.Stock.StockInCheckEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>StockInCheckEdit</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Form2" runat="server" />
            <f:Form ID="Form2" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="10px" LabelWidth="120px" LabelAlign="Right" >
                <Items>
                    <f:Label ID="lblWeldCode" Label="lblWeldCode" runat="server" />
                    <f:Label ID="lblWeldName" Label="lblWeldName" runat="server" />
                    <f:Label ID="lblWeldSpec" Label="lblWeldSpec" runat="server" />
                    <f:Label ID="lblWarrantybook" Label="lblWarrantybook" runat="server" />
                    <f:Label ID="lblWeldType" Label="lblWeldType" runat="server" />
                    <f:Label ID="lblWeldUnit" Label="lblWeldUnit" runat="server" />
                    <f:Label ID="lblWeight" Label="lblWeight" runat="server" />
                    <f:Label ID="lblAmount" Label="lblAmount" runat="server" />
                    <f:Label ID="lblMaterialman" Label="lblMaterialman" runat="server" />
                    <f:Label ID="lblInStockDate" Label="lblInStockDate" runat="server" />
                    <f:DropDownList ID="drpReviewMan" Label="drpReviewMan" runat="server" />
                    <f:DatePicker ID="txtReviewDate" Label="txtReviewDate" runat="server" />
                    <f:RadioButtonList ID="rblReviewResult" Label="rblReviewResult" runat="server">
                        <f:RadioItem Text="是" Value="true" Selected="true" />
                        <f:RadioItem Text="否" Value="false" />
                    </f:RadioButtonList>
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
            <f:Window ID="Window1" Title="" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Top" IsModal="true" Width="1000px" Height="600px" runat="server" />
    </form>
</body>
</html>
