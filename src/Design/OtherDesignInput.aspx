<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="OtherDesignInput.aspx.cs" Inherits="FineUIPro.Web.Design.OtherDesignInput" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>OtherDesignInput</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px" AutoScroll="true">
            <Items>
                <f:TextBox ID="txtDesignInputChName" Label="DesignInputChName" runat="server" />
                <f:TextBox ID="txtDesignInputEnName" Label="DesignInputEnName" runat="server" />
                <f:TextBox ID="txtDesignInputNo" Label="DesignInputNo" runat="server" />
                <f:DropDownList ID="drpIssuedDiscipline" Label="IssuedDiscipline" runat="server" />
                <f:DropDownList ID="drpReceivedDiscipline" Label="ReceivedDiscipline" runat="server" />
                <f:Button ID="btnSave" Text="Save" runat="server" OnClick="btnSave_Click" />
                <f:Button ID="btnClose" Text="Close" runat="server" EnablePostBack="false" />
            </Items>
        </f:Panel>
    </form>
</body>
</html>
