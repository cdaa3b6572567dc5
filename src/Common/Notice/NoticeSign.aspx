<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="NoticeSign.aspx.cs" Inherits="FineUIPro.Web.common.Notice.NoticeSign" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>通知办理</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="SimpleForm1" runat="server" />
        <f:Form ID="SimpleForm1" ShowBorder="false" ShowHeader="false" BodyPadding="10px" LabelWidth="110px" runat="server">
            <Rows>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtNoticeCode" Label="通知编号" Readonly="true" runat="server" />
                        <f:TextBox ID="txtNoticeTitle" Label="通知标题" Readonly="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtClearUpMan" Label="整理人" Readonly="true" runat="server" />
                        <f:TextBox ID="txtIsRelease" Label="是否发布" Readonly="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:LinkButton ID="btnAttachUrl" Label="附件" Text="上传和查看" OnClick="btnAttachUrl_Click" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextArea ID="txtMainContent" Label="主要内容" Height="70px" Readonly="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow ID="trSystems" runat="server">
                    <Items>
                        <f:TextBox ID="txtSystems" Label="发布到系统" Readonly="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow ID="trProjects" runat="server">
                    <Items>
                        <f:TextBox ID="txtProjects" Label="发布到项目" Readonly="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:Grid ID="Grid1" Title="办理记录" ShowHeader="true" ShowBorder="true" Height="160px" DataKeyNames="NoticeSignId" runat="server">
                            <Columns>
                                <f:RenderField ColumnID="SignStepName" DataField="SignStepName" HeaderText="步骤" Width="80px" />
                                <f:RenderField ColumnID="SignManName" DataField="SignManName" HeaderText="办理人" Width="90px" />
                                <f:RenderField ColumnID="SinaDate" DataField="SinaDate" HeaderText="办理时间" Renderer="Date" RendererArgument="yyyy-MM-dd HH:mm" Width="140px" />
                                <f:TemplateField ColumnID="IsAgree" HeaderText="是否同意" Width="80px">
                                    <ItemTemplate>
                                        <asp:Label ID="Label2" runat="server" Text='<%# Eval("IsAgreeName") %>'></asp:Label>
                                    </ItemTemplate>
                                </f:TemplateField>
                                <f:RenderField ColumnID="SignIdea" DataField="SignIdea" HeaderText="办理意见" ExpandUnusedSpace="true" />
                            </Columns>
                        </f:Grid>
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextArea ID="txtSignIdea" Label="办理意见" Height="60px" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:Label ID="Label25" Text="办理" runat="server" />
                        <f:RadioButtonList ID="rblIsAgree" Label="是否同意" AutoPostBack="true" OnSelectedIndexChanged="rblIsAgree_SelectedIndexChanged" runat="server">
                            <f:RadioItem Text="同意" Value="True" Selected="true" />
                            <f:RadioItem Text="不同意" Value="False" />
                        </f:RadioButtonList>
                        <f:Label ID="lbHidden" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DropDownList ID="drpSignStep" Label="下一步" runat="server" />
                        <f:DropDownList ID="drpSignMan" Label="办理人员" runat="server" />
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
