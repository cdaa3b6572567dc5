<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RepairNoticePrint.aspx.cs" Inherits="FineUIPro.Web.HJGL.RepairManage.RepairNoticePrint" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>返修通知单</title>
    <style type="text/css">
        table.print { border-collapse: collapse; }
        table.print td, table.print th { border: 1px solid #000; padding: 2px 4px; text-align: center; }
    </style>
</head>
<body>
    <form id="form1" runat="server">
        <table id="tabbtn" runat="server">
            <tr>
                <td><img id="Img2" runat="server" src="~/Images/Null.jpg" alt="" /></td>
                <td><img id="btnPrint" runat="server" src="~/Images/Null.jpg" alt="打印" onclick="window.print();" /><input type="button" value="打印" onclick="window.print();" /></td>
                <td><img id="Img1" runat="server" src="~/Images/Null.jpg" alt="" /><img id="Img3" runat="server" src="~/Images/Null.jpg" alt="" /></td>
            </tr>
        </table>
        <table id="Table1" runat="server">
            <tr><td><asp:Image ID="image15" runat="server" ImageUrl="~/Images/Null.jpg" /></td><td><h3>返修通知单</h3></td></tr>
        </table>
        <table id="Table5" runat="server">
            <tr><td>工程编号：<asp:Label ID="lblProjectCode" runat="server" /></td><td>单位工程：<asp:Label ID="lblUnitName" runat="server" /></td></tr>
        </table>
        <table id="Table6" runat="server"><tr><td></td></tr></table>
        <table id="Table2" runat="server">
            <tr><td>管线号：<asp:Label ID="lblCode" runat="server" /></td><td>工程名称：<asp:Label ID="lblName" runat="server" /></td></tr>
        </table>
        <asp:GridView ID="gvGrid" runat="server" CssClass="print" AutoGenerateColumns="false">
            <Columns>
                <asp:BoundField HeaderText="片号" DataField="FilmNum" />
                <asp:BoundField HeaderText="返修次数" DataField="RepairMark" />
                <asp:BoundField HeaderText="缺陷性质" DataField="DefectNature" />
                <asp:TemplateField HeaderText="焊工"><ItemTemplate><%# ConvertWelder(Eval("JOT_ID")) %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="拍片数"><ItemTemplate><%# ConvertFilmNum(Eval("RepairItemRecordId")) %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="缺陷级别"><ItemTemplate><%# ConvertDefectResult(Eval("RepairItemRecordId")) %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="备注"><ItemTemplate><%# ConvertRemark(Eval("RepairItemRecordId")) %></ItemTemplate></asp:TemplateField>
            </Columns>
        </asp:GridView>
        <img id="imgUrl" runat="server" src="~/Images/Null.jpg" alt="" />
        <table id="Table3" runat="server">
            <tr>
                <td>签发人：<asp:Label ID="lblSignMan" runat="server" /></td><td>签发日期：<asp:Label ID="lblSignDate" runat="server" /></td>
                <td>接收人：<asp:Label ID="lblReceiveMan" runat="server" /></td><td>接收日期：<asp:Label ID="lblReceiveDate" runat="server" /></td>
            </tr>
        </table>
    </form>
</body>
</html>
