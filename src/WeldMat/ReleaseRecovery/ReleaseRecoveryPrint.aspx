<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ReleaseRecoveryPrint.aspx.cs" Inherits="FineUIPro.Web.WeldMat.ReleaseRecovery.ReleaseRecoveryPrint" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>ReleaseRecoveryPrint</title>
</head>
<body>
    <form id="form1" runat="server">
            <asp:Label ID="Label1" Label="Label1" runat="server" />
            <asp:Label ID="txtProjectCode" Label="txtProjectCode" runat="server" />
            <asp:Label ID="txtProjectName" Label="txtProjectName" runat="server" />
            <asp:Label ID="txtUnitName" Label="txtUnitName" runat="server" />
            <asp:GridView ID="gvElectrodeRecovery" OnDataBound="gvElectrodeRecovery_DataBound" runat="server" />
    </form>
</body>
</html>
