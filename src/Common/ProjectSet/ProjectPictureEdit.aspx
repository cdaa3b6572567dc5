<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ProjectPictureEdit.aspx.cs" Inherits="FineUIPro.Web.common.ProjectSet.ProjectPictureEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>项目图片</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="SimpleForm1" runat="server" />
        <f:Form ID="SimpleForm1" ShowBorder="false" ShowHeader="false" BodyPadding="10px" LabelWidth="100px" runat="server">
            <Rows>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtProjectPictureCode" Label="编号" Required="true" ShowRedStar="true" MaxLength="50" runat="server" />
                        <f:TextBox ID="txtProjectPictureName" Label="名称" Required="true" ShowRedStar="true" MaxLength="100" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DatePicker ID="txtCreateDate" Label="日期" runat="server" />
                        <f:CheckBox ID="cbIsShow" Label="首页显示" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextArea ID="txtRemark" Label="备注" Height="60px" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:FileUpload ID="filePhoto" Label="图片" ButtonText="上传图片" ButtonOnly="true" AutoPostBack="true" OnFileSelected="filePhoto_FileSelected" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:Image ID="imgPhoto" ImageWidth="300px" runat="server" />
                    </Items>
                </f:FormRow>
            </Rows>
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Bottom" runat="server">
                    <Items>
                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                        <f:Button ID="btnSave" Text="保存" Icon="SystemSave" ValidateForms="SimpleForm1" OnClick="btnSave_Click" runat="server" />
                        <f:Button ID="btnClose" Text="关闭" Icon="SystemClose" EnablePostBack="false" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
        </f:Form>
    </form>
</body>
</html>
