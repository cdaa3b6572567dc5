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
            <asp:Label ID="txtProjectCode" Label="项目编号" runat="server" />
            <asp:Label ID="txtProjectName" Label="项目名称" runat="server" />
            <asp:Label ID="txtUnitName" Label="单位" runat="server" />
            <asp:GridView ID="gvElectrodeRecovery" OnDataBound="gvElectrodeRecovery_DataBound" runat="server" />
    </form>
</body>
</html>
