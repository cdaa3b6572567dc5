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
                <f:Form ID="Form2" runat="server" ShowHeader="false" ShowBorder="false" LabelWidth="160px"><Items>
                <f:TextBox ID="txtJobTitle" Label="Job Title" runat="server" />
                <f:TextBox ID="txtJobNo" Label="Job No" runat="server" />
                <f:TextBox ID="txtDesignStage" Label="Design Stage" runat="server" />
                <f:TextBox ID="txtMutualIssuedNo" Label="Mutual Issued No" runat="server" />
                <f:TextBox ID="txtMutualIssuedName" Label="Mutual Issued Name" runat="server" />
                <f:DatePicker ID="txtPlanMutualIssuedDate" Label="Plan Mutual Issued Date" DateFormatString="yyyy-MM-dd" runat="server" />
                <f:DatePicker ID="txtActMutualIssuedDate" Label="Act Mutual Issued Date" DateFormatString="yyyy-MM-dd" runat="server" />
                <f:TextBox ID="txtIssuedDiscipline" Label="Issued Discipline" runat="server" />
                <f:TextBox ID="txtReceivedDiscipline" Label="Received Discipline" runat="server" />
                <f:DropDownList ID="drpIssuedMan" Label="Issued Man" runat="server" />
                <f:DropDownList ID="drpReceivedMan" Label="Received Man" runat="server" />
                <f:RadioButtonList ID="rdIsNeedConfirm" Label="Need Confirm" runat="server" AutoPostBack="true" OnSelectedIndexChanged="rdIsNeedConfirm_OnSelectedIndexChanged"><f:RadioItem Text="Yes" Value="True" /><f:RadioItem Text="No" Value="False" Selected="true" /></f:RadioButtonList>
                <f:DropDownList ID="drpProjectMan" Label="Project Man" runat="server" />
                </Items></f:Form>
                <f:Panel ID="Panel2" runat="server" Title="Issuer" ShowHeader="true" ShowBorder="true"><Items>
                <f:TextArea ID="txtMutualIssuedDef" Label="Mutual Issued Def" Height="60px" runat="server" />
                <f:Button ID="btnPause" Text="Pause" runat="server" OnClick="btnPause_Click" />
                <f:Button ID="btnIssuedManSubmit" Text="Issued Man Submit" runat="server" OnClick="btnIssuedManSubmit_Click" />
                </Items></f:Panel>
                <f:GroupPanel ID="Pgroup" Title="Project manager" runat="server"><Items>
                <f:Panel ID="Panel3" runat="server" ShowHeader="false" ShowBorder="false"><Items>
                <f:TextArea ID="txtPMDef" Label="PM opinion" Height="60px" runat="server" />
                <f:Button ID="btnProjectManSubmit" Text="Project Man Submit" runat="server" OnClick="btnProjectManSubmit_Click" />
                <f:Button ID="btnProjectManReturn" Text="Project Man Return" runat="server" OnClick="btnProjectManReturn_Click" />
                </Items></f:Panel>
                </Items></f:GroupPanel>
                <f:Panel ID="Panel4" runat="server" Title="Receiver" ShowHeader="true" ShowBorder="true"><Items>
                <f:TextArea ID="txtReceivedManDef" Label="Receiver opinion" Height="60px" runat="server" />
                <f:Button ID="btnConfirm" Text="Confirm" runat="server" OnClick="btnConfirm_Click" />
                <f:Button ID="btnReceivedManReturn" Text="Received Man Return" runat="server" OnClick="btnReceivedManReturn_Click" />
                </Items></f:Panel>
            </Items>
            <Toolbars><f:Toolbar ID="Toolbar1" Position="Bottom" runat="server"><Items><f:ToolbarFill runat="server" />
                <f:Button ID="btnClose" Text="Close" runat="server" EnablePostBack="false" />
            </Items></f:Toolbar></Toolbars>
        </f:Panel>
    </form>
</body>
</html>
