<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UsingMatCheck.aspx.cs" Inherits="FineUIPro.Web.WeldMat.UsingSentMat.UsingMatCheck" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>领料确认</title>
    <script type="text/javascript">
        // Confirmation by the welder (flag 1) or the storeman (flag 2) of an issue (grid 1) or a return (grid 2).
        function CodeConfirm(keyId, flag, grid) {
            window.location.href = 'CodeConfirm.aspx?keyId=' + encodeURIComponent(keyId) + '&flag=' + flag + '&grid=' + grid;
        }
        function FingerConfirm(keyId, flag, grid) {
            window.location.href = '../../FingerMark/FingerConfirm.aspx?keyId=' + encodeURIComponent(keyId) + '&flag=' + flag + '&grid=' + grid;
        }
        function FaceConfirm(keyId, flag, grid) {
            window.location.href = '../../RLSB/FaceConfirm.aspx?keyId=' + encodeURIComponent(keyId) + '&flag=' + flag + '&grid=' + grid;
        }
        function ReportPrint(reportId, keyId, varValue) {
            window.open('../../Common/ReportPrint/ExReportPrint.aspx?ispop=1&reportId=' + reportId + '&replaceParameter=' + encodeURIComponent(keyId) + '&varValue=' + varValue + '&projectId=0');
        }
        function DoSpeak(text) {
            if (window.speechSynthesis && window.SpeechSynthesisUtterance) {
                window.speechSynthesis.speak(new SpeechSynthesisUtterance(text));
            }
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <table style="padding: 20px; line-height: 28px;">
            <tr><td>领料人：</td><td><asp:Label ID="txtName" runat="server" /></td></tr>
            <tr><td>保管员：</td><td><asp:Label ID="txtStoreMan" runat="server" /></td></tr>
            <tr><td>焊材名称：</td><td><asp:Label ID="txtWeldName" runat="server" /></td></tr>
            <tr><td>规格：</td><td><asp:Label ID="txtWeldSpec" runat="server" /></td></tr>
            <tr><td><asp:Label ID="lbAmount" runat="server" Text="领用数量：" /></td><td><asp:Label ID="txtAmount" runat="server" /></td></tr>
            <tr><td><asp:Label ID="lbDatetime" runat="server" Text="领用时间：" /></td><td><asp:Label ID="txtDatetime" runat="server" /></td></tr>
            <tr><td>质保书编号：</td><td><asp:Label ID="txtWarrantybook" runat="server" /></td></tr>
            <tr><td>自编号：</td><td><asp:Label ID="txtNumber" runat="server" /></td></tr>
            <tr><td><asp:Label ID="lbRetrunTop" runat="server" Text="焊条头数量：" Visible="false" /></td><td><asp:Label ID="txtRetrunTop" runat="server" Visible="false" /></td></tr>
            <tr>
                <td colspan="2">
                    <asp:Button ID="btnWelder" runat="server" Text="焊工确认" OnClick="btnWelder_Click" />
                    <asp:Button ID="btnStoreMam" runat="server" Text="保管员确认" OnClick="btnStoreMam_Click" />
                    <asp:Button ID="btnPrinter" runat="server" Text="打印" OnClick="btnPrinter_Click" />
                </td>
            </tr>
        </table>
    </form>
</body>
</html>
