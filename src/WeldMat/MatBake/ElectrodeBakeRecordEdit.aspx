<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ElectrodeBakeRecordEdit.aspx.cs" Inherits="FineUIPro.Web.WeldMat.MatBake.ElectrodeBakeRecordEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>焊丝烘烤记录</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox" BodyPadding="5px">
            <Items>
                <f:Form ID="SimpleForm1" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="100px" LabelAlign="Right">
                    <Items>
                        <f:TextBox ID="txtEletrodeCode" Label="编号" runat="server" />
                        <f:DatePicker ID="txtElectrodeDate" Label="烘烤日期" runat="server" />
                        <f:DatePicker ID="txtCompileDate" Label="编制日期" runat="server" />
                        <f:HiddenField ID="hdItemsString" runat="server" />
                    </Items>
                </f:Form>
                <f:Grid ID="Grid1" runat="server" ShowHeader="false" ShowBorder="true" BoxFlex="1" DataKeyNames="ElectrodeItemID" DataIDField="ElectrodeItemID"
                    AllowCellEditing="true" ClicksToEdit="1" EnableCheckBoxSelect="true" OnPreDataBound="Grid1_PreDataBound" AllowSorting="true" OnSort="Grid1_Sort">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                            <Items>
                                <f:Button ID="btnSelect" Text="选择焊材" Icon="Find" OnClick="btnSelect_Click" runat="server" />
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnSave" Text="保存" Icon="SystemSave" OnClick="btnSave_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="ElectrodeModel" DataField="ElectrodeModel" HeaderText="焊材型号" Width="90px">
                            <Editor>
                                <f:TextBox ID="txtElectrodeModel" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="CardCode" DataField="CardCode" HeaderText="牌号" Width="90px">
                            <Editor>
                                <f:TextBox ID="txtCardCode" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="BatchCode" DataField="BatchCode" HeaderText="批号" Width="90px">
                            <Editor>
                                <f:TextBox ID="txtBatchCode" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="InLibCode" DataField="InLibCode" HeaderText="入库编号" Width="90px">
                            <Editor>
                                <f:TextBox ID="txtInLibCode" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="Specifications" DataField="Specifications" HeaderText="规格" Width="90px">
                            <Editor>
                                <f:TextBox ID="txtSpecifications" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="ElectrodeCount" DataField="ElectrodeCount" HeaderText="数量" Width="90px">
                            <Editor>
                                <f:TextBox ID="txtElectrodeCount" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="OvenElectricHours" DataField="OvenElectricHours" HeaderText="进炉时" Width="90px">
                            <Editor>
                                <f:TextBox ID="txtOvenElectricHours" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="OvenElectricMinute" DataField="OvenElectricMinute" HeaderText="进炉分" Width="90px">
                            <Editor>
                                <f:TextBox ID="txtOvenElectricMinute" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="OvenElectricTemperature" DataField="OvenElectricTemperature" HeaderText="进炉温度" Width="90px">
                            <Editor>
                                <f:TextBox ID="txtOvenElectricTemperature" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="ConstantTemperature" DataField="ConstantTemperature" HeaderText="恒温温度" Width="90px">
                            <Editor>
                                <f:TextBox ID="txtConstantTemperature" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="ConstantStartHours" DataField="ConstantStartHours" HeaderText="恒温开始时" Width="90px">
                            <Editor>
                                <f:TextBox ID="txtConstantStartHours" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="ConstantStartMinute" DataField="ConstantStartMinute" HeaderText="恒温开始分" Width="90px">
                            <Editor>
                                <f:TextBox ID="txtConstantStartMinute" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="ConstantEndHours" DataField="ConstantEndHours" HeaderText="恒温结束时" Width="90px">
                            <Editor>
                                <f:TextBox ID="txtConstantEndHours" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="ConstantEndMinute" DataField="ConstantEndMinute" HeaderText="恒温结束分" Width="90px">
                            <Editor>
                                <f:TextBox ID="txtConstantEndMinute" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="MoveInBoxHours" DataField="MoveInBoxHours" HeaderText="移入保温箱时" Width="90px">
                            <Editor>
                                <f:TextBox ID="txtMoveInBoxHours" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="MoveInBoxMinute" DataField="MoveInBoxMinute" HeaderText="移入保温箱分" Width="90px">
                            <Editor>
                                <f:TextBox ID="txtMoveInBoxMinute" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="MoveInTemperature" DataField="MoveInTemperature" HeaderText="保温温度" Width="90px">
                            <Editor>
                                <f:TextBox ID="txtMoveInTemperature" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="BakeNumber" DataField="BakeNumber" HeaderText="烘烤次数" Width="90px">
                            <Editor>
                                <f:TextBox ID="txtBakeNumber" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="BakeHead" DataField="BakeHead" HeaderText="烘烤人" Width="90px">
                            <Editor>
                                <f:TextBox ID="txtBakeHead" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:LinkButtonField ColumnID="Delete" HeaderText="删除" Text="删除" Width="60px" EnablePostBack="false" />
                    </Columns>
                </f:Grid>
            </Items>
        </f:Panel>
        <f:Window ID="Window1" Title="选择焊材" Hidden="true" EnableIFrame="true" Target="Top" IsModal="true" Width="1000px" Height="560px" OnClose="Window1_Close" runat="server" />
    </form>
</body>
</html>
