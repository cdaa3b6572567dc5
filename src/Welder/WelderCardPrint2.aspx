<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WelderCardPrint2.aspx.cs" Inherits="FineUIPro.Web.Welder.WelderCardPrint2" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>焊工卡</title>
</head>
<body>
    <form id="form1" runat="server">
        <table id="Table1" runat="server" border="1" cellspacing="0" style="border-collapse:collapse;width:100%">
        </table>
        <table id="tabbtn" runat="server" border="1" cellspacing="0" style="border-collapse:collapse;width:100%">
        <tr>
        <td>
        <asp:Image ID="image15" runat="server" Width="120px" />
        </td>
        <td>
        <img id="Img2" runat="server" alt="" />
        </td>
        <td>
        <img id="btnPrint" runat="server" onclick="window.print();" alt="打印" style="cursor:pointer" />
        </td>
        <td>
        <img id="Img1" runat="server" alt="" />
        </td>
        <td>
        <img id="Img3" runat="server" alt="" />
        </td>
        </tr>
        </table>
        <table id="Table5" runat="server" border="1" cellspacing="0" style="border-collapse:collapse;width:100%">
        </table>
        <table id="Table6" runat="server" border="1" cellspacing="0" style="border-collapse:collapse;width:100%">
        <tr>
        <td>
        <asp:Image ID="image1" runat="server" Width="120px" />
        </td>
        <td>
        <asp:Image ID="imgPhoto" runat="server" Width="120px" />
        </td>
        <td>
        姓名：
        <asp:Label ID="txtName" runat="server" />
        </td>
        <td>
        焊工代号：
        <asp:Label ID="txtCode" runat="server" />
        </td>
        <td>
        工作证号：
        <asp:Label ID="txtWorkCode" runat="server" />
        </td>
        <td>
        日期：
        <asp:Label ID="txtDate" runat="server" />
        </td>
        <td>
        <asp:Label ID="lbQualifyCode1" runat="server" />
        </td>
        <td>
        <asp:Label ID="lbLimitDate1" runat="server" />
        </td>
        <td>
        <asp:Label ID="lbQualifyCode2" runat="server" />
        </td>
        <td>
        <asp:Label ID="lbLimitDate2" runat="server" />
        </td>
        <td>
        <asp:Label ID="lbQualifyCode3" runat="server" />
        </td>
        <td>
        <asp:Label ID="lbLimitDate3" runat="server" />
        </td>
        <td>
        <asp:Label ID="lbQualifyCode4" runat="server" />
        </td>
        <td>
        <asp:Label ID="lbLimitDate4" runat="server" />
        </td>
        <td>
        <asp:Label ID="lbQualifyCode5" runat="server" />
        </td>
        <td>
        <asp:Label ID="lbLimitDate5" runat="server" />
        </td>
        <td>
        <asp:Label ID="lbQualifyCode6" runat="server" />
        </td>
        <td>
        <asp:Label ID="lbLimitDate6" runat="server" />
        </td>
        <td>
        <asp:Label ID="lbQualifyCode7" runat="server" />
        </td>
        <td>
        <asp:Label ID="lbLimitDate7" runat="server" />
        </td>
        <td>
        <asp:Label ID="lbQualifyCode8" runat="server" />
        </td>
        <td>
        <asp:Label ID="lbLimitDate8" runat="server" />
        </td>
        <td>
        <asp:Label ID="lbQualifyCode9" runat="server" />
        </td>
        <td>
        <asp:Label ID="lbLimitDate9" runat="server" />
        </td>
        <td>
        <asp:Label ID="lbQualifyCode10" runat="server" />
        </td>
        <td>
        <asp:Label ID="lbLimitDate10" runat="server" />
        </td>
        </tr>
        </table>
    </form>
</body>
</html>
