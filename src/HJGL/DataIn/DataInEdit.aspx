<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DataInEdit.aspx.cs" Inherits="FineUIPro.Web.HJGL.DataIn.DataInEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>DataInEdit</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
                <f:TextArea ID="lbErrCout" runat="server" Label="错误信息" Readonly="true" />
                <f:TextBox ID="txtValue1" runat="server" Label="单位代码" />
                <f:TextBox ID="txtValue2" runat="server" Label="装置代码" />
                <f:TextBox ID="txtValue3" runat="server" Label="管线号" />
                <f:TextBox ID="txtValue4" runat="server" Label="焊口号" />
                <f:TextBox ID="txtValue5" runat="server" Label="材质1" />
                <f:TextBox ID="txtValue6" runat="server" Label="材质2" />
                <f:TextBox ID="txtValue7" runat="server" Label="第7列" />
                <f:TextBox ID="txtValue8" runat="server" Label="焊缝类型代号" />
                <f:TextBox ID="txtValue9" runat="server" Label="焊接区域" />
                <f:TextBox ID="txtValue10" runat="server" Label="焊口属性" />
                <f:TextBox ID="txtValue11" runat="server" Label="寸径数" />
                <f:TextBox ID="txtValue12" runat="server" Label="规格" />
                <f:TextBox ID="txtValue13" runat="server" Label="壁厚" />
                <f:TextBox ID="txtValue14" runat="server" Label="焊接方法代号" />
                <f:TextBox ID="txtValue15" runat="server" Label="试验压力" />
                <f:TextBox ID="txtValue16" runat="server" Label="焊条代号" />
                <f:TextBox ID="txtValue17" runat="server" Label="焊丝代号" />
                <f:TextBox ID="txtValue18" runat="server" Label="介质代号" />
                <f:TextBox ID="txtValue19" runat="server" Label="第19列" />
                <f:TextBox ID="txtValue20" runat="server" Label="设计压力" />
                <f:TextBox ID="txtValue21" runat="server" Label="设计温度" />
                <f:TextBox ID="txtValue22" runat="server" Label="坡口代号" />
                <f:TextBox ID="txtValue23" runat="server" Label="管线等级代号" />
                <f:TextBox ID="txtValue24" runat="server" Label="组件一代号" />
                <f:TextBox ID="txtValue25" runat="server" Label="组件二代号" />
                <f:TextBox ID="txtValue26" runat="server" Label="第26列" />
                <f:TextBox ID="txtValue27" runat="server" Label="第27列" />
                <f:TextBox ID="txtValue28" runat="server" Label="第28列" />
                <f:TextBox ID="txtValue29" runat="server" Label="预热温度" />
                <f:TextBox ID="txtValue30" runat="server" Label="是否热处理" />
                <f:TextBox ID="txtValue31" runat="server" Label="焊接位置" />
                <f:TextBox ID="txtValue32" runat="server" Label="外径" />
                <f:TextBox ID="txtValue33" runat="server" Label="第33列" />
                <f:TextBox ID="txtValue34" runat="server" Label="第34列" />
                <f:TextBox ID="txtValue35" runat="server" Label="公称直径" />
            </Items>
        </f:Panel>
    </form>
</body>
</html>
