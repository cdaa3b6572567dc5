<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SESReportToCPTEdit.aspx.cs" Inherits="FineUIPro.Web.CPT.SESReportToCPTEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>CPT Report</title>
    <style>
        table.cpt { border-collapse: collapse; width: 100%; }
        table.cpt td, table.cpt th { border: 1px solid #999; padding: 3px 6px; }
    </style>
</head>
<body>
    <form id="form1" runat="server">
        <table id="Table1" runat="server" class="cpt">
            <tr>
                <td><img id="Img1" runat="server" src="~/Images/Null.jpg" alt="" /></td>
                <td><h3>Contractor Payment Transfer (CPT)</h3></td>
                <td><img id="Img3" runat="server" src="~/Images/Null.jpg" alt="" /></td>
            </tr>
        </table>
        <table id="Table3" runat="server" class="cpt">
            <tr>
                <td>Contract No.</td><td><asp:Label ID="lblContract_No" runat="server" /></td>
                <td>Contractor</td><td><asp:Label ID="lblContractor" runat="server" /></td>
            </tr>
            <tr>
                <td>FC Description</td><td><asp:Label ID="lblFC_Description" runat="server" /></td>
                <td>FC Price Scheme</td><td><asp:Label ID="lblFC_Price_scheme" runat="server" /></td>
            </tr>
            <tr>
                <td>Time Progress</td><td><asp:Label ID="lblTime_Progress" runat="server" /></td>
                <td>FC Start / End Date</td><td><asp:Label ID="lblFC_Start_Date" runat="server" /> ~ <asp:Label ID="lblFC_End_Date" runat="server" /></td>
            </tr>
            <tr>
                <td>Cost Progress</td><td><asp:Label ID="lblCost_Progress" runat="server" /></td>
                <td>Amount to be paid (NET)</td><td><asp:Label ID="lblAmount_tobe_NET" runat="server" /></td>
            </tr>
            <tr>
                <td>Amount to be paid (including tax)</td><td><asp:Label ID="lblAmount_tobe_Includingtax" runat="server" /></td>
                <td>Tax / Currency</td><td><asp:Label ID="lblTax" runat="server" /> <asp:Label ID="lblCurrency" runat="server" /></td>
            </tr>
            <tr>
                <td>Payment</td><td colspan="3"><asp:CheckBoxList ID="CheckBoxList" runat="server" RepeatDirection="Horizontal" /></td>
            </tr>
            <tr>
                <td>SES</td><td colspan="3"><asp:Label ID="lblSESs" runat="server" /></td>
            </tr>
            <tr>
                <td>Remark (WBS / Network)</td><td colspan="3"><asp:Label ID="lblRemark" runat="server" /></td>
            </tr>
        </table>
        <table id="Table2" runat="server" class="cpt">
            <tr>
                <td>
                    <asp:Repeater ID="Repeater_list" runat="server">
                        <HeaderTemplate>
                            <table class="cpt">
                                <tr>
                                    <th>SES</th><th>Short Description</th><th>Requisitioner</th><th>Budget</th><th>Quotation</th><th>Net Value</th>
                                    <th>Tax Value</th><th>Punishment</th><th>Deviation</th><th>Deduction</th><th>Con Days</th><th>BoQ Days</th><th>SES Days</th>
                                </tr>
                        </HeaderTemplate>
                        <ItemTemplate>
                                <tr>
                                    <td><%# Eval("SES") %></td><td><%# Eval("Short_Description") %></td><td><%# Eval("Requistioner") %></td>
                                    <td><%# Eval("Budget", "{0:0.00}") %></td><td><%# Eval("Quotation", "{0:0.00}") %></td><td><%# Eval("Net_Value", "{0:0.00}") %></td>
                                    <td><%# Eval("Tax_Value", "{0:0.00}") %></td><td><%# Eval("Punishment", "{0:0.00}") %></td><td><%# Eval("Deviation") %></td>
                                    <td><%# Eval("Deduction") %></td><td><%# Eval("Con_Days") %></td><td><%# Eval("BoQ_Days") %></td><td><%# Eval("SES_Days") %></td>
                                </tr>
                        </ItemTemplate>
                        <FooterTemplate>
                            </table>
                        </FooterTemplate>
                    </asp:Repeater>
                </td>
            </tr>
        </table>
    </form>
</body>
</html>
