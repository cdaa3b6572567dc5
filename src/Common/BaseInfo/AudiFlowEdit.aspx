<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AudiFlowEdit.aspx.cs" Inherits="FineUIPro.Web.common.BaseInfo.AudiFlowEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title>审批流程</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="SimpleForm1" runat="server" />
        <f:Form ID="SimpleForm1" ShowBorder="false" ShowHeader="false" BodyPadding="10px" LabelWidth="110px" runat="server">
            <Rows>
                <f:FormRow>
                    <Items>
                        <f:NumberBox ID="txtAudiFlowStep" Label="步骤" NoDecimal="true" NoNegative="true" Required="true" ShowRedStar="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtAuditFlowName" Label="步骤名称" Required="true" ShowRedStar="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DropDownBox ID="DropDownBox1" Label="审批角色" EnableMultiSelect="true" DataControlID="RadioButtonList1" runat="server">
                            <PopPanel>
                                <f:SimpleForm ID="SimpleForm2" ShowBorder="true" ShowHeader="false" BodyPadding="10px" Hidden="true" runat="server">
                                    <Items>
                                        <f:Label ID="Label1" Text="选择审批角色：" runat="server" />
                                        <f:CheckBoxList ID="RadioButtonList1" ColumnNumber="1" runat="server" />
                                    </Items>
                                </f:SimpleForm>
                            </PopPanel>
                        </f:DropDownBox>
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:CheckBox ID="IsFlowEnd" Label="流程结束" AutoPostBack="true" OnCheckedChanged="IsFlowEnd_CheckedChanged" runat="server" />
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
