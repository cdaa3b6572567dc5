<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AddNotice.aspx.cs" Inherits="FineUIPro.Web.common.Notice.AddNotice" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>通知</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="SimpleForm1" runat="server" />
        <f:Form ID="SimpleForm1" ShowBorder="false" ShowHeader="false" BodyPadding="10px" LabelWidth="110px" runat="server">
            <Rows>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtNoticeCode" Label="通知编号" Required="true" ShowRedStar="true" runat="server" />
                        <f:TextBox ID="txtNoticeTitle" Label="通知标题" Required="true" ShowRedStar="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DropDownList ID="drpClearUpMan" Label="整理人" ShowRedStar="true" runat="server" />
                        <f:DropDownList ID="drpIsRelease" Label="是否发布" runat="server">
                            <f:ListItem Text="否" Value="False" Selected="true" />
                            <f:ListItem Text="是" Value="True" />
                        </f:DropDownList>
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:LinkButton ID="btnAttachUrl" Label="附件" Text="上传和查看" OnClick="btnAttachUrl_Click" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextArea ID="txtMainContent" Label="主要内容" Height="120px" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow ID="trSystems" runat="server">
                    <Items>
                        <f:DropDownList ID="drpSystems" Label="发布到系统" EnableMultiSelect="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow ID="trProjects" runat="server">
                    <Items>
                        <f:DropDownList ID="drpProjects" Label="发布到项目" EnableMultiSelect="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:Label ID="Label25" Text="下一步" runat="server" />
                        <f:Label ID="lbHidden" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DropDownList ID="drpSignStep" Label="办理步骤" runat="server">
                            <f:ListItem Text="审核" Value="1" />
                        </f:DropDownList>
                        <f:DropDownList ID="drpSignMan" Label="办理人员" ShowRedStar="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:HiddenField ID="hdCompileMan" runat="server" />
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
        <f:Window ID="WindowAtt" Title="附件" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Parent" EnableResize="true" IsModal="true" Width="700px" Height="500px" runat="server">
        </f:Window>
    </form>
</body>
</html>
