<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DesignInputPlan.aspx.cs" Inherits="FineUIPro.Web.Design.DesignInputPlan" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>DesignInputPlan</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px" AutoScroll="true">
            <Items>
                <f:TextBox ID="txtDesignInputName" Label="DesignInputName" runat="server" />
                <f:TextBox ID="txtDesignInputNo" Label="DesignInputNo" runat="server" />
                <f:TextBox ID="txtIssuedDiscipline" Label="IssuedDiscipline" runat="server" />
                <f:DropDownList ID="drpIssuedMan" Label="IssuedMan" runat="server" />
                <f:TextBox ID="txtReceivedDiscipline" Label="ReceivedDiscipline" runat="server" />
                <f:DropDownList ID="drpReceivedMan" Label="ReceivedMan" runat="server" />
                <f:DatePicker ID="txtPlanStartDate" Label="PlanStartDate" DateFormatString="yyyy-MM-dd" runat="server" />
                <f:DatePicker ID="txtPlanEndDate" Label="PlanEndDate" DateFormatString="yyyy-MM-dd" runat="server" />
                <f:Button ID="btnSave" Text="Save" runat="server" OnClick="btnSave_Click" />
                <f:Button ID="btnClose" Text="Close" runat="server" EnablePostBack="false" />
            </Items>
        </f:Panel>
    </form>
</body>
</html>
