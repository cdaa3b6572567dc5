<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ElectrodeBakeRecordEdit.aspx.cs" Inherits="FineUIPro.Web.HJGL.MaterialManage.ElectrodeBakeRecordEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>ElectrodeBakeRecordEdit</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" />
        <f:Form ID="SimpleForm1" ShowBorder="false" ShowHeader="false" BodyPadding="10px" LabelWidth="120px" runat="server">
            <Rows>
                <f:FormRow runat="server">
                    <Items>
                        <f:Label ID="lblProjectName" Label="项目" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:TextBox ID="txtEletrodeCode" Label="编号" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:DatePicker ID="txtElectrodeDate" Label="烘烤日期" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:DatePicker ID="txtCompileDate" Label="编制日期" runat="server" />
                    </Items>
                </f:FormRow>
            </Rows>
        </f:Form>
        <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="ElectrodeItemID" DataIDField="ElectrodeItemID" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowSorting="true" SortField="ElectrodeItemID" AllowCellEditing="true" ClicksToEdit="1" OnSort="Grid1_Sort" OnPreDataBound="Grid1_PreDataBound" runat="server">
            <Toolbars>
                <f:Toolbar ID="Toolbar5" Position="Top" runat="server">
                    <Items>
                        <f:Button ID="btnNew" Text="新增" runat="server" />
                        <f:Button ID="btnDelete" Text="删除" runat="server" />
                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                        <f:Button ID="btnSave" Text="保存" OnClick="btnSave_Click" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
            <Columns>
                <f:RenderField ColumnID="ElectrodeModel" DataField="ElectrodeModel" FieldType="String" HeaderText="ElectrodeModel" Width="110px">
                    <Editor>
                        <f:TextBox ID="txtElectrodeModel" runat="server" />
                    </Editor>
                </f:RenderField>
                <f:RenderField ColumnID="CardCode" DataField="CardCode" FieldType="String" HeaderText="CardCode" Width="110px">
                    <Editor>
                        <f:TextBox ID="txtCardCode" runat="server" />
                    </Editor>
                </f:RenderField>
                <f:RenderField ColumnID="BatchCode" DataField="BatchCode" FieldType="String" HeaderText="BatchCode" Width="110px">
                    <Editor>
                        <f:TextBox ID="txtBatchCode" runat="server" />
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
                <f:RenderField ColumnID="ElectrodeCount" DataField="ElectrodeCount" FieldType="String" HeaderText="ElectrodeCount" Width="110px">
                    <Editor>
                        <f:TextBox ID="txtElectrodeCount" runat="server" />
                    </Editor>
                </f:RenderField>
                <f:RenderField ColumnID="OvenElectricHours" DataField="OvenElectricHours" FieldType="String" HeaderText="OvenElectricHours" Width="110px">
                    <Editor>
                        <f:TextBox ID="txtOvenElectricHours" runat="server" />
                    </Editor>
                </f:RenderField>
                <f:RenderField ColumnID="OvenElectricMinute" DataField="OvenElectricMinute" FieldType="String" HeaderText="OvenElectricMinute" Width="110px">
                    <Editor>
                        <f:TextBox ID="txtOvenElectricMinute" runat="server" />
                    </Editor>
                </f:RenderField>
                <f:RenderField ColumnID="OvenElectricTemperature" DataField="OvenElectricTemperature" FieldType="String" HeaderText="OvenElectricTemperature" Width="110px">
                    <Editor>
                        <f:TextBox ID="txtOvenElectricTemperature" runat="server" />
                    </Editor>
                </f:RenderField>
                <f:RenderField ColumnID="ConstantTemperature" DataField="ConstantTemperature" FieldType="String" HeaderText="ConstantTemperature" Width="110px">
                    <Editor>
                        <f:TextBox ID="txtConstantTemperature" runat="server" />
                    </Editor>
                </f:RenderField>
                <f:RenderField ColumnID="ConstantStartHours" DataField="ConstantStartHours" FieldType="String" HeaderText="ConstantStartHours" Width="110px">
                    <Editor>
                        <f:TextBox ID="txtConstantStartHours" runat="server" />
                    </Editor>
                </f:RenderField>
                <f:RenderField ColumnID="ConstantStartMinute" DataField="ConstantStartMinute" FieldType="String" HeaderText="ConstantStartMinute" Width="110px">
                    <Editor>
                        <f:TextBox ID="txtConstantStartMinute" runat="server" />
                    </Editor>
                </f:RenderField>
                <f:RenderField ColumnID="ConstantEndHours" DataField="ConstantEndHours" FieldType="String" HeaderText="ConstantEndHours" Width="110px">
                    <Editor>
                        <f:TextBox ID="txtConstantEndHours" runat="server" />
                    </Editor>
                </f:RenderField>
                <f:RenderField ColumnID="ConstantEndMinute" DataField="ConstantEndMinute" FieldType="String" HeaderText="ConstantEndMinute" Width="110px">
                    <Editor>
                        <f:TextBox ID="txtConstantEndMinute" runat="server" />
                    </Editor>
                </f:RenderField>
                <f:RenderField ColumnID="MoveInBoxHours" DataField="MoveInBoxHours" FieldType="String" HeaderText="MoveInBoxHours" Width="110px">
                    <Editor>
                        <f:TextBox ID="txtMoveInBoxHours" runat="server" />
                    </Editor>
                </f:RenderField>
                <f:RenderField ColumnID="MoveInBoxMinute" DataField="MoveInBoxMinute" FieldType="String" HeaderText="MoveInBoxMinute" Width="110px">
                    <Editor>
                        <f:TextBox ID="txtMoveInBoxMinute" runat="server" />
                    </Editor>
                </f:RenderField>
                <f:RenderField ColumnID="MoveInTemperature" DataField="MoveInTemperature" FieldType="String" HeaderText="MoveInTemperature" Width="110px">
                    <Editor>
                        <f:TextBox ID="txtMoveInTemperature" runat="server" />
                    </Editor>
                </f:RenderField>
                <f:RenderField ColumnID="BakeNumber" DataField="BakeNumber" FieldType="String" HeaderText="BakeNumber" Width="110px">
                    <Editor>
                        <f:TextBox ID="txtBakeNumber" runat="server" />
                    </Editor>
                </f:RenderField>
                <f:RenderField ColumnID="BakeHead" DataField="BakeHead" FieldType="String" HeaderText="BakeHead" Width="110px">
                    <Editor>
                        <f:TextBox ID="txtBakeHead" runat="server" />
                    </Editor>
                </f:RenderField>
                <f:LinkButtonField ColumnID="Delete" HeaderText="删除" Text="删除" Width="60px" />
            </Columns>
        </f:Grid>
    </form>
</body>
</html>
