<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ProjectSave.aspx.cs" Inherits="FineUIPro.Web.common.BaseInfo.ProjectSave" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>项目信息</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="SimpleForm1" runat="server" />
        <f:Form ID="SimpleForm1" ShowBorder="false" ShowHeader="false" BodyPadding="10px" LabelWidth="110px" runat="server">
            <Rows>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtProjectCode" Label="施工号" Required="true" ShowRedStar="true" runat="server" />
                        <f:TextBox ID="txtProjectName" Label="项目名称" Required="true" ShowRedStar="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtShortName" Label="简称" runat="server" />
                        <f:TextBox ID="txtProjectPrincipal" Label="项目经理" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DatePicker ID="txtStartDate" Label="开工日期" runat="server" />
                        <f:DatePicker ID="txtEndDate" Label="竣工日期" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtProjectManager" Label="项目副经理" runat="server" />
                        <f:TextBox ID="txtTechnicalPrincipal" Label="技术负责人" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtSecurePrincipal" Label="HSE负责人" runat="server" />
                        <f:CheckBox ID="ckbIsClosed" Label="是否关闭" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DropDownList ID="drpCreateMan" Label="创建人" ShowRedStar="true" runat="server" />
                        <f:DropDownList ID="drpTestStandardId" Label="检测标准" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DropDownList ID="drpCheckUnit" Label="检测单位" ShowRedStar="true" runat="server" />
                        <f:TextBox ID="txtWatchUnit" Label="监理单位" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtRemark" Label="备注" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:LinkButton ID="UploadAttach" Label="附件" Text="上传附件" OnClick="btnAttachUrl_Click" runat="server" />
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
        <f:Window ID="Window1" Title="附件" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Parent" EnableResize="true" IsModal="true" Width="800px" Height="500px" runat="server">
        </f:Window>
    </form>
</body>
</html>
