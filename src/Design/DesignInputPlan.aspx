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
                <f:Form ID="Form2" runat="server" ShowHeader="false" ShowBorder="false" LabelWidth="160px"><Items>
                <f:TextBox ID="txtDesignInputName" Label="Design Input Name" runat="server" />
                <f:TextBox ID="txtDesignInputNo" Label="Design Input No" runat="server" />
                <f:TextBox ID="txtIssuedDiscipline" Label="Issued Discipline" runat="server" />
                <f:DropDownList ID="drpIssuedMan" Label="Issued Man" runat="server" />
                <f:TextBox ID="txtReceivedDiscipline" Label="Received Discipline" runat="server" />
                <f:DropDownList ID="drpReceivedMan" Label="Received Man" runat="server" />
                <f:DatePicker ID="txtPlanStartDate" Label="Plan Start Date" DateFormatString="yyyy-MM-dd" runat="server" />
                <f:DatePicker ID="txtPlanEndDate" Label="Plan End Date" DateFormatString="yyyy-MM-dd" runat="server" />
                </Items></f:Form>
            </Items>
            <Toolbars><f:Toolbar ID="Toolbar1" Position="Bottom" runat="server"><Items><f:ToolbarFill runat="server" />
                <f:Button ID="btnSave" Text="Save" runat="server" OnClick="btnSave_Click" />
                <f:Button ID="btnClose" Text="Close" runat="server" EnablePostBack="false" />
            </Items></f:Toolbar></Toolbars>
        </f:Panel>
    </form>
</body>
</html>
