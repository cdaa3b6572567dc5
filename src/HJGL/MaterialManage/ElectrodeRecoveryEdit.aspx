<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ElectrodeRecoveryEdit.aspx.cs" Inherits="FineUIPro.Web.HJGL.MaterialManage.ElectrodeRecoveryEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>ElectrodeRecoveryEdit</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server" />
        <f:Panel ID="panelCenterRegion" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server" />
        <f:Toolbar ID="Toolbar1" runat="server">
            <Items>
                <f:Button ID="btnSave" Text="保存" OnClick="btnSave_Click" runat="server" />
                <f:Button ID="btnAudit" Text="审核" OnClick="btnAudit_Click" runat="server" />
            </Items>
        </f:Toolbar>
        <f:Form ID="SimpleForm1" ShowBorder="false" ShowHeader="false" BodyPadding="10px" LabelWidth="120px" runat="server">
            <Rows>
                <f:FormRow runat="server">
                    <Items>
                        <f:TextBox ID="txtEletrodeCode" Label="编号" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:DatePicker ID="txtElectrodeRecoveryDate" Label="日期" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:DropDownList ID="drpCompileMan" Label="编制人" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:DatePicker ID="txtCompileDate" Label="编制日期" runat="server" />
                    </Items>
                </f:FormRow>
            </Rows>
        </f:Form>
        <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="ElectrodeRecoveryItemID" DataIDField="ElectrodeRecoveryItemID" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowSorting="true" SortField="ElectrodeRecoveryItemID" AllowCellEditing="true" ClicksToEdit="1" OnSort="Grid1_Sort" OnPreDataBound="Grid1_PreDataBound" runat="server">
            <Toolbars>
                <f:Toolbar ID="Toolbar5" Position="Top" runat="server">
                    <Items>
                        <f:Button ID="btnNew" Text="新增" runat="server" />
                        <f:Button ID="btnDelete" Text="删除" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
            <Columns>
                <f:RenderField ColumnID="WMT_MatName" DataField="WMT_MatName" FieldType="String" HeaderText="焊材牌号" Width="110px">
                    <Editor>
                        <f:DropDownList ID="drpWME_ID" runat="server" />
                    </Editor>
                </f:RenderField>
                <f:RenderField ColumnID="ElectrodeRecoveryModel" DataField="ElectrodeRecoveryModel" FieldType="String" HeaderText="ElectrodeRecoveryModel" Width="110px">
                    <Editor>
                        <f:TextBox ID="txtElectrodeRecoveryModel" runat="server" />
                    </Editor>
                </f:RenderField>
                <f:RenderField ColumnID="ElectrodeGrade" DataField="ElectrodeGrade" FieldType="String" HeaderText="ElectrodeGrade" Width="110px">
                    <Editor>
                        <f:TextBox ID="txtElectrodeGrade" runat="server" />
                    </Editor>
                </f:RenderField>
                <f:RenderField ColumnID="BatchNumber" DataField="BatchNumber" FieldType="String" HeaderText="BatchNumber" Width="110px">
                    <Editor>
                        <f:TextBox ID="txtBatchNumber" runat="server" />
                    </Editor>
                </f:RenderField>
                <f:RenderField ColumnID="InLibCode" DataField="InLibCode" FieldType="String" HeaderText="InLibCode" Width="110px">
                    <Editor>
                        <f:TextBox ID="txtInLibCode" runat="server" />
                    </Editor>
                </f:RenderField>
                <f:RenderField ColumnID="Specifications" DataField="Specifications" FieldType="String" HeaderText="Specifications" Width="110px">
                    <Editor>
                        <f:TextBox ID="txtSpecifications" runat="server" />
                    </Editor>
                </f:RenderField>
                <f:RenderField ColumnID="WelderCode" DataField="WelderCode" FieldType="String" HeaderText="WelderCode" Width="110px">
                    <Editor>
                        <f:TextBox ID="txtWelderCode" runat="server" />
                    </Editor>
                </f:RenderField>
                <f:RenderField ColumnID="UseSite" DataField="UseSite" FieldType="String" HeaderText="UseSite" Width="110px">
                    <Editor>
                        <f:TextBox ID="txtUseSite" runat="server" />
                    </Editor>
                </f:RenderField>
                <f:RenderField ColumnID="WeldingMaterial" DataField="WeldingMaterial" FieldType="String" HeaderText="WeldingMaterial" Width="110px">
                    <Editor>
                        <f:TextBox ID="txtWeldingMaterial" runat="server" />
                    </Editor>
                </f:RenderField>
                <f:RenderField ColumnID="RecipientsCount" DataField="RecipientsCount" FieldType="Float" HeaderText="RecipientsCount" Width="110px">
                    <Editor>
                        <f:NumberBox ID="txtRecipientsCount" runat="server" />
                    </Editor>
                </f:RenderField>
                <f:RenderField ColumnID="RecoveryCount" DataField="RecoveryCount" FieldType="Float" HeaderText="RecoveryCount" Width="110px">
                    <Editor>
                        <f:NumberBox ID="txtRecoveryCount" runat="server" />
                    </Editor>
                </f:RenderField>
                <f:RenderField ColumnID="GrantMan" DataField="GrantMan" FieldType="String" HeaderText="GrantMan" Width="110px">
                    <Editor>
                        <f:TextBox ID="txtGrantMan" runat="server" />
                    </Editor>
                </f:RenderField>
                <f:LinkButtonField ColumnID="Delete" HeaderText="删除" Text="删除" Width="60px" />
            </Columns>
        </f:Grid>
    </form>
</body>
</html>
