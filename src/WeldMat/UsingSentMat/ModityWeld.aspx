<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ModityWeld.aspx.cs" Inherits="FineUIPro.Web.WeldMat.UsingSentMat.ModityWeld" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>ModityWeld</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="SimpleForm1" runat="server" />
            <f:Form ID="SimpleForm1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="10px" LabelWidth="120px" LabelAlign="Right" >
                <Items>
                    <f:Label ID="lbOldWeldJoint" runat="server" />
                    <f:TextBox ID="txtWeldJoint" Label="焊口" runat="server" />
                </Items>
                <Toolbars>
                    <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                        <Items>
                            <f:Button ID="btnSave" Text="保存" OnClick="btnSave_Click" runat="server" />
                        </Items>
                    </f:Toolbar>
                </Toolbars>
            </f:Form>
    </form>
</body>
</html>
