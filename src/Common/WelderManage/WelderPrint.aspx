<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WelderPrint.aspx.cs" Inherits="FineUIPro.Web.common.WelderManage.WelderPrint" %>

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
        <table id="Table2" runat="server" border="1" cellspacing="0" style="border-collapse:collapse;width:100%">
        <tr>
        <td>
        <asp:Image ID="imgQRcode" runat="server" Width="120px" />
        </td>
        <td>
        <asp:Image ID="Image1" runat="server" Width="120px" />
        </td>
        <td id="Td1" runat="server">
        姓名：
        <asp:Label ID="lblWelderName" runat="server" />
        </td>
        <td>
        焊工钢印号：
        <asp:Label ID="lblWelderStampNO" runat="server" />
        </td>
        <td>
        单位：
        <asp:Label ID="lblContractor" runat="server" />
        </td>
        <td>
        有效期：
        <asp:Label ID="txtLimitDate" runat="server" />
        </td>
        <td>
        签发人：
        <asp:Label ID="lblSignatureName" runat="server" />
        </td>
        <td>
        日期：
        <asp:Label ID="lblDate" runat="server" />
        </td>
        <td>
        <asp:Label ID="Label1" runat="server" />
        </td>
        </tr>
        </table>
        <table id="Table3" runat="server" border="1" cellspacing="0" style="border-collapse:collapse;width:100%">
        <tr id="Tr1" runat="server">
        <td id="Td4" runat="server">
        </td>
        <td id="Td5" runat="server">
        </td>
        </tr>
        <tr id="Tr2" runat="server">
        <td id="Td6" runat="server">
        </td>
        <td id="Td7" runat="server">
        </td>
        <td id="Td8" runat="server">
        </td>
        <td id="Td9" runat="server">
        </td>
        <td id="Td10" runat="server">
        </td>
        <td id="Td11" runat="server">
        </td>
        <td id="Td12" runat="server">
        </td>
        <td id="Td13" runat="server">
        </td>
        </tr>
        <tr id="Tr3" runat="server">
        <td id="Td14" runat="server">
        </td>
        <td id="Td15" runat="server">
        </td>
        <td id="Td16" runat="server">
        </td>
        <td id="Td17" runat="server">
        </td>
        <td id="Td18" runat="server">
        </td>
        <td id="Td19" runat="server">
        </td>
        <td id="Td20" runat="server">
        </td>
        <td id="Td21" runat="server">
        </td>
        </tr>
        <tr id="Tr4" runat="server">
        <td id="Td22" runat="server">
        <asp:Label ID="lblDate1" runat="server" />
        </td>
        <td id="Td23" runat="server">
        <asp:Label ID="lblQualificationItem1" runat="server" />
        </td>
        <td id="Td24" runat="server">
        <asp:Label ID="lblProcess1" runat="server" />
        </td>
        <td id="Td25" runat="server">
        <asp:Label ID="lblBaseMaterial1" runat="server" />
        </td>
        <td id="Td26" runat="server">
        <asp:Label ID="lblThkRange1" runat="server" />
        </td>
        <td id="Td27" runat="server">
        <asp:Label ID="lblDiaRange1" runat="server" />
        </td>
        <td id="Td28" runat="server">
        <asp:Label ID="lblPosition1" runat="server" />
        </td>
        <td id="Td29" runat="server">
        <asp:Label ID="lblRemark1" runat="server" />
        </td>
        </tr>
        <tr id="Tr5" runat="server">
        <td id="Td30" runat="server">
        <asp:Label ID="lblDate2" runat="server" />
        </td>
        <td id="Td31" runat="server">
        <asp:Label ID="lblQualificationItem2" runat="server" />
        </td>
        <td id="Td32" runat="server">
        <asp:Label ID="lblProcess2" runat="server" />
        </td>
        <td id="Td33" runat="server">
        <asp:Label ID="lblBaseMaterial2" runat="server" />
        </td>
        <td id="Td34" runat="server">
        <asp:Label ID="lblThkRange2" runat="server" />
        </td>
        <td id="Td35" runat="server">
        <asp:Label ID="lblDiaRange2" runat="server" />
        </td>
        <td id="Td36" runat="server">
        <asp:Label ID="lblPosition2" runat="server" />
        </td>
        <td id="Td37" runat="server">
        <asp:Label ID="lblRemark2" runat="server" />
        </td>
        </tr>
        <tr id="Tr6" runat="server">
        <td id="Td38" runat="server">
        <asp:Label ID="lblDate3" runat="server" />
        </td>
        <td id="Td39" runat="server">
        <asp:Label ID="lblQualificationItem3" runat="server" />
        </td>
        <td id="Td40" runat="server">
        <asp:Label ID="lblProcess3" runat="server" />
        </td>
        <td id="Td41" runat="server">
        <asp:Label ID="lblBaseMaterial3" runat="server" />
        </td>
        <td id="Td42" runat="server">
        <asp:Label ID="lblThkRange3" runat="server" />
        </td>
        <td id="Td43" runat="server">
        <asp:Label ID="lblDiaRange3" runat="server" />
        </td>
        <td id="Td44" runat="server">
        <asp:Label ID="lblPosition3" runat="server" />
        </td>
        <td id="Td45" runat="server">
        <asp:Label ID="lblRemark3" runat="server" />
        </td>
        </tr>
        <tr id="Tr7" runat="server">
        <td id="Td46" runat="server">
        <asp:Label ID="lblDate4" runat="server" />
        </td>
        <td id="Td47" runat="server">
        <asp:Label ID="lblQualificationItem4" runat="server" />
        </td>
        <td>
        <asp:Label ID="lblProcess4" runat="server" />
        </td>
        <td>
        <asp:Label ID="lblBaseMaterial4" runat="server" />
        </td>
        <td>
        <asp:Label ID="lblThkRange4" runat="server" />
        </td>
        <td>
        <asp:Label ID="lblDiaRange4" runat="server" />
        </td>
        <td>
        <asp:Label ID="lblPosition4" runat="server" />
        </td>
        <td>
        <asp:Label ID="lblRemark4" runat="server" />
        </td>
        <td>
        <asp:Label ID="lblDate5" runat="server" />
        </td>
        <td>
        <asp:Label ID="lblQualificationItem5" runat="server" />
        </td>
        <td>
        <asp:Label ID="lblProcess5" runat="server" />
        </td>
        <td>
        <asp:Label ID="lblBaseMaterial5" runat="server" />
        </td>
        <td>
        <asp:Label ID="lblThkRange5" runat="server" />
        </td>
        <td>
        <asp:Label ID="lblDiaRange5" runat="server" />
        </td>
        <td>
        <asp:Label ID="lblPosition5" runat="server" />
        </td>
        <td>
        <asp:Label ID="lblRemark5" runat="server" />
        </td>
        </tr>
        </table>
    </form>
</body>
</html>
