<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WeldHotProcessCardEdit.aspx.cs" Inherits="FineUIPro.Web.HJGL.WeldingManage.WeldHotProcessCardEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>WeldHotProcessCardEdit</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" />
        <f:Form ID="SimpleForm1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" LabelWidth="110px" runat="server">
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Bottom" runat="server">
                    <Items>
                        <f:Button ID="btnSave" Text="保存" OnClick="btnSave_Click" runat="server" />
                        <f:TextBox ID="txtProjectName" Label="txtProjectName" runat="server" />
                        <f:TextBox ID="txtHpcCode" Label="txtHpcCode" runat="server" />
                        <f:DropDownList ID="drpUnitId" Label="drpUnitId" runat="server" />
                        <f:DropDownList ID="drpHpcId" Label="drpHpcId" OnSelectedIndexChanged="drpHpcId_SelectedIndexChanged" AutoPostBack="true" runat="server" />
                        <f:DropDownList ID="drpguandaocz" Label="drpguandaocz" runat="server" />
                        <f:TextBox ID="txtguandaogg" Label="txtguandaogg" runat="server" />
                        <f:TextBox ID="txtjietouxs" Label="txtjietouxs" runat="server" />
                        <f:TextBox ID="txtyijuhanpin" Label="txtyijuhanpin" runat="server" />
                        <f:TextBox ID="txtkzxtxh" Label="txtkzxtxh" runat="server" />
                        <f:TextBox ID="txtjiareqixh" Label="txtjiareqixh" runat="server" />
                        <f:TextBox ID="txtcewenyq" Label="txtcewenyq" runat="server" />
                        <f:TextBox ID="txtbuchangdx" Label="txtbuchangdx" runat="server" />
                        <f:TextBox ID="txtjiaredaigd" Label="txtjiaredaigd" runat="server" />
                        <f:TextBox ID="txtbwkuandu" Label="txtbwkuandu" runat="server" />
                        <f:TextBox ID="txtbwcailao" Label="txtbwcailao" runat="server" />
                        <f:TextBox ID="txtbwdianshu" Label="txtbwdianshu" runat="server" />
                        <f:CheckBoxList ID="cblhanhouchl" Label="cblhanhouchl" runat="server" />
                        <f:TextBox ID="txtjiaresd" Label="txtjiaresd" runat="server" />
                        <f:TextBox ID="txtbwwendu" Label="txtbwwendu" runat="server" />
                        <f:TextBox ID="txtbwshijian" Label="txtbwshijian" runat="server" />
                        <f:TextBox ID="txtlenquesd" Label="txtlenquesd" runat="server" />
                        <f:TextBox ID="txtewailq" Label="txtewailq" runat="server" />
                        <f:TextBox ID="txtqishuyq" Label="txtqishuyq" runat="server" />
                        <f:FileUpload ID="FileUpload1" Label="FileUpload1" OnClick="FileUpload1_Click" runat="server" />
                        <f:FileUpload ID="FileUpload2" Label="FileUpload2" OnClick="FileUpload2_Click" runat="server" />
                        <f:Image ID="imgCewendianshc" runat="server" />
                        <f:Image ID="imgLilunhanhou" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
            <Rows>
            </Rows>
        </f:Form>
    </form>
</body>
</html>
