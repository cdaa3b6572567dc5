<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ResourcePlanView.aspx.cs" Inherits="FineUIPro.Web.ResourcePlan.ResourcePlanView" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>Resource Plan</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px" AutoScroll="true">
            <Items>
                <f:Form ID="SimpleForm1" runat="server" ShowHeader="false" ShowBorder="true" BodyPadding="5px" LabelWidth="130px" MarginBottom="5px">
                    <Items>
                        <f:TextBox ID="txtJobNo" Label="Job No" runat="server" />
                        <f:TextBox ID="txtJobTitle" Label="Job Title" runat="server" />
                        <f:TextBox ID="txtMOCNo" Label="MOC No" runat="server" />
                        <f:TextBox ID="txtWO" Label="WO" runat="server" />
                        <f:CheckBoxList ID="checkJobType" Label="Job Type" runat="server">
                        </f:CheckBoxList>
                        <f:CheckBoxList ID="checkPhase" Label="Phase" runat="server">
                            <f:CheckItem Text="Study" Value="Study" />
                            <f:CheckItem Text="Detail Design" Value="Detail Design" />
                            <f:CheckItem Text="Construction" Value="Construction" />
                        </f:CheckBoxList>
                        <f:CheckBoxList ID="checkPriority" Label="Priority" runat="server">
                        </f:CheckBoxList>
                        <f:Label ID="Label22" runat="server" />
                    </Items>
                </f:Form>
                <f:Form ID="Form2" runat="server" ShowHeader="false" ShowBorder="true" BodyPadding="5px" LabelWidth="130px" MarginBottom="5px">
                    <Items>
                        <f:Label ID="Label1" runat="server" />
                        <f:Label ID="Label2" runat="server" />
                        <f:Label ID="Label3" runat="server" />
                        <f:Label ID="Label4" runat="server" />
                        <f:Label ID="Label5" runat="server" />
                        <f:DatePicker ID="txtSchStart1" Label="Project Approval" DateFormatString="yyyy-MM-dd" runat="server" />
                        <f:CheckBox ID="cbNotApplicable1" Text="Not applicable" runat="server" />
                        <f:Label ID="Label6" runat="server" />
                        <f:DatePicker ID="txtSchStart2" Label="Detail Eng. Civil start" DateFormatString="yyyy-MM-dd" runat="server" />
                        <f:DatePicker ID="txtSchEnd2" Label="Detail Eng. Civil end" DateFormatString="yyyy-MM-dd" runat="server" />
                        <f:CheckBox ID="cbNotApplicable2" Text="Not applicable" runat="server" />
                        <f:Label ID="Label7" runat="server" />
                        <f:DatePicker ID="DatePicker1" Label="Detail Eng. Mech/E&amp;I start" DateFormatString="yyyy-MM-dd" runat="server" />
                        <f:DatePicker ID="DatePicker2" Label="Detail Eng. Mech/E&amp;I end" DateFormatString="yyyy-MM-dd" runat="server" />
                        <f:CheckBox ID="CheckBox1" Text="Not applicable" runat="server" />
                        <f:Label ID="Label8" runat="server" />
                        <f:DatePicker ID="DatePicker3" Label="LLE Procurement start" DateFormatString="yyyy-MM-dd" runat="server" />
                        <f:DatePicker ID="DatePicker4" Label="LLE Procurement end" DateFormatString="yyyy-MM-dd" runat="server" />
                        <f:CheckBox ID="CheckBox2" Text="Not applicable" runat="server" />
                        <f:Label ID="Label9" runat="server" />
                        <f:DatePicker ID="DatePicker5" Label="Const. Civil start" DateFormatString="yyyy-MM-dd" runat="server" />
                        <f:DatePicker ID="DatePicker6" Label="Const. Civil end" DateFormatString="yyyy-MM-dd" runat="server" />
                        <f:CheckBox ID="CheckBox3" Text="Not applicable" runat="server" />
                        <f:Label ID="Label10" runat="server" />
                        <f:DatePicker ID="DatePicker7" Label="Const. Mech/E&amp;I start" DateFormatString="yyyy-MM-dd" runat="server" />
                        <f:DatePicker ID="DatePicker8" Label="Const. Mech/E&amp;I end" DateFormatString="yyyy-MM-dd" runat="server" />
                        <f:CheckBox ID="CheckBox4" Text="Not applicable" runat="server" />
                        <f:Label ID="Label11" runat="server" />
                        <f:DatePicker ID="DatePicker9" Label="MC" DateFormatString="yyyy-MM-dd" runat="server" />
                        <f:CheckBox ID="CheckBox5" Text="Not applicable" runat="server" />
                    </Items>
                </f:Form>
                <f:Form ID="Form3" runat="server" ShowHeader="false" ShowBorder="true" BodyPadding="5px" LabelWidth="130px" MarginBottom="5px">
                    <Items>
                        <f:Label ID="Label12" runat="server" />
                        <f:Label ID="Label13" runat="server" />
                        <f:Label ID="Label14" runat="server" />
                        <f:Label ID="Label15" runat="server" />
                        <f:Label ID="Label16" runat="server" />
                        <f:Label ID="Label18" runat="server" />
                        <f:CheckBox ID="CheckBox6" Text="Design: CTE" runat="server" />
                        <f:CheckBox ID="CheckBox7" Text="CDI interface" runat="server" />
                        <f:CheckBox ID="CheckBox8" Text="Design: CTA" runat="server" />
                        <f:CheckBox ID="CheckBox9" Text="Design: CTM" runat="server" />
                        <f:Label ID="Label17" runat="server" />
                        <f:CheckBox ID="CheckBox10" Text="Procurement: CTE" runat="server" />
                        <f:Label ID="Label19" runat="server" />
                        <f:CheckBox ID="CheckBox12" Text="Procurement: CTA" runat="server" />
                        <f:CheckBox ID="CheckBox13" Text="Procurement: CTM" runat="server" />
                        <f:Label ID="Label20" runat="server" />
                        <f:CheckBox ID="CheckBox11" Text="Construction: CTE" runat="server" />
                        <f:Label ID="Label21" runat="server" />
                        <f:CheckBox ID="CheckBox14" Text="Construction: CTA" runat="server" />
                        <f:CheckBox ID="CheckBox15" Text="Construction: CTM" runat="server" />
                    </Items>
                </f:Form>
                <f:Form ID="Form4" runat="server" ShowHeader="false" ShowBorder="true" BodyPadding="5px" LabelWidth="130px" MarginBottom="5px">
                    <Items>
                        <f:Label ID="Label23" runat="server" />
                        <f:Label ID="Label24" runat="server" />
                        <f:DropDownList ID="DropDownList7" Label="Project Manager" runat="server" />
                        <f:Label ID="Label26" runat="server" />
                        <f:NumberBox ID="NumberBox15" Label="PM ManHours" NoNegative="true" runat="server" />
                    </Items>
                </f:Form>
                <f:Grid ID="Grid3" runat="server" Title="Design" ShowHeader="true" ShowBorder="true" AllowCellEditing="true" ClicksToEdit="1"
                    DataKeyNames="DisciplinesWBSId,DisciplinesWBSCode,DisciplinesWBSName,WBS,DepartId,DepartName" DataIDField="DisciplinesWBSId">
                    <Columns>
                        <f:RenderField ColumnID="DisciplinesWBSCode" DataField="DisciplinesWBSCode" HeaderText="Code" Width="70px" />
                        <f:RenderField ColumnID="DisciplinesWBSName" DataField="DisciplinesWBSName" HeaderText="Discipline" Width="150px" />
                        <f:RenderField ColumnID="WBS" DataField="WBS" HeaderText="WBS" Width="90px" />
                        <f:RenderField ColumnID="DepartName" DataField="DepartName" HeaderText="Department" Width="100px" />
                        <f:RenderField ColumnID="NetworkOper" DataField="NetworkOper" HeaderText="Network Oper" Width="90px" />
                        <f:RenderField ColumnID="WorkorderOper" DataField="WorkorderOper" HeaderText="Workorder Oper" Width="90px" />
                        <f:RenderField ColumnID="Roles" DataField="Roles" HeaderText="Roles" Width="80px" />
                        <f:RenderField ColumnID="Sch_Start" DataField="Sch_Start" HeaderText="Sch Start" Width="100px" Renderer="Date" RendererArgument="yyyy-MM-dd">
                            <Editor><f:DatePicker ID="DatePicker10" DateFormatString="yyyy-MM-dd" runat="server" /></Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="Sch_End" DataField="Sch_End" HeaderText="Sch End" Width="100px" Renderer="Date" RendererArgument="yyyy-MM-dd">
                            <Editor><f:DatePicker ID="DatePicker11" DateFormatString="yyyy-MM-dd" runat="server" /></Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="Designer" DataField="Designer" HeaderText="Designer" Width="100px">
                            <Editor><f:DropDownList ID="ddDesigner" runat="server" /></Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="Ratio1" DataField="Ratio1" HeaderText="Ratio1" Width="100px" FieldType="Float">
                            <Editor><f:NumberBox ID="txtRatio1" NoNegative="true" runat="server" /></Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="ManHours1" DataField="ManHours1" HeaderText="ManHours1" Width="100px" FieldType="Float">
                            <Editor><f:NumberBox ID="txtManHours1" NoNegative="true" runat="server" /></Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="Checker" DataField="Checker" HeaderText="Checker" Width="100px">
                            <Editor><f:DropDownList ID="ddChecker" runat="server" /></Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="Ratio2" DataField="Ratio2" HeaderText="Ratio2" Width="100px" FieldType="Float">
                            <Editor><f:NumberBox ID="txtRatio2" NoNegative="true" runat="server" /></Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="ManHours2" DataField="ManHours2" HeaderText="ManHours2" Width="100px" FieldType="Float">
                            <Editor><f:NumberBox ID="txtManHours2" NoNegative="true" runat="server" /></Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="Approver" DataField="Approver" HeaderText="Approver" Width="100px">
                            <Editor><f:DropDownList ID="ddApprover" runat="server" /></Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="Ratio3" DataField="Ratio3" HeaderText="Ratio3" Width="100px" FieldType="Float">
                            <Editor><f:NumberBox ID="txtRatio3" NoNegative="true" runat="server" /></Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="ManHours3" DataField="ManHours3" HeaderText="ManHours3" Width="100px" FieldType="Float">
                            <Editor><f:NumberBox ID="txtManHours3" NoNegative="true" runat="server" /></Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="Leader" DataField="Leader" HeaderText="Leader" Width="100px">
                            <Editor><f:DropDownList ID="ddLeader" runat="server" /></Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="Ratio4" DataField="Ratio4" HeaderText="Ratio4" Width="100px" FieldType="Float">
                            <Editor><f:NumberBox ID="txtRatio4" NoNegative="true" runat="server" /></Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="ManHours4" DataField="ManHours4" HeaderText="ManHours4" Width="100px" FieldType="Float">
                            <Editor><f:NumberBox ID="txtManHours4" NoNegative="true" runat="server" /></Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="TotalManHours" DataField="TotalManHours" HeaderText="TotalManHours" Width="100px" FieldType="Float">
                            <Editor><f:NumberBox ID="txtTotalManHours" NoNegative="true" runat="server" /></Editor>
                        </f:RenderField>
                    </Columns>
                </f:Grid>
                <f:Grid ID="Grid4" runat="server" Title="Management" ShowHeader="true" ShowBorder="true" AllowCellEditing="true" ClicksToEdit="1"
                    DataKeyNames="DisciplinesWBSId,DisciplinesWBSCode,DisciplinesWBSName,WBS,DepartId,DepartName" DataIDField="DisciplinesWBSId">
                    <Columns>
                        <f:RenderField ColumnID="DisciplinesWBSCode" DataField="DisciplinesWBSCode" HeaderText="Code" Width="70px" />
                        <f:RenderField ColumnID="DisciplinesWBSName" DataField="DisciplinesWBSName" HeaderText="Discipline" Width="150px" />
                        <f:RenderField ColumnID="WBS" DataField="WBS" HeaderText="WBS" Width="90px" />
                        <f:RenderField ColumnID="NetworkOper" DataField="NetworkOper" HeaderText="Network Oper" Width="90px" />
                        <f:RenderField ColumnID="WorkorderOper" DataField="WorkorderOper" HeaderText="Workorder Oper" Width="90px" />
                        <f:RenderField ColumnID="Roles" DataField="Roles" HeaderText="Roles" Width="80px" />
                        <f:RenderField ColumnID="Designer" DataField="Designer" HeaderText="Designer" Width="100px">
                            <Editor><f:DropDownList ID="DropDownList1" runat="server" /></Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="Ratio1" DataField="Ratio1" HeaderText="Ratio1" Width="100px" FieldType="Float">
                            <Editor><f:NumberBox ID="NumberBox1" NoNegative="true" runat="server" /></Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="ManHours1" DataField="ManHours1" HeaderText="ManHours1" Width="100px" FieldType="Float">
                            <Editor><f:NumberBox ID="NumberBox2" NoNegative="true" runat="server" /></Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="Checker" DataField="Checker" HeaderText="Checker" Width="100px">
                            <Editor><f:DropDownList ID="DropDownList2" runat="server" /></Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="Ratio2" DataField="Ratio2" HeaderText="Ratio2" Width="100px" FieldType="Float">
                            <Editor><f:NumberBox ID="NumberBox3" NoNegative="true" runat="server" /></Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="ManHours2" DataField="ManHours2" HeaderText="ManHours2" Width="100px" FieldType="Float">
                            <Editor><f:NumberBox ID="NumberBox4" NoNegative="true" runat="server" /></Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="Approver" DataField="Approver" HeaderText="Approver" Width="100px">
                            <Editor><f:DropDownList ID="DropDownList3" runat="server" /></Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="Ratio3" DataField="Ratio3" HeaderText="Ratio3" Width="100px" FieldType="Float">
                            <Editor><f:NumberBox ID="NumberBox5" NoNegative="true" runat="server" /></Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="ManHours3" DataField="ManHours3" HeaderText="ManHours3" Width="100px" FieldType="Float">
                            <Editor><f:NumberBox ID="NumberBox6" NoNegative="true" runat="server" /></Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="TotalManHours" DataField="TotalManHours" HeaderText="TotalManHours" Width="100px" FieldType="Float">
                            <Editor><f:NumberBox ID="NumberBox9" NoNegative="true" runat="server" /></Editor>
                        </f:RenderField>
                    </Columns>
                </f:Grid>
                <f:Grid ID="Grid5" runat="server" Title="Others" ShowHeader="true" ShowBorder="true" AllowCellEditing="true" ClicksToEdit="1"
                    DataKeyNames="DisciplinesWBSId,DisciplinesWBSCode,DisciplinesWBSName,WBS,DepartId,DepartName" DataIDField="DisciplinesWBSId">
                    <Columns>
                        <f:RenderField ColumnID="DisciplinesWBSCode" DataField="DisciplinesWBSCode" HeaderText="Code" Width="70px" />
                        <f:RenderField ColumnID="DisciplinesWBSName" DataField="DisciplinesWBSName" HeaderText="Discipline" Width="150px" />
                        <f:RenderField ColumnID="WBS" DataField="WBS" HeaderText="WBS" Width="90px" />
                        <f:RenderField ColumnID="NetworkOper" DataField="NetworkOper" HeaderText="Network Oper" Width="90px" />
                        <f:RenderField ColumnID="WorkorderOper" DataField="WorkorderOper" HeaderText="Workorder Oper" Width="90px" />
                        <f:RenderField ColumnID="Roles" DataField="Roles" HeaderText="Roles" Width="80px" />
                        <f:RenderField ColumnID="Designer" DataField="Designer" HeaderText="Designer" Width="100px">
                            <Editor><f:DropDownList ID="DropDownList4" runat="server" /></Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="Ratio1" DataField="Ratio1" HeaderText="Ratio1" Width="100px" FieldType="Float">
                            <Editor><f:NumberBox ID="NumberBox7" NoNegative="true" runat="server" /></Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="ManHours1" DataField="ManHours1" HeaderText="ManHours1" Width="100px" FieldType="Float">
                            <Editor><f:NumberBox ID="NumberBox8" NoNegative="true" runat="server" /></Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="Checker" DataField="Checker" HeaderText="Checker" Width="100px">
                            <Editor><f:DropDownList ID="DropDownList5" runat="server" /></Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="Ratio2" DataField="Ratio2" HeaderText="Ratio2" Width="100px" FieldType="Float">
                            <Editor><f:NumberBox ID="NumberBox10" NoNegative="true" runat="server" /></Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="ManHours2" DataField="ManHours2" HeaderText="ManHours2" Width="100px" FieldType="Float">
                            <Editor><f:NumberBox ID="NumberBox11" NoNegative="true" runat="server" /></Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="Approver" DataField="Approver" HeaderText="Approver" Width="100px">
                            <Editor><f:DropDownList ID="DropDownList6" runat="server" /></Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="Ratio3" DataField="Ratio3" HeaderText="Ratio3" Width="100px" FieldType="Float">
                            <Editor><f:NumberBox ID="NumberBox12" NoNegative="true" runat="server" /></Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="ManHours3" DataField="ManHours3" HeaderText="ManHours3" Width="100px" FieldType="Float">
                            <Editor><f:NumberBox ID="NumberBox13" NoNegative="true" runat="server" /></Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="TotalManHours" DataField="TotalManHours" HeaderText="TotalManHours" Width="100px" FieldType="Float">
                            <Editor><f:NumberBox ID="NumberBox14" NoNegative="true" runat="server" /></Editor>
                        </f:RenderField>
                    </Columns>
                </f:Grid>
            </Items>
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Bottom" runat="server">
                    <Items>
                        <f:ToolbarFill runat="server" />
                        <f:Button ID="btnClose" Text="Close" Icon="SystemClose" EnablePostBack="false" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
        </f:Panel>
    </form>
</body>
</html>
