<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ReleaseRecoveryPrint.aspx.cs" Inherits="FineUIPro.Web.WeldMat.ReleaseRecovery.ReleaseRecoveryPrint" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>焊材发放回收记录</title>
    <style type="text/css">
        table.print { border-collapse: collapse; }
        table.print td, table.print th { border: 1px solid #000; padding: 2px 4px; text-align: center; }
        img.sign { max-height: 30px; }
    </style>
</head>
<body>
    <form id="form1" runat="server">
        <table id="tabbtn" runat="server">
            <tr>
                <td><input type="button" value="打印" onclick="window.print();" /></td>
            </tr>
        </table>
        <h3 style="text-align: center;"><asp:Label ID="Label1" runat="server" Text="焊材发放回收记录" /></h3>
        <p>
            项目编号：<asp:Label ID="txtProjectCode" runat="server" />
            工程名称：<asp:Label ID="txtProjectName" runat="server" />
            单位：<asp:Label ID="txtUnitName" runat="server" />
        </p>
        <asp:GridView ID="gvElectrodeRecovery" runat="server" CssClass="print" AutoGenerateColumns="false" OnDataBound="gvElectrodeRecovery_DataBound">
            <Columns>
                <asp:TemplateField HeaderText="日期">
                    <ItemTemplate>
                        <f:Label ID="lblId" runat="server" Text='<%# Eval("UsingMatId") %>' Hidden="true" />
                        <%# Eval("Years") %>-<%# Eval("Months") %>-<%# Eval("Dayt") %>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="UsePosition" HeaderText="使用位置" />
                <asp:BoundField DataField="WeldName" HeaderText="焊材名称" />
                <asp:BoundField DataField="WeldSpec" HeaderText="规格" />
                <asp:BoundField DataField="Warrantybook" HeaderText="质保书编号" />
                <asp:BoundField DataField="Amount" HeaderText="领用数量" DataFormatString="{0:0.##}" />
                <asp:TemplateField HeaderText="领料人">
                    <ItemTemplate>
                        <%# Eval("UsingManName") %>
                        <f:Image ID="imgUsingManUrl" runat="server" CssClass="sign" />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="RecycleAmount" HeaderText="退回数量" DataFormatString="{0:0.##}" />
                <asp:BoundField DataField="ReturnMatTop" HeaderText="焊条头数量" />
                <asp:TemplateField HeaderText="保管员">
                    <ItemTemplate>
                        <%# Eval("StoreName") %>
                        <f:Image ID="imgStoreNameUrl" runat="server" CssClass="sign" />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
    </form>
</body>
</html>
