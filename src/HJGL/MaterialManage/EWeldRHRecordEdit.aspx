<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="EWeldRHRecordEdit.aspx.cs" Inherits="FineUIPro.Web.HJGL.MaterialManage.EWeldRHRecordEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>EWeldRHRecordEdit</title>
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
                        <f:TextBox ID="txtEletrodeCode" Label="编号" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:DatePicker ID="txtCompileDate" Label="编制日期" runat="server" />
                    </Items>
                </f:FormRow>
            </Rows>
        </f:Form>
        <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="EWeldRHRecordItemId" DataIDField="EWeldRHRecordItemId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowSorting="true" SortField="EWeldRHRecordItemId" AllowCellEditing="true" ClicksToEdit="1" OnSort="Grid1_Sort" OnPreDataBound="Grid1_PreDataBound" runat="server">
            <Toolbars>
                <f:Toolbar ID="Toolbar5" Position="Top" runat="server">
                    <Items>
                        <f:Button ID="btnNew" Text="新增" runat="server" />
                        <f:Button ID="btnDelete" Text="删除" runat="server" />
                        <f:Button ID="btnSave" Text="保存" OnClick="btnSave_Click" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
            <Columns>
                <f:RenderField ColumnID="EWeldRHRecordMonth" DataField="EWeldRHRecordMonth" FieldType="Float" HeaderText="EWeldRHRecordMonth" Width="110px">
                    <Editor>
                        <f:NumberBox ID="txtEWeldRHRecordMonth" runat="server" />
                    </Editor>
                </f:RenderField>
                <f:RenderField ColumnID="EWeldRHRecordDay" DataField="EWeldRHRecordDay" FieldType="Float" HeaderText="EWeldRHRecordDay" Width="110px">
                    <Editor>
                        <f:NumberBox ID="txtEWeldRHRecordDay" runat="server" />
                    </Editor>
                </f:RenderField>
                <f:RenderField ColumnID="EWeldRHRecordHours" DataField="EWeldRHRecordHours" FieldType="Float" HeaderText="EWeldRHRecordHours" Width="110px">
                    <Editor>
                        <f:NumberBox ID="txtEWeldRHRecordHours" runat="server" />
                    </Editor>
                </f:RenderField>
                <f:RenderField ColumnID="RoomTemperature" DataField="RoomTemperature" FieldType="Float" HeaderText="RoomTemperature" Width="110px">
                    <Editor>
                        <f:NumberBox ID="txtRoomTemperature" runat="server" />
                    </Editor>
                </f:RenderField>
                <f:RenderField ColumnID="Humidity" DataField="Humidity" FieldType="Float" HeaderText="Humidity" Width="110px">
                    <Editor>
                        <f:NumberBox ID="txtHumidity" runat="server" />
                    </Editor>
                </f:RenderField>
                <f:RenderField ColumnID="RecordMan" DataField="RecordMan" FieldType="String" HeaderText="RecordMan" Width="110px">
                    <Editor>
                        <f:TextBox ID="txtRecordMan" runat="server" />
                    </Editor>
                </f:RenderField>
                <f:RenderField ColumnID="Remark" DataField="Remark" FieldType="String" HeaderText="Remark" Width="110px">
                    <Editor>
                        <f:TextBox ID="txtRemark" runat="server" />
                    </Editor>
                </f:RenderField>
                <f:LinkButtonField ColumnID="Delete" HeaderText="删除" Text="删除" Width="60px" />
            </Columns>
        </f:Grid>
    </form>
</body>
</html>
