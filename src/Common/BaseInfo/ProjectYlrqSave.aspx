<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ProjectYlrqSave.aspx.cs" Inherits="FineUIPro.Web.common.BaseInfo.ProjectYlrqSave" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>压力容器项目</title>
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
                        <f:DatePicker ID="txtStartDate" Label="开工日期" runat="server" />
                        <f:DatePicker ID="txtEndDate" Label="竣工日期" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtEquipmentName" Label="设备名称" runat="server" />
                        <f:TextBox ID="txtTagNum" Label="位号" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DropDownList ID="drpCreateMan" Label="创建人" ShowRedStar="true" runat="server" />
                        <f:DropDownList ID="ddlProjectPrincipal" Label="项目经理" ShowRedStar="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtProductNum" Label="产品编号" runat="server" />
                        <f:TextBox ID="txtBodyMaterial" Label="主体材质" runat="server" />
                    </Items>
                </f:FormRow>
            </Rows>
            <Toolbars>
                <f:Toolbar ID="Toolbar2" Position="Bottom" runat="server">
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
