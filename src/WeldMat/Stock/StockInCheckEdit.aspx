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
                    <f:Label ID="lblWeldCode" Label="焊材编号" runat="server" />
                    <f:Label ID="lblWeldName" Label="焊材名称" runat="server" />
                    <f:Label ID="lblWeldSpec" Label="规格" runat="server" />
                    <f:Label ID="lblWarrantybook" Label="质保书编号" runat="server" />
                    <f:Label ID="lblWeldType" Label="焊材类型" runat="server" />
                    <f:Label ID="lblWeldUnit" Label="单位" runat="server" />
                    <f:Label ID="lblWeight" Label="重量" runat="server" />
                    <f:Label ID="lblAmount" Label="数量" runat="server" />
                    <f:Label ID="lblMaterialman" Label="材料员" runat="server" />
                    <f:Label ID="lblInStockDate" Label="入库日期" runat="server" />
                    <f:DropDownList ID="drpReviewMan" Label="复验人" runat="server" />
                    <f:DatePicker ID="txtReviewDate" Label="复验日期" runat="server" />
                    <f:RadioButtonList ID="rblReviewResult" Label="复验结果" runat="server">
                        <f:RadioItem Text="合格" Value="1" Selected="true" />
                        <f:RadioItem Text="不合格" Value="0" />
                    </f:RadioButtonList>
                    <f:LinkButton ID="UploadAttach" runat="server" />
                </Items>
                <Toolbars>
                    <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                        <Items>
                            <f:Button ID="btnSave" Text="保存" OnClick="btnSave_Click" runat="server" />
                            <f:Button ID="btnClose" Text="关闭" EnablePostBack="false" runat="server" />
                        </Items>
                    </f:Toolbar>
                </Toolbars>
            </f:Form>
            <f:Window ID="Window1" Title="" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Top" IsModal="true" Width="1000px" Height="600px" runat="server" />
    </form>
</body>
</html>
