<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="EMaterialRegistEdit.aspx.cs" Inherits="FineUIPro.Web.HJGL.MaterialManage.EMaterialRegistEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>EMaterialRegistEdit</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server" />
        <f:Panel ID="panelCenterRegion" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server" />
        <f:Form ID="SimpleForm1" ShowBorder="false" ShowHeader="false" BodyPadding="10px" LabelWidth="120px" runat="server">
            <Rows>
                <f:FormRow runat="server">
                    <Items>
                        <f:Label ID="lbName" Label="名称" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:Label ID="lblProjectName" Label="项目" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:TextBox ID="txtUnitName" Label="单位" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:TextBox ID="txtEMaterialRegistCode" Label="编号" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:TextBox ID="txtDeliveryMan" Label="发放人" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:DatePicker ID="txtEMaterialRegistDate" Label="日期" runat="server" />
                    </Items>
                </f:FormRow>
            </Rows>
        </f:Form>
        <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="EMaterialRegistItemId" DataIDField="EMaterialRegistItemId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowSorting="true" SortField="EMaterialRegistItemId" AllowCellEditing="true" ClicksToEdit="1" OnSort="Grid1_Sort" OnPreDataBound="Grid1_PreDataBound" runat="server">
            <Toolbars>
                <f:Toolbar ID="Toolbar5" Position="Top" runat="server">
                    <Items>
                        <f:Button ID="btnNew" Text="新增" runat="server" />
                        <f:Button ID="btnDelete" Text="删除" runat="server" />
                        <f:Button ID="btnSave" Text="保存" OnClick="Btn_Save" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
            <Columns>
                <f:RenderField ColumnID="WMT_MatName" DataField="WMT_MatName" FieldType="String" HeaderText="焊材牌号" Width="110px">
                    <Editor>
                        <f:DropDownList ID="drpWME_ID" runat="server" />
                    </Editor>
                </f:RenderField>
                <f:RenderField ColumnID="SpecificationsModel" DataField="SpecificationsModel" FieldType="String" HeaderText="SpecificationsModel" Width="110px">
                    <Editor>
                        <f:TextBox ID="txtSpecificationsModel" runat="server" />
                    </Editor>
                </f:RenderField>
                <f:RenderField ColumnID="Models" DataField="Models" FieldType="String" HeaderText="Models" Width="110px">
                    <Editor>
                        <f:TextBox ID="txtModels" runat="server" />
                    </Editor>
                </f:RenderField>
                <f:RenderField ColumnID="UnitName" DataField="UnitName" FieldType="String" HeaderText="UnitName" Width="110px">
                    <Editor>
                        <f:TextBox ID="txtUnit" runat="server" />
                    </Editor>
                </f:RenderField>
                <f:RenderField ColumnID="MaterialCount" DataField="MaterialCount" FieldType="Float" HeaderText="MaterialCount" Width="110px">
                    <Editor>
                        <f:NumberBox ID="txtMaterialCount" runat="server" />
                    </Editor>
                </f:RenderField>
                <f:RenderField ColumnID="ItemCode" DataField="ItemCode" FieldType="String" HeaderText="ItemCode" Width="110px">
                    <Editor>
                        <f:TextBox ID="txtItemCode" runat="server" />
                    </Editor>
                </f:RenderField>
                <f:RenderField ColumnID="Testrecords" DataField="Testrecords" FieldType="String" HeaderText="Testrecords" Width="110px">
                    <Editor>
                        <f:TextBox ID="txtTestrecords" runat="server" />
                    </Editor>
                </f:RenderField>
                <f:LinkButtonField ColumnID="Delete" HeaderText="删除" Text="删除" Width="60px" />
            </Columns>
        </f:Grid>
    </form>
</body>
</html>
