<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WelderSave.aspx.cs" Inherits="FineUIPro.Web.common.WelderManage.WelderSave" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>焊工信息</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="SimpleForm1" runat="server" />
        <f:Form ID="SimpleForm1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="10px" LabelWidth="110px" LabelAlign="Right">
            <Items>
                <f:DropDownList ID="drpUnit" Label="单位" ShowRedStar="true" EnableEdit="true" runat="server" />
                <f:DatePicker ID="txtRecordDate" Label="登记日期" runat="server" />
                <f:TextBox ID="txtName" Label="焊工姓名" ShowRedStar="true" MaxLength="50" runat="server" />
                <f:TextBox ID="txtCode" Label="焊工代号" ShowRedStar="true" MaxLength="50" runat="server" />
                <f:DatePicker ID="txtBirthday" Label="出生日期" runat="server" />
                <f:RadioButtonList ID="drpSex" Label="性别" runat="server">
                    <f:RadioItem Text="男" Value="1" Selected="true" />
                    <f:RadioItem Text="女" Value="2" />
                </f:RadioButtonList>
                <f:TextBox ID="txtWorkCode" Label="工作证号" MaxLength="50" runat="server" />
                <f:DatePicker ID="txtLimitDate" Label="有效期" runat="server" />
                <f:TextBox ID="txtClass" Label="班组" MaxLength="50" runat="server" />
                <f:CheckBox ID="drpIfOnGuard" Label="是否在岗" Checked="true" runat="server" />
                <f:TextBox ID="txtIdentityCard" Label="身份证号" ShowRedStar="true" MaxLength="50" runat="server" />
                <f:Button ID="btnQR" Text="二维码生成" Icon="TableRefresh" OnClick="btnQR_Click" runat="server" />
                <f:Button ID="btnSee" Text="查看二维码" Icon="Zoom" Hidden="true" OnClick="btnSee_Click" runat="server" />
                <f:TextArea ID="txtRemark" Label="备注" Height="60px" runat="server" />
                <f:FileUpload ID="filePhoto" Label="照片" ButtonText="上传照片" ButtonOnly="true" AutoPostBack="true" OnFileSelected="filePhoto_FileSelected" runat="server" />
                <f:Image ID="imgPhoto" ImageWidth="120px" ImageHeight="150px" runat="server" />
            </Items>
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Bottom" ToolbarAlign="Right" runat="server">
                    <Items>
                        <f:Button ID="lbWelderRead" Text="登记指纹" Icon="User" OnClick="lbWelderRead_Click" runat="server" />
                        <f:Button ID="btnWelderFaceRead" Text="人脸采集" Icon="User" OnClick="btnWelderFaceRead_Click" runat="server" />
                        <f:Button ID="btnSave" Text="提交" Icon="SystemSave" OnClick="btnSave_Click" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
        </f:Form>
        <f:Window ID="Window1" Title="焊工二维码" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" IsModal="true" CloseAction="Hide" Width="450px" Height="450px">
        </f:Window>
        <f:Window ID="Window2" Title="登记指纹" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" IsModal="true" CloseAction="Hide" Width="560px" Height="500px">
        </f:Window>
        <f:Window ID="Window3" Title="人脸训练" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" IsModal="true" CloseAction="Hide" Width="1260px" Height="680px">
        </f:Window>
    </form>
</body>
</html>
