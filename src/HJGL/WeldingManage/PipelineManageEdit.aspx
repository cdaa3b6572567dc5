<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PipelineManageEdit.aspx.cs" Inherits="FineUIPro.Web.HJGL.WeldingManage.PipelineManageEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>PipelineManageEdit</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
            <Items>
                <f:TabStrip ID="TabStrip1" ShowBorder="true" ActiveTabIndex="0" OnTabIndexChanged="TabStrip1_TabIndexChanged" runat="server">
                    <Tabs>
                        <f:Tab ID="Tab1" Title="管线信息" BodyPadding="5px" runat="server">
                            <Items>
                                <f:Form ID="SimpleForm1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" LabelWidth="110px" runat="server">
                                    <Toolbars>
                                        <f:Toolbar ID="Toolbar1" Position="Bottom" runat="server">
                                            <Items>
                                                <f:TextBox ID="txtISO_IsoNoS" Label="管线号" runat="server" />
                                                <f:Button ID="btnCopy" Text="复制" OnClick="btnCopy_Click" runat="server" />
                                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                                <f:Button ID="btnSave" Text="保存" OnClick="btnSave_Click" runat="server" />
                                            </Items>
                                        </f:Toolbar>
                                    </Toolbars>
                                    <Rows>
                                        <f:FormRow runat="server">
                                            <Items>
                                                <f:TextBox ID="txtISO_IsoNo" Label="单线图号" runat="server" />
                                            </Items>
                                        </f:FormRow>
                                        <f:FormRow runat="server">
                                            <Items>
                                                <f:DropDownList ID="drpBUS_ID" Label="单位" AutoPostBack="true" OnSelectedIndexChanged="drpBUS_ID_SelectedIndexChanged" runat="server" />
                                            </Items>
                                        </f:FormRow>
                                        <f:FormRow runat="server">
                                            <Items>
                                                <f:DropDownList ID="drpWorkAreaId" Label="区域" runat="server" />
                                            </Items>
                                        </f:FormRow>
                                        <f:FormRow runat="server">
                                            <Items>
                                                <f:DropDownList ID="drpIDName" Label="管道等级" AutoPostBack="true" OnSelectedIndexChanged="DrpList_SelectedIndexChanged" runat="server" />
                                            </Items>
                                        </f:FormRow>
                                        <f:FormRow runat="server">
                                            <Items>
                                                <f:DropDownList ID="drpExecStandard" Label="执行标准" AutoPostBack="true" OnSelectedIndexChanged="DrpList_SelectedIndexChanged" runat="server" />
                                            </Items>
                                        </f:FormRow>
                                        <f:FormRow runat="server">
                                            <Items>
                                                <f:DropDownList ID="drpSTEName" Label="材质" runat="server" />
                                            </Items>
                                        </f:FormRow>
                                        <f:FormRow runat="server">
                                            <Items>
                                                <f:DropDownList ID="drpMaterialStandardId" Label="材质标准" runat="server" />
                                            </Items>
                                        </f:FormRow>
                                        <f:FormRow runat="server">
                                            <Items>
                                                <f:DropDownList ID="drpSER" Label="介质" AutoPostBack="true" OnSelectedIndexChanged="DrpList_SelectedIndexChanged" runat="server" />
                                            </Items>
                                        </f:FormRow>
                                        <f:FormRow runat="server">
                                            <Items>
                                                <f:TextBox ID="txtServiceAbbreviate" Label="介质代号" runat="server" />
                                            </Items>
                                        </f:FormRow>
                                        <f:FormRow runat="server">
                                            <Items>
                                                <f:TextBox ID="txtPressureTestPackageNo" Label="试压包号" runat="server" />
                                            </Items>
                                        </f:FormRow>
                                        <f:FormRow runat="server">
                                            <Items>
                                                <f:DropDownList ID="drpPipeLineClass" Label="管道类别" runat="server" />
                                            </Items>
                                        </f:FormRow>
                                        <f:FormRow runat="server">
                                            <Items>
                                                <f:TextBox ID="txtISO_Paint" Label="涂漆类别" runat="server" />
                                            </Items>
                                        </f:FormRow>
                                        <f:FormRow runat="server">
                                            <Items>
                                                <f:TextBox ID="txtISO_Insulator" Label="绝热类别" runat="server" />
                                            </Items>
                                        </f:FormRow>
                                        <f:FormRow runat="server">
                                            <Items>
                                                <f:TextBox ID="txtOperatingPressure" Label="操作压力" runat="server" />
                                            </Items>
                                        </f:FormRow>
                                        <f:FormRow runat="server">
                                            <Items>
                                                <f:TextBox ID="txtOperatingTemperature" Label="操作温度" runat="server" />
                                            </Items>
                                        </f:FormRow>
                                        <f:FormRow runat="server">
                                            <Items>
                                                <f:TextBox ID="txtLeakageTest" Label="泄露性试验" runat="server" />
                                            </Items>
                                        </f:FormRow>
                                        <f:FormRow runat="server">
                                            <Items>
                                                <f:NumberBox ID="txtISO_DesignPress" Label="设计压力" runat="server" />
                                            </Items>
                                        </f:FormRow>
                                        <f:FormRow runat="server">
                                            <Items>
                                                <f:NumberBox ID="txtISO_DesignTemperature" Label="设计温度" runat="server" />
                                            </Items>
                                        </f:FormRow>
                                        <f:FormRow runat="server">
                                            <Items>
                                                <f:NumberBox ID="txtISO_TestPress" Label="耐压试验" runat="server" />
                                            </Items>
                                        </f:FormRow>
                                        <f:FormRow runat="server">
                                            <Items>
                                                <f:NumberBox ID="txtDia" Label="外径" runat="server" />
                                            </Items>
                                        </f:FormRow>
                                        <f:FormRow runat="server">
                                            <Items>
                                                <f:NumberBox ID="txtSch" Label="壁厚" runat="server" />
                                            </Items>
                                        </f:FormRow>
                                        <f:FormRow runat="server">
                                            <Items>
                                                <f:NumberBox ID="txtPipeLineLength" Label="管线长度" runat="server" />
                                            </Items>
                                        </f:FormRow>
                                        <f:FormRow runat="server">
                                            <Items>
                                                <f:TextBox ID="txtTestCategoryNum" Label="检测类别序号" runat="server" />
                                            </Items>
                                        </f:FormRow>
                                        <f:FormRow runat="server">
                                            <Items>
                                                <f:DropDownList ID="drpIsHot" Label="是否热处理" OnSelectedIndexChanged="drpIsHot_SelectedIndexChanged" AutoPostBack="true" runat="server">
                                                    <f:ListItem Text="否" Value="0" />
                                                    <f:ListItem Text="是" Value="1" />
                                                </f:DropDownList>
                                            </Items>
                                        </f:FormRow>
                                        <f:FormRow runat="server">
                                            <Items>
                                                <f:DropDownBox ID="drpIsHotType" Label="热处理类型" EnableMultiSelect="true" DataControlID="RadioButtonList1" runat="server">
