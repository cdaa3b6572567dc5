<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="StockInitEdit.aspx.cs" Inherits="FineUIPro.Web.WeldMat.Stock.StockInitEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>StockInitEdit</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Form2" runat="server" />
            <f:Form ID="Form2" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="10px" LabelWidth="120px" LabelAlign="Right" >
                <Items>
                    <f:HiddenField ID="hdWeldId" runat="server" />
                    <f:TextBox ID="txtWeldName" Label="焊材名称" runat="server" />
                    <f:Button ID="btnSelect" Text="选择" OnClick="btnSelect_Click" runat="server" />
                    <f:TextBox ID="txtWeldSpec" Label="规格" runat="server" />
                    <f:TextBox ID="txtWarrantybook" Label="质保书编号" runat="server" />
                    <f:TextBox ID="txtWeldType" Label="焊材类型" runat="server" />
                    <f:TextBox ID="txtHeartNo" Label="炉批号" runat="server" />
                    <f:TextBox ID="txtWeldUnit" Label="单位" runat="server" />
                    <f:NumberBox ID="txtWeight" Label="重量" AutoPostBack="true" OnTextChanged="txtWeight_TextChanged" runat="server" />
                    <f:NumberBox ID="txtAmount" Label="数量" runat="server" />
                    <f:NumberBox ID="txtRecWeight" Label="回收重量" AutoPostBack="true" OnTextChanged="txtRecWeight_TextChanged" runat="server" />
                    <f:NumberBox ID="txtRecAmount" Label="回收数量" runat="server" />
                    <f:DropDownList ID="drpUnitStore" Label="仓库" runat="server" />
                    <f:DropDownList ID="drpMaterialman" Label="材料员" runat="server" />
                    <f:DatePicker ID="txtInStockDate" Label="入库日期" runat="server" />
                    <f:DatePicker ID="txtReviewDate" Label="复验日期" runat="server" />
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
            <f:Window ID="Window1" Title="" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Top" IsModal="true" Width="1000px" Height="600px" OnClose="Window1_Close" runat="server" />
            <f:Window ID="Window2" Title="" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Top" IsModal="true" Width="1000px" Height="600px" runat="server" />
    </form>
</body>
</html>
