<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="IsoInfoFrame.aspx.cs" Inherits="FineUIPro.Web.HJGL.WeldingManage.IsoInfoFrame" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>IsoInfoFrame</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="RegionPanel1" runat="server" />
        <f:Panel ID="RegionPanel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                    <Items>
                        <f:TextBox ID="txtIsono" Label="管线号" OnTextChanged="Tree_TextChanged" AutoPostBack="true" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
            <Items>
                <f:Tree ID="leftTree" ShowHeader="false" ShowBorder="true" EnableIcons="true" AutoScroll="true" OnNodeExpand="leftTree_TreeNodeExpanded" runat="server">
                </f:Tree>
                <f:Panel ID="mainPanel" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
                    <Items>
                    </Items>
                </f:Panel>
            </Items>
        </f:Panel>
    </form>
</body>
</html>
