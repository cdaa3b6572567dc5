<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WeldingManagementBatchEdit.aspx.cs" Inherits="FineUIPro.Web.YLRQ.ConstructionManagement.WeldingManagementBatchEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>批量新增焊缝</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="SimpleForm1" runat="server" />
        <f:Form ID="SimpleForm1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="10px">
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                    <Items>
                        <f:TextBox ID="txtWeldingCodeS" runat="server" Label="复制焊缝" LabelWidth="80px" />
                        <f:Button ID="btnCopy" Text="复制" Icon="PageCopy" runat="server" OnClick="btnCopy_Click" />
                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                        <f:Button ID="btnSave" Text="保存" Icon="SystemSave" ValidateForms="SimpleForm1" runat="server" OnClick="btnSave_Click" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
            <Rows>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtWeldingCode" runat="server" Label="焊缝编号前缀" />
                        <f:DropDownList ID="ddlUnit" runat="server" Label="施工单位" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtStart" runat="server" Label="起编号" Required="true" ShowRedStar="true" />
                        <f:TextBox ID="txtEnd" runat="server" Label="止编号" Required="true" ShowRedStar="true" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DropDownList ID="ddlTextureMaterial1" runat="server" Label="材质1" AutoPostBack="true" OnSelectedIndexChanged="ddlTextureMaterial1_SelectedIndexChanged" />
                        <f:DropDownList ID="ddlTextureMaterial2" runat="server" Label="材质2" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtWeldLength" runat="server" Label="焊缝长度/外径" />
                        <f:DropDownList ID="ddlWeldUnit" runat="server" Label="长度类型">
                            <f:ListItem Text="焊缝长度" Value="1" />
                            <f:ListItem Text="外径" Value="2" />
                        </f:DropDownList>
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DropDownList ID="ddlGrooveType" runat="server" Label="坡口类型" />
                        <f:NumberBox ID="txtThickness" runat="server" Label="厚度" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DropDownBox ID="ddlHeatTreatmentType" runat="server" Label="热处理类型" EnableMultiSelect="true" DataControlID="RadioButtonList1">
                            <PopPanel>
                                <f:SimpleForm ID="SimpleForm3" runat="server" ShowHeader="false" Hidden="true">
                                    <Items>
                                        <f:Label ID="Label10" runat="server" Text="请选择热处理类型：" />
                                        <f:CheckBoxList ID="RadioButtonList1" runat="server" ColumnNumber="5">
                                            <f:CheckItem Text="预热" Value="1" />
                                            <f:CheckItem Text="消氢" Value="2" />
                                            <f:CheckItem Text="后热" Value="3" />
                                            <f:CheckItem Text="消应力热处理" Value="4" />
                                            <f:CheckItem Text="稳定化处理" Value="5" />
                                        </f:CheckBoxList>
                                    </Items>
                                </f:SimpleForm>
                            </PopPanel>
                        </f:DropDownBox>
                        <f:DropDownList ID="drpCreate" runat="server" Label="录入人" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:Label ID="lbDef" runat="server" />
                    </Items>
                </f:FormRow>
            </Rows>
        </f:Form>
    </form>
</body>
</html>
