<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="OrganizationChart.aspx.cs" Inherits="FineUIPro.Web.common.BaseInfo.OrganizationChart" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>项目组织机构</title>
    <style type="text/css">
        .org td { border: 1px solid #999; padding: 6px; vertical-align: top; text-align: center; }
    </style>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <table id="Table1" class="org" runat="server" style="border-collapse: collapse; margin: 10px auto;">
            <tr>
                <td><asp:Button ID="btnOrganization1" runat="server" Text="业主单位组织" OnClick="btnOrganization1_Click" /></td>
                <td><b>项目部</b><asp:Label ID="lblProject" runat="server" /></td>
                <td><asp:Button ID="btnOrganization2" runat="server" Text="监理单位组织" OnClick="btnOrganization2_Click" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblSecurePrincipal" runat="server" /></td>
                <td><asp:Label ID="lblPrincipal" runat="server" /></td>
                <td><asp:Label ID="lblCN" runat="server" /></td>
            </tr>
            <tr>
                <td><asp:Button ID="btnOrganization3" runat="server" Text="分包方组织" OnClick="btnOrganization3_Click" /></td>
                <td><asp:Label ID="lblMaterialPrincipal" runat="server" /></td>
                <td>
                    <asp:Label ID="Label1" runat="server" Text="控制部" /><br />
                    <asp:Label ID="Label2" runat="server" Text="设计部" /><br />
                    <asp:Label ID="Label3" runat="server" Text="采购部" /><br />
                    <asp:Label ID="Label4" runat="server" Text="施工部" /><br />
                    <asp:Label ID="Label5" runat="server" Text="开车部" /><br />
                    <asp:Label ID="Label6" runat="server" Text="HSE部" /><br />
                    <asp:Label ID="Label7" runat="server" Text="行政部" /><br />
                    <asp:Label ID="Label8" runat="server" Text="财务部" />
                </td>
            </tr>
        </table>
    </form>
</body>
</html>
