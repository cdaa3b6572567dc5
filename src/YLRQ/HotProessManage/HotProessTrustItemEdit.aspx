<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="HotProessTrustItemEdit.aspx.cs" Inherits="FineUIPro.Web.YLRQ.HotProessManage.HotProessTrustItemEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>HotProessTrustItemEdit</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:TextBox ID="txtWeldingCode" runat="server" Label="txtWeldingCode" />
                <f:Tree ID="tvControlItem" runat="server" ShowHeader="false" OnNodeCommand="tvControlItem_NodeCommand" EnableSingleClickExpand="false" />
                <f:Grid ID="Grid1" runat="server" Title="HotProessTrustItemEdit" DataKeyNames="Id" DataIDField="Id" EnableCheckBoxSelect="true" EnableMultiSelect="true" OnSort="Grid1_Sort" AllowSorting="true" >
                    <Columns>
                    </Columns>
                </f:Grid>
                <f:TextBox ID="txtJointNo" runat="server" Label="txtJointNo" />
                <f:Label ID="ww" runat="server" Label="ww" />
                <f:RadioButtonList ID="rblIsWeld" runat="server" Label="rblIsWeld" OnSelectedIndexChanged="rblIsWeld_SelectedIndexChanged" AutoPostBack="true"><f:RadioItem Text="是" Value="True" /><f:RadioItem Text="否" Value="False" Selected="true" /></f:RadioButtonList>
                <f:Button ID="btnAccept" runat="server" Text="btnAccept" OnClick="btnAccept_Click" />
            </Items>
        </f:Panel>
        
    </form>
</body>
</html>
