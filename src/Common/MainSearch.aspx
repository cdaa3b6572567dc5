<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MainSearch.aspx.cs" Inherits="FineUIPro.Web.common.MainSearch" %>

<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>查询</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="SimpleForm1" runat="server" />
        <f:Form ID="SimpleForm1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="10" LabelWidth="100px">
            <Items>
                <f:TextBox ID="txtKeyword" runat="server" Label="关键字" />
                <f:TextBox ID="txtContractNo" runat="server" Label="合同号" />
                <f:DropDownList ID="drpContractAdmin" runat="server" Label="合同管理员" EnableEdit="true" />
                <f:DropDownList ID="drpPricingScheme" runat="server" Label="计价方式" EnableEdit="true" />
            </Items>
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
