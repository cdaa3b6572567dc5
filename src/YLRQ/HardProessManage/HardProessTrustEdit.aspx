<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="HardProessTrustEdit.aspx.cs" Inherits="FineUIPro.Web.YLRQ.HardProessManage.HardProessTrustEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>HardProessTrustEdit</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:HiddenField ID="hdItemsString" runat="server" Label="hdItemsString" />
                <f:Button ID="btnSave" runat="server" Text="btnSave" OnClick="btnSave_Click" />
                <f:Form ID="SimpleForm1" runat="server" ShowHeader="false" />
                <f:TextBox ID="txtProjectName" runat="server" Label="txtProjectName" />
                <f:TextBox ID="txtHardProessTrustCode" runat="server" Label="txtHardProessTrustCode" />
                <f:DropDownList ID="drpUnit" runat="server" Label="drpUnit"></f:DropDownList>
                <f:TextBox ID="txtConstructionNo" runat="server" Label="txtConstructionNo" />
                <f:DropDownList ID="drpTrustMan" runat="server" Label="drpTrustMan"></f:DropDownList>
                <f:Grid ID="Grid1" runat="server" Title="HardProessTrustEdit" DataKeyNames="Id" DataIDField="Id" EnableCheckBoxSelect="true" EnableMultiSelect="true" >
                    <Columns>
                    </Columns>
                </f:Grid>
                <f:Button ID="btnDelete" runat="server" Text="btnDelete" />
                <f:Button ID="ckSelect" runat="server" Text="ckSelect" OnClick="ckSelect_Click" />
                <f:DatePicker ID="txtTrustDate" runat="server" Label="txtTrustDate" DateFormatString="yyyy-MM-dd" />
                <f:TextBox ID="txtRemark" runat="server" Label="txtRemark" />
                <f:MenuButton ID="btnMenuDelete" runat="server" Text="btnMenuDelete" OnClick="btnMenuDelete_Click" />
            </Items>
        </f:Panel>
        <f:Window ID="Window1" Title="HardProessTrustEdit" Hidden="true" EnableIFrame="true" Target="Parent" runat="server" IsModal="true" Width="1000px" Height="600px" CloseAction="HidePostBack" OnClose="Window1_Close"></f:Window>
    </form>
</body>
</html>
