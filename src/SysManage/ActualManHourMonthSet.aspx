<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ActualManHourMonthSet.aspx.cs" Inherits="FineUIPro.Web.SysManage.ActualManHourMonthSet" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>Actual Man Hour Month Set</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox" BodyPadding="5px">
            <Toolbars>
                <f:Toolbar ID="Toolbar3" Position="Top" runat="server">
                    <Items>
                        <f:DatePicker ID="txtYearS" Label="Year" LabelWidth="50px" Width="160px" DateFormatString="yyyy" AutoPostBack="true" OnTextChanged="Text_OnText" runat="server" />
                                <f:HiddenField ID="hdMonth1" runat="server" />
                                <f:HiddenField ID="hdMonth2" runat="server" />
                                <f:HiddenField ID="hdMonth3" runat="server" />
                                <f:HiddenField ID="hdMonth4" runat="server" />
                                <f:HiddenField ID="hdMonth5" runat="server" />
                                <f:HiddenField ID="hdMonth6" runat="server" />
                                <f:HiddenField ID="hdMonth7" runat="server" />
                                <f:HiddenField ID="hdMonth8" runat="server" />
                                <f:HiddenField ID="hdMonth9" runat="server" />
                                <f:HiddenField ID="hdMonth10" runat="server" />
                                <f:HiddenField ID="hdMonth11" runat="server" />
                                <f:HiddenField ID="hdMonth12" runat="server" />
                        <f:ToolbarFill ID="ToolbarFill3" runat="server" />
                        <f:Button ID="btnSave" Text="Save" Icon="SystemSave" Hidden="true" OnClick="btnSave_Click" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
            <Items>
                <f:Grid ID="Grid2" runat="server" Title="Total" ShowHeader="true" ShowBorder="true" AllowCellEditing="true" ClicksToEdit="1"
                    DataKeyNames="ActualManHourMonthId" DataIDField="ActualManHourMonthId">
                    <Columns>
                        <f:RenderField ColumnID="Years" DataField="Years" HeaderText="Year" Width="70px" />
                        <f:RenderField ColumnID="Month1" DataField="Month1" HeaderText="1月" Width="70px" FieldType="Float">
                            <Editor>
                                <f:NumberBox ID="NumberBox1" NoNegative="true" DecimalPrecision="2" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="Month2" DataField="Month2" HeaderText="2月" Width="70px" FieldType="Float">
                            <Editor>
                                <f:NumberBox ID="NumberBox2" NoNegative="true" DecimalPrecision="2" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="Month3" DataField="Month3" HeaderText="3月" Width="70px" FieldType="Float">
                            <Editor>
                                <f:NumberBox ID="NumberBox3" NoNegative="true" DecimalPrecision="2" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="Month4" DataField="Month4" HeaderText="4月" Width="70px" FieldType="Float">
                            <Editor>
                                <f:NumberBox ID="NumberBox4" NoNegative="true" DecimalPrecision="2" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="Month5" DataField="Month5" HeaderText="5月" Width="70px" FieldType="Float">
                            <Editor>
                                <f:NumberBox ID="NumberBox5" NoNegative="true" DecimalPrecision="2" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="Month6" DataField="Month6" HeaderText="6月" Width="70px" FieldType="Float">
                            <Editor>
                                <f:NumberBox ID="NumberBox6" NoNegative="true" DecimalPrecision="2" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="Month7" DataField="Month7" HeaderText="7月" Width="70px" FieldType="Float">
                            <Editor>
                                <f:NumberBox ID="NumberBox7" NoNegative="true" DecimalPrecision="2" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="Month8" DataField="Month8" HeaderText="8月" Width="70px" FieldType="Float">
                            <Editor>
                                <f:NumberBox ID="NumberBox8" NoNegative="true" DecimalPrecision="2" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="Month9" DataField="Month9" HeaderText="9月" Width="70px" FieldType="Float">
                            <Editor>
                                <f:NumberBox ID="NumberBox9" NoNegative="true" DecimalPrecision="2" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="Month10" DataField="Month10" HeaderText="10月" Width="70px" FieldType="Float">
                            <Editor>
                                <f:NumberBox ID="NumberBox10" NoNegative="true" DecimalPrecision="2" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="Month11" DataField="Month11" HeaderText="11月" Width="70px" FieldType="Float">
                            <Editor>
                                <f:NumberBox ID="NumberBox11" NoNegative="true" DecimalPrecision="2" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="Month12" DataField="Month12" HeaderText="12月" Width="70px" FieldType="Float">
                            <Editor>
                                <f:NumberBox ID="NumberBox12" NoNegative="true" DecimalPrecision="2" runat="server" />
                            </Editor>
                        </f:RenderField>
                    </Columns>
                </f:Grid>
                <f:Grid ID="Grid1" runat="server" Title="Departments" ShowHeader="true" ShowBorder="true" AllowCellEditing="true" ClicksToEdit="1"
                    DataKeyNames="ActualManHourMonthId" DataIDField="ActualManHourMonthId" BoxFlex="1">
                    <Columns>
                        <f:RenderField ColumnID="DepartId" DataField="DepartId" Hidden="true" />
                        <f:TemplateField ColumnID="Department" HeaderText="Department" Width="160px">
                            <ItemTemplate>
                                <asp:Label ID="lblDepartment" runat="server" Text='<%# ConvertDepart(Eval("DepartId")) %>'></asp:Label>
                            </ItemTemplate>
                        </f:TemplateField>
                        <f:RenderField ColumnID="Years" DataField="Years" HeaderText="Year" Width="70px" />
                        <f:RenderField ColumnID="Month1" DataField="Month1" HeaderText="1月" Width="70px" FieldType="Float">
                            <Editor>
                                <f:NumberBox ID="txtMonth1" NoNegative="true" DecimalPrecision="2" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="Month2" DataField="Month2" HeaderText="2月" Width="70px" FieldType="Float">
                            <Editor>
                                <f:NumberBox ID="txtMonth2" NoNegative="true" DecimalPrecision="2" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="Month3" DataField="Month3" HeaderText="3月" Width="70px" FieldType="Float">
                            <Editor>
                                <f:NumberBox ID="txtMonth3" NoNegative="true" DecimalPrecision="2" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="Month4" DataField="Month4" HeaderText="4月" Width="70px" FieldType="Float">
                            <Editor>
                                <f:NumberBox ID="txtMonth4" NoNegative="true" DecimalPrecision="2" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="Month5" DataField="Month5" HeaderText="5月" Width="70px" FieldType="Float">
                            <Editor>
                                <f:NumberBox ID="txtMonth5" NoNegative="true" DecimalPrecision="2" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="Month6" DataField="Month6" HeaderText="6月" Width="70px" FieldType="Float">
                            <Editor>
                                <f:NumberBox ID="txtMonth6" NoNegative="true" DecimalPrecision="2" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="Month7" DataField="Month7" HeaderText="7月" Width="70px" FieldType="Float">
                            <Editor>
                                <f:NumberBox ID="txtMonth7" NoNegative="true" DecimalPrecision="2" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="Month8" DataField="Month8" HeaderText="8月" Width="70px" FieldType="Float">
                            <Editor>
                                <f:NumberBox ID="txtMonth8" NoNegative="true" DecimalPrecision="2" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="Month9" DataField="Month9" HeaderText="9月" Width="70px" FieldType="Float">
                            <Editor>
                                <f:NumberBox ID="txtMonth9" NoNegative="true" DecimalPrecision="2" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="Month10" DataField="Month10" HeaderText="10月" Width="70px" FieldType="Float">
                            <Editor>
                                <f:NumberBox ID="txtMonth10" NoNegative="true" DecimalPrecision="2" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="Month11" DataField="Month11" HeaderText="11月" Width="70px" FieldType="Float">
                            <Editor>
                                <f:NumberBox ID="txtMonth11" NoNegative="true" DecimalPrecision="2" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="Month12" DataField="Month12" HeaderText="12月" Width="70px" FieldType="Float">
                            <Editor>
                                <f:NumberBox ID="txtMonth12" NoNegative="true" DecimalPrecision="2" runat="server" />
                            </Editor>
                        </f:RenderField>
                    </Columns>
                </f:Grid>
            </Items>
        </f:Panel>
    </form>
</body>
</html>
