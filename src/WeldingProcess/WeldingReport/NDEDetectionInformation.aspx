<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="NDEDetectionInformation.aspx.cs" Inherits="FineUIPro.Web.WeldingProcess.WeldingReport.NDEDetectionInformation" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>NDEDetectionInformation</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:DatePicker ID="txtDate" runat="server" Label="Date" />
                <f:Button ID="BtnAnalyse" runat="server" Text="统计" OnClick="BtnAnalyse_Click" />
                <f:Button ID="btnOut" runat="server" Text="Out" OnClick="btnOut_Click" />
            </Items>
        </f:Panel>
        <table id="Table1" runat="server">
            <tr>
                <td>
                    <div id="divRT" runat="server">
                        <asp:GridView ID="gvRT" runat="server" AutoGenerateColumns="true" OnRowCreated="gvRT_RowCreated" />
                    </div>
                    <asp:GridView ID="gvPT" runat="server" AutoGenerateColumns="true" OnRowCreated="gvPT_RowCreated" />
                    <asp:GridView ID="gvMT" runat="server" AutoGenerateColumns="true" OnRowCreated="gvMT_RowCreated" />
                    <asp:GridView ID="gvUT" runat="server" AutoGenerateColumns="true" OnRowCreated="gvUT_RowCreated" />
                    <asp:GridView ID="gvPMI" runat="server" AutoGenerateColumns="true" OnRowCreated="gvPMI_RowCreated" />
                </td>
            </tr>
        </table>
    </form>
</body>
</html>
