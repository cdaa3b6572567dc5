<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DataInEdit.aspx.cs" Inherits="FineUIPro.Web.HJGL.DataIn.DataInEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>DataInEdit</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
                <f:TextArea ID="lbErrCout" runat="server" Label="错误信息" Readonly="true" />
                <f:TextBox ID="txtValue1" runat="server" Label="Value1" />
                <f:TextBox ID="txtValue2" runat="server" Label="Value2" />
                <f:TextBox ID="txtValue3" runat="server" Label="Value3" />
                <f:TextBox ID="txtValue4" runat="server" Label="Value4" />
                <f:TextBox ID="txtValue5" runat="server" Label="Value5" />
                <f:TextBox ID="txtValue6" runat="server" Label="Value6" />
                <f:TextBox ID="txtValue7" runat="server" Label="Value7" />
                <f:TextBox ID="txtValue8" runat="server" Label="Value8" />
                <f:TextBox ID="txtValue9" runat="server" Label="Value9" />
                <f:TextBox ID="txtValue10" runat="server" Label="Value10" />
                <f:TextBox ID="txtValue11" runat="server" Label="Value11" />
                <f:TextBox ID="txtValue12" runat="server" Label="Value12" />
                <f:TextBox ID="txtValue13" runat="server" Label="Value13" />
                <f:TextBox ID="txtValue14" runat="server" Label="Value14" />
                <f:TextBox ID="txtValue15" runat="server" Label="Value15" />
                <f:TextBox ID="txtValue16" runat="server" Label="Value16" />
                <f:TextBox ID="txtValue17" runat="server" Label="Value17" />
                <f:TextBox ID="txtValue18" runat="server" Label="Value18" />
                <f:TextBox ID="txtValue19" runat="server" Label="Value19" />
                <f:TextBox ID="txtValue20" runat="server" Label="Value20" />
                <f:TextBox ID="txtValue21" runat="server" Label="Value21" />
                <f:TextBox ID="txtValue22" runat="server" Label="Value22" />
                <f:TextBox ID="txtValue23" runat="server" Label="Value23" />
                <f:TextBox ID="txtValue24" runat="server" Label="Value24" />
                <f:TextBox ID="txtValue25" runat="server" Label="Value25" />
                <f:TextBox ID="txtValue26" runat="server" Label="Value26" />
                <f:TextBox ID="txtValue27" runat="server" Label="Value27" />
                <f:TextBox ID="txtValue28" runat="server" Label="Value28" />
                <f:TextBox ID="txtValue29" runat="server" Label="Value29" />
                <f:TextBox ID="txtValue30" runat="server" Label="Value30" />
                <f:TextBox ID="txtValue31" runat="server" Label="Value31" />
                <f:TextBox ID="txtValue32" runat="server" Label="Value32" />
                <f:TextBox ID="txtValue33" runat="server" Label="Value33" />
                <f:TextBox ID="txtValue34" runat="server" Label="Value34" />
                <f:TextBox ID="txtValue35" runat="server" Label="Value35" />
            </Items>
        </f:Panel>
    </form>
</body>
</html>
