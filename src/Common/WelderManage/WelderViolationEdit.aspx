<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WelderViolationEdit.aspx.cs" Inherits="FineUIPro.Web.common.WelderManage.WelderViolationEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>焊工违章</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="SimpleForm1" runat="server" />
        <f:Form ID="SimpleForm1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="10px" LabelWidth="110px" LabelAlign="Right">
            <Items>
                <f:TextBox ID="txtWelderCode" Label="焊工代号" Readonly="true" runat="server" />
                <f:TextBox ID="txtWelderName" Label="焊工姓名" Readonly="true" runat="server" />
                <f:DropDownList ID="drpUnit" Label="单位" EnableEdit="true" runat="server" />
                <f:DatePicker ID="txtViolationDate" Label="违章日期" runat="server" />
                <f:DropDownList ID="drpViolationFlag" Label="违章级别" AutoPostBack="true" OnSelectedIndexChanged="drpViolationFlag_OnSelectedIndexChanged" runat="server">
                    <f:ListItem Text="- 请选择 -" Value="0" />
                    <f:ListItem Text="一般违章" Value="1" />
                    <f:ListItem Text="严重违章" Value="2" />
                    <f:ListItem Text="零容忍" Value="3" />
                </f:DropDownList>
                <f:DropDownList ID="drpViolationType" Label="违章类型" ShowRedStar="true" runat="server" />
                <f:DropDownList ID="drpResults" Label="处理结果" runat="server" />
                <f:TextBox ID="txtSpecialNote" Label="特别说明" runat="server" />
                <f:TextBox ID="txtProject" Label="项目" runat="server" />
                <f:DropDownList ID="drpRecordMan" Label="记录人" EnableEdit="true" runat="server" />
            </Items>
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Bottom" ToolbarAlign="Right" runat="server">
                    <Items>
                        <f:HiddenField ID="hdWelderId" runat="server" />
                        <f:Button ID="btnSave" Text="保存" Icon="SystemSave" OnClick="btnSave_Click" runat="server" />
                        <f:Button ID="btnClose" Text="关闭" Icon="SystemClose" EnablePostBack="false" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
        </f:Form>
    </form>
</body>
</html>