<PopPanel>
                                <f:SimpleForm ID="SimpleForm3" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
                                    <Rows>
                                        <f:FormRow runat="server">
                                            <Items>
                                                <f:Label ID="Label10" Label="请选择热处理类型：" runat="server" />
                                            </Items>
                                        </f:FormRow>
                                        <f:FormRow runat="server">
                                            <Items>
                                                <f:CheckBoxList ID="RadioButtonList1" ColumnNumber="1" runat="server" />
                                            </Items>
                                        </f:FormRow>
                                        <f:FormRow runat="server">
                                            <Items>
                                                <f:Label ID="lbl" runat="server" />
                                            </Items>
                                        </f:FormRow>
                                        <f:FormRow runat="server">
                                            <Items>
                                                <f:TextBox ID="txtISO_Remark" Label="备注" runat="server" />
                                            </Items>
                                        </f:FormRow>
                                    </Rows>
                                </f:SimpleForm>
</PopPanel>
</f:DropDownBox>
                                            </Items>
                                        </f:FormRow>
                                    </Rows>
                                </f:Form>
                            </Items>
                        </f:Tab>
                        <f:Tab ID="Tab2" Title="焊口信息" BodyPadding="5px" runat="server">
                            <Items>
                                <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="JOT_ID" DataIDField="JOT_ID" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" IsDatabasePaging="true" PageSize="15" AllowSorting="true" SortField="JOT_ID" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" runat="server">
                                    <Columns>
                                        <f:RenderField ColumnID="ProjectId" DataField="ProjectId" SortField="ProjectId" HeaderText="ProjectId" Hidden="true" Width="110px" />
                                        <f:RenderField ColumnID="ISO_ID" DataField="ISO_ID" SortField="ISO_ID" HeaderText="ISO_ID" Hidden="true" Width="110px" />
                                        <f:RenderField ColumnID="JOT_ID" DataField="JOT_ID" SortField="JOT_ID" HeaderText="JOT_ID" Hidden="true" Width="110px" />
                                        <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" SortField="JOT_JointNo" HeaderText="焊口号" Width="110px" />
                                        <f:RenderField ColumnID="JOT_JointAttribute" DataField="JOT_JointAttribute" SortField="JOT_JointAttribute" HeaderText="焊口属性" Width="110px" />
                                        <f:RenderField ColumnID="Is_hjName" DataField="Is_hjName" SortField="Is_hjName" HeaderText="是否焊接" Width="110px" />
                                        <f:RenderField ColumnID="JOT_WeldDate" DataField="JOT_WeldDate" SortField="JOT_WeldDate" HeaderText="焊接日期" Width="110px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                                        <f:RenderField ColumnID="WED_Name1" DataField="WED_Name1" SortField="WED_Name1" HeaderText="焊工1" Width="110px" />
                                        <f:RenderField ColumnID="WED_Name2" DataField="WED_Name2" SortField="WED_Name2" HeaderText="焊工2" Width="110px" />
                                        <f:RenderField ColumnID="JointStatusName" DataField="JointStatusName" SortField="JointStatusName" HeaderText="焊口状态" Width="110px" />
                                        <f:TemplateField ColumnID="tfLabel8" HeaderText="Label8" Width="100px">
                                            <ItemTemplate>
                                                <asp:Label ID="Label8" runat="server" />
                                            </ItemTemplate>
                                        </f:TemplateField>
                                    </Columns>
                                    <PageItems>
                                        <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                                        <f:ToolbarText ID="ToolbarText1" Text="每页记录数：" runat="server" />
                                        <f:DropDownList ID="ddlPageSize" Width="80px" AutoPostBack="true" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" runat="server">
                                            <f:ListItem Text="10" Value="10" />
                                            <f:ListItem Text="15" Value="15" />
                                            <f:ListItem Text="20" Value="20" />
                                            <f:ListItem Text="50" Value="50" />
                                        </f:DropDownList>
                                    </PageItems>
                                </f:Grid>
                                <f:Form ID="Form2" ShowBorder="false" ShowHeader="false" BodyPadding="5px" LabelWidth="110px" runat="server">
                                    <Rows>
                                        <f:FormRow runat="server">
                                            <Items>
                                                <f:DropDownList ID="drpJoty_B_Rate" Label="对接焊缝检测比例" runat="server" />
                                            </Items>
                                        </f:FormRow>
                                        <f:FormRow runat="server">
                                            <Items>
                                                <f:DropDownList ID="drpJoty_Level" Label="对接焊缝合格等级" runat="server" />
                                            </Items>
                                        </f:FormRow>
                                        <f:FormRow runat="server">
                                            <Items>
                                                <f:DropDownList ID="drpJoty_C_Rate" Label="角焊缝检测比例" runat="server" />
                                            </Items>
                                        </f:FormRow>
                                        <f:FormRow runat="server">
                                            <Items>
                                                <f:DropDownList ID="drpJoty_C_Level" Label="角焊缝合格等级" runat="server" />
                                            </Items>
                                        </f:FormRow>
                                        <f:FormRow runat="server">
                                            <Items>
                                                <f:DropDownList ID="drpJoty_D_Rate" Label="支管链接接头检测比例" runat="server" />
                                            </Items>
                                        </f:FormRow>
                                        <f:FormRow runat="server">
                                            <Items>
                                                <f:DropDownList ID="drpJoty_D_Level" Label="支管链接焊缝合格等级" runat="server" />
                                            </Items>
                                        </f:FormRow>
                                        <f:FormRow runat="server">
                                            <Items>
                                                <f:Label ID="Label3" runat="server" />
                                            </Items>
                                        </f:FormRow>
                                    </Rows>
                                </f:Form>
                            </Items>
                        </f:Tab>
                    </Tabs>
                </f:TabStrip>
            </Items>
        </f:Panel>
    </form>
</body>
</html>
