<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ActiveXDown.aspx.cs" Inherits="FineUIPro.Web.common.SysManage.ActiveXDown" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title>控件下载</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" />
        <f:Form ID="SimpleForm1" Title="Office控件" ShowBorder="true" ShowHeader="true" BodyPadding="10px" runat="server">
            <Rows>
                <f:FormRow>
                    <Items>
                        <f:LinkButton ID="LbtnDownLoad" Text="下载Office控件（OfficeControl.rar）" OnClick="LbtnDownLoad_Click" runat="server" />
                    </Items>
                </f:FormRow>
            </Rows>
        </f:Form>
        <f:Form ID="Form2" Title="人脸扫描" ShowBorder="true" ShowHeader="true" BodyPadding="10px" runat="server">
            <Rows>
                <f:FormRow>
                    <Items>
                        <f:LinkButton ID="btnFaceScanDownLoad" Text="下载人脸扫描手动注册程序" OnClick="btnFaceScanDownLoad_Click" runat="server" />
                    </Items>
                </f:FormRow>
            </Rows>
        </f:Form>
        <f:Form ID="FormBottom" ShowBorder="false" ShowHeader="false" BodyPadding="10px" runat="server">
            <Rows>
                <f:FormRow>
                    <Items>
                        <f:Label ID="Label2" Text="下载后解压，按说明安装。" runat="server" />
                    </Items>
                </f:FormRow>
            </Rows>
        </f:Form>
    </form>
</body>
</html>
