<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="IssuedNotice.aspx.cs" Inherits="FineUIPro.Web.Design.IssuedNotice" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>IssuedNotice</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px" AutoScroll="true">
            <Items>
                <f:TextBox ID="txtJobTitle" Label="JobTitle" runat="server" />
                <f:TextBox ID="txtJobNo" Label="JobNo" runat="server" />
                <f:TextBox ID="txtDesignStage" Label="DesignStage" runat="server" />
                <f:TextBox ID="txtMutualIssuedNo" Label="MutualIssuedNo" runat="server" />
                <f:TextBox ID="txtMutualIssuedName" Label="MutualIssuedName" runat="server" />
                <f:DatePicker ID="txtPlanMutualIssuedDate" Label="PlanMutualIssuedDate" DateFormatString="yyyy-MM-dd" runat="server" />
                <f:DatePicker ID="txtActMutualIssuedDate" Label="ActMutualIssuedDate" DateFormatString="yyyy-MM-dd" runat="server" />
                <f:TextBox ID="txtIssuedDiscipline" Label="IssuedDiscipline" runat="server" />
                <f:TextBox ID="txtReceivedDiscipline" Label="ReceivedDiscipline" runat="server" />
                <f:DropDownList ID="drpIssuedMan" Label="IssuedMan" runat="server" />
                <f:DropDownList ID="drpReceivedMan" Label="ReceivedMan" runat="server" />
                <f:RadioButtonList ID="rdIsNeedConfirm" Label="Need Confirm" runat="server" AutoPostBack="true" OnSelectedIndexChanged="rdIsNeedConfirm_OnSelectedIndexChanged"><f:RadioItem Text="Yes" Value="True" /><f:RadioItem Text="No" Value="False" Selected="true" /></f:RadioButtonList>
                <f:DropDownList ID="drpProjectMan" Label="ProjectMan" runat="server" />
                <f:TextArea ID="txtMutualIssuedDef" Label="MutualIssuedDef" Height="60px" runat="server" />
                <f:Button ID="btnPause" Text="Pause" runat="server" OnClick="btnPause_Click" />
                <f:Button ID="btnIssuedManSubmit" Text="IssuedManSubmit" runat="server" OnClick="btnIssuedManSubmit_Click" />
                <f:GroupPanel ID="Pgroup" Title="Project manager and receiver" runat="server"><Items>
                <f:TextArea ID="txtPMDef" Label="PMDef" Height="60px" runat="server" />
                <f:Button ID="btnProjectManSubmit" Text="ProjectManSubmit" runat="server" OnClick="btnProjectManSubmit_Click" />
                <f:Button ID="btnProjectManReturn" Text="ProjectManReturn" runat="server" OnClick="btnProjectManReturn_Click" />
                <f:TextArea ID="txtReceivedManDef" Label="ReceivedManDef" Height="60px" runat="server" />
                <f:Button ID="btnConfirm" Text="Confirm" runat="server" OnClick="btnConfirm_Click" />
                <f:Button ID="btnReceivedManReturn" Text="ReceivedManReturn" runat="server" OnClick="btnReceivedManReturn_Click" />
                </Items></f:GroupPanel>
                <f:Button ID="btnClose" Text="Close" runat="server" EnablePostBack="false" />
            </Items>
        </f:Panel>
    </form>
</body>
</html>
