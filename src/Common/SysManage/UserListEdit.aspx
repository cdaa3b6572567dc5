<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UserListEdit.cs" Inherits="FineUIPro.Web.common.SysManage.UserListEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>编辑用户</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="SimpleForm1" runat="server" />
        <f:Form ID="SimpleForm1" ShowBorder="false" ShowHeader="false" BodyPadding="10px" LabelWidth="100px" runat="server">
            <Rows>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtUserName" Label="姓名" Required="true" ShowRedStar="true" MaxLength="50" runat="server" />
                        <f:TextBox ID="txtAccount" Label="账号" Required="true" ShowRedStar="true" MaxLength="50" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DropDownList ID="drpRole" Label="角色" AutoPostBack="true" OnSelectedIndexChanged="drpRole_SelectedIndexChanged" runat="server" />
                        <f:TextBox ID="txtUserCode" Label="编号" MaxLength="50" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DropDownList ID="drpUnit" Label="所属单位" ShowRedStar="true" EnableEdit="true" runat="server" />
                        <f:DropDownList ID="drpDepart" Label="部门" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtEmail" Label="邮箱" MaxLength="100" runat="server" />
                        <f:TextBox ID="txtEmailPassword" Label="邮箱密码" TextMode="Password" MaxLength="50" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtPhone" Label="电话" MaxLength="50" runat="server" />
                        <f:CheckBox ID="cbIsPost" Label="在岗" Checked="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DropDownBox ID="DropDownBox1" Label="可登录系统" EnableMultiSelect="true" DataControlID="RadioButtonList1" runat="server">
                            <PopPanel>
                                <f:SimpleForm ID="SimpleForm2" ShowBorder="true" ShowHeader="false" BodyPadding="10px" Hidden="true" runat="server">
                                    <Items>
                                        <f:Label ID="Label1" Text="选择可以登录的系统：" runat="server" />
                                        <f:CheckBoxList ID="RadioButtonList1" ColumnNumber="1" runat="server" />
                                    </Items>
                                </f:SimpleForm>
                            </PopPanel>
                        </f:DropDownBox>
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:FileUpload ID="filePhoto" Label="签名" ButtonText="上传签名" ButtonOnly="true" AutoPostBack="true" OnFileSelected="filePhoto_FileSelected" runat="server" />
                        <f:Image ID="imgPhoto" ImageWidth="150px" ImageHeight="60px" runat="server" />
                    </Items>
                </f:FormRow>
            </Rows>
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Bottom" runat="server">
                    <Items>
                        <f:Button ID="btnSave" Text="保存" Icon="SystemSave" ValidateForms="SimpleForm1" OnClick="btnSave_Click" runat="server" />
                        <f:Button ID="btnClose" Text="关闭" Icon="SystemClose" EnablePostBack="false" OnClick="btnClose_Click" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
        </f:Form>
    </form>
</body>
</html>
