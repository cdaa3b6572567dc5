<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WelderManageEdit.aspx.cs" Inherits="FineUIPro.Web.common.WelderManage.WelderManageEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>焊工信息</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel2" runat="server" />
        <f:Panel ID="Panel2" runat="server" ShowBorder="false" ShowHeader="false" Layout="Fit">
            <Items>
                <f:Form ID="SimpleForm1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="10px" LabelWidth="110px" LabelAlign="Right">
                    <Items>
                        <f:Panel ID="Panel3" runat="server" ShowBorder="false" ShowHeader="false" Layout="HBox">
                            <Items>
                                <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BoxFlex="1">
                                    <Items>
                                        <f:DropDownList ID="drpPojectType" Label="项目类型" ShowRedStar="true" AutoPostBack="true" OnSelectedIndexChanged="drpPojectType_SelectedIndexChanged" runat="server" />
                                        <f:TextBox ID="txtWelderName" Label="焊工姓名" Required="true" ShowRedStar="true" MaxLength="50" runat="server" />
                                        <f:DropDownList ID="drpUnit" Label="单位" ShowRedStar="true" EnableEdit="true" runat="server" />
                                        <f:TextBox ID="txtCertificateNum" Label="证书编号" MaxLength="50" runat="server" />
                                        <f:DatePicker ID="txtBirthday" Label="出生日期" runat="server" />
                                        <f:CheckBox ID="cbIsOnDuty" Label="是否在岗" runat="server" />
                                    </Items>
                                </f:Panel>
                                <f:Panel ID="Panel4" runat="server" ShowBorder="false" ShowHeader="false" BoxFlex="1">
                                    <Items>
                                        <f:TextBox ID="txtWelderCode" Label="焊工代号" Required="true" ShowRedStar="true" MaxLength="50" runat="server" />
                                        <f:RadioButtonList ID="rblSex" Label="性别" runat="server">
                                            <f:RadioItem Text="男" Value="1" Selected="true" />
                                            <f:RadioItem Text="女" Value="2" />
                                        </f:RadioButtonList>
                                        <f:TextBox ID="txtIdentityCard" Label="身份证号" MaxLength="50" runat="server" />
                                        <f:DatePicker ID="txtCertificateValidity" Label="证书有效期" runat="server" />
                                        <f:TextBox ID="txtWelderLevel" Label="焊工等级" MaxLength="50" runat="server" />
                                    </Items>
                                </f:Panel>
                                <f:Panel ID="Panel5" runat="server" ShowBorder="false" ShowHeader="false" Width="160px">
                                    <Items>
                                        <f:Image ID="Image1" ImageWidth="120px" ImageHeight="150px" runat="server" />
                                        <f:FileUpload ID="filePhoto" ButtonText="上传照片" ButtonOnly="true" AutoPostBack="true" OnFileSelected="btnPhoto_Click" runat="server" />
                                    </Items>
                                </f:Panel>
                            </Items>
                        </f:Panel>
                        <f:Form ID="Form7" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="110px" LabelAlign="Right">
                            <Items>
                                <f:TextArea ID="txtRemark" Label="备注" Height="60px" runat="server" />
                            </Items>
                        </f:Form>
                    </Items>
                    <Toolbars>
                        <f:Toolbar ID="Toolbar1" Position="Bottom" ToolbarAlign="Right" runat="server">
                            <Items>
                                <f:LinkButton ID="UploadAttach" Text="附件" OnClick="btnAttachUrl_Click" runat="server" />
                                <f:Button ID="btnQR" Text="二维码生成" Icon="TableRefresh" OnClick="btnQR_Click" runat="server" />
                                <f:Button ID="btnSee" Text="查看二维码" Icon="Zoom" Hidden="true" OnClick="btnSee_Click" runat="server" />
                                <f:Button ID="btnSave" Text="保存" Icon="SystemSave" ValidateForms="SimpleForm1" OnClick="btnSave_Click" runat="server" />
                                <f:Button ID="btnClose" Text="关闭" Icon="SystemClose" EnablePostBack="false" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                </f:Form>
            </Items>
        </f:Panel>
        <f:Window ID="Window1" Title="附件" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" IsModal="true" CloseAction="Hide" Width="700px" Height="500px">
        </f:Window>
        <f:Window ID="Window2" Title="二维码查看" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" IsModal="true" CloseAction="Hide" Width="400px" Height="400px">
        </f:Window>
    </form>
</body>
</html>
