<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PointManage.aspx.cs" Inherits="FineUIPro.Web.HJGL.WeldingManage.PointManage" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>PointManage</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" OnCustomEvent="PageManager1_CustomEvent" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
            <Items>
                <f:Panel ID="panelLeftRegion" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:DropDownList ID="drpIsProjectClosed" Label="是否关闭" OnSelectedIndexChanged="drpIsProjectClosed_SelectedIndexChanged" AutoPostBack="true" runat="server" />
                                <f:DropDownList ID="drpProjectId" Label="项目" OnSelectedIndexChanged="drpProjectId_SelectedIndexChanged" AutoPostBack="true" runat="server" />
                                <f:DropDownList ID="drpInstallation" Label="装置" OnSelectedIndexChanged="drpInstallation_SelectedIndexChanged" AutoPostBack="true" runat="server" />
                                <f:DropDownList ID="drpIsClosed" Label="批是否关闭" OnSelectedIndexChanged="drpIsClosed_SelectedIndexChanged" AutoPostBack="true" runat="server" />
                                <f:DropDownList ID="drpIsQue" Label="是否选取" OnSelectedIndexChanged="drpIsQue_SelectedIndexChanged" AutoPostBack="true" runat="server" />
                                <f:DropDownList ID="drpNDTRate" Label="检测比例" runat="server" />
                                <f:DropDownList ID="drpIsDJ" Label="单焊道" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Items>
                        <f:Tree ID="tvControlItem" ShowHeader="false" ShowBorder="true" EnableIcons="true" AutoScroll="true" OnNodeCommand="tvControlItem_NodeCommand" OnNodeExpand="tvControlItem_NodeExpand" runat="server">
                        </f:Tree>
                    </Items>
                </f:Panel>
                <f:Panel ID="panelCenterRegion" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar3" Position="Top" runat="server">
                            <Items>
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnSave" Text="保存" OnClick="btnSave_Click" runat="server" />
                                <f:Button ID="btnOpen" Text="打开" OnClick="btnOpen_Click" runat="server" />
                                <f:Button ID="btnSystemClose" Text="关闭批" OnClick="btnSystemClose_Click" runat="server" />
                                <f:Button ID="btnNDTPoint" Text="点口" OnClick="btnNDTPoint_Click" runat="server" />
                                <f:Button ID="btnGeneratingOrder" Text="生成委托单" OnClick="btnGeneratingOrder_Click" runat="server" />
                                <f:Button ID="btnAgainGenerating" Text="再委托" OnClick="btnAgainGenerating_Click" runat="server" />
                                <f:Button ID="btnOut" Text="导出" OnClick="btnOut_Click" runat="server" />
                                <f:Button ID="btnDelete" Text="删除" ConfirmText="确定删除选中的记录？" OnClick="btnDelete_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Items>
                        <f:Form ID="SimpleForm1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" LabelWidth="110px" runat="server">
                            <Rows>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:Label ID="lblBatchCode" Label="批号" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:Label ID="lblInstallName" Label="装置" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:Label ID="lblISC_Name" Label="管线类别" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:Label ID="lblSTE_Name" Label="材质" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:Label ID="lblExecStandardName" Label="执行标准" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:Label ID="lblJOTY_Name" Label="焊缝类型" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:Label ID="lblNDTR_Name" Label="检测比例" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:CheckBox ID="cbIsSpecial" Text="特殊焊口" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:DatePicker ID="txtBatchStartDate" Label="批开始日期" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:CheckBox ID="cbBatchIsClosed" Text="批已关闭" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:Label ID="lblBatchCloseDate" Label="批关闭日期" runat="server" />
                                    </Items>
                                </f:FormRow>
                            </Rows>
                        </f:Form>
                        <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="BatchDetailId" DataIDField="BatchDetailId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" IsDatabasePaging="true" PageSize="15" AllowSorting="true" SortField="JOT_JointNo" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" OnRowDataBound="Grid1_RowDataBound" runat="server">
                            <Toolbars>
                                <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                                    <Items>
                                        <f:DropDownList ID="drpIsoNo" Label="管线号" OnSelectedIndexChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                                        <f:DropDownList ID="drpISO_Code" Label="管线号" OnSelectedIndexChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                                        <f:DropDownList ID="drpWelder" Label="焊工" OnSelectedIndexChanged="drpWelder_OnSelectedIndexChanged" AutoPostBack="true" runat="server" />
                                        <f:ToolbarFill ID="ToolbarFill2" runat="server" />
                                        <f:Button ID="btnSelectColumn" Text="选择显示列" OnClick="btnSelectColumn_Click" runat="server" />
                                        <f:Button ID="btnCancel" Text="取消" OnClick="btnCancel_Click" runat="server" />
                                        <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                                        <f:ToolbarText ID="ToolbarText1" runat="server" />
                                    </Items>
                                </f:Toolbar>
                            </Toolbars>
                            <Columns>
                                <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" HeaderText="管线号" Width="120px" />
                                <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" HeaderText="焊口号" Width="80px" />
                                <f:RenderField ColumnID="PointType" DataField="PointType" HeaderText="扩透" Width="50px" />
                                <f:RenderField ColumnID="ISO_Code" DataField="ISO_Code" HeaderText="管线代号" Width="120px" />
                                <f:RenderField ColumnID="STE_Code" DataField="STE_Code" HeaderText="材质" Width="90px" />
                                <f:RenderField ColumnID="JOT_Dia" DataField="JOT_Dia" HeaderText="外径" Width="70px" />
                                <f:RenderField ColumnID="JOT_Sch" DataField="JOT_Sch" HeaderText="壁厚" Width="70px" />
                                <f:RenderField ColumnID="WED_Code" DataField="WED_Code" HeaderText="焊工号" Width="90px" />
                                <f:RenderField ColumnID="WED_ID" DataField="WED_ID" HeaderText="焊工" Hidden="true" />
                                <f:RenderField ColumnID="JOT_WeldDate" DataField="JOT_WeldDate" HeaderText="焊接日期" Width="100px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                                <f:RenderField ColumnID="JOT_JointAttribute" DataField="JOT_JointAttribute" HeaderText="焊口属性" Width="80px" />
                                <f:RenderField ColumnID="JOT_Location" DataField="JOT_Location" HeaderText="焊接位置" Width="80px" />
                                <f:RenderField ColumnID="WME_Name" DataField="WME_Name" HeaderText="焊接方法" Width="90px" />
                                <f:TemplateField ColumnID="tfcblNDT" HeaderText="探伤类型" Width="200px">
                                    <ItemTemplate>
                                        <asp:CheckBoxList ID="cblNDT" RepeatDirection="Horizontal" ClientIDMode="AutoID" runat="server" />
                                        <asp:HiddenField ID="hdBatchDetailId" Value='<%# Bind("BatchDetailId") %>' runat="server" />
                                    </ItemTemplate>
                                </f:TemplateField>
                                <f:RenderField ColumnID="PointDate" DataField="PointDate" HeaderText="点口日期" Width="100px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                                <f:RenderField ColumnID="RT_States" DataField="RT_States" HeaderText="RT检测状态" Width="90px" />
                                <f:RenderField ColumnID="MT_States" DataField="MT_States" HeaderText="MT检测状态" Width="90px" />
                                <f:RenderField ColumnID="PT_States" DataField="PT_States" HeaderText="PT检测状态" Width="90px" />
                                <f:RenderField ColumnID="UT_States" DataField="UT_States" HeaderText="UT检测状态" Width="90px" />
                                <f:RenderField ColumnID="PAUT_States" DataField="PAUT_States" HeaderText="PAUT检测状态" Width="90px" />
                                <f:TemplateField ColumnID="tfConfirmDate" HeaderText="确认日期" Width="110px">
                                    <ItemTemplate>
                                        <f:DatePicker ID="txtConfirmDate" Text='<%# string.Format("{0:yyyy-MM-dd}", Eval("ConfirmDate")) %>' runat="server" />
                                    </ItemTemplate>
                                </f:TemplateField>
                                <f:TemplateField ColumnID="tflblTrustDate" HeaderText="委托日期" Width="100px">
                                    <ItemTemplate>
                                        <asp:Label ID="lblTrustDate" runat="server" />
                                        <asp:Label ID="lblCheckDate" runat="server" />
                                    </ItemTemplate>
                                </f:TemplateField>
                                <f:TemplateField ColumnID="tfVICheckDate" HeaderText="外观检查日期" Width="110px">
                                    <ItemTemplate>
                                        <f:DatePicker ID="txtVICheckDate" Text='<%# string.Format("{0:yyyy-MM-dd}", Eval("VICheckDate")) %>' runat="server" />
                                    </ItemTemplate>
                                </f:TemplateField>
                                <f:TemplateField ColumnID="tftxtCheckAddress" HeaderText="检测地点" Width="120px">
                                    <ItemTemplate>
                                        <asp:TextBox ID="txtCheckAddress" Text='<%# Bind("CheckAddress") %>' runat="server" />
                                    </ItemTemplate>
                                </f:TemplateField>
                                <f:TemplateField ColumnID="tflbProessTypes" HeaderText="热处理类型" Width="120px">
                                    <ItemTemplate>
                                        <asp:Label ID="lbProessTypes" Text='<%# ConvertProessTypes(Eval("ProessTypes")) %>' runat="server" />
                                    </ItemTemplate>
                                </f:TemplateField>
                                <f:TemplateField ColumnID="tfcbHot" HeaderText="热处理/硬度" Width="160px">
                                    <ItemTemplate>
                                        <asp:CheckBox ID="cbHotPass" Text="热处理合格" Enabled="false" runat="server" />
                                        <asp:CheckBox ID="cbHardPass" Text="硬度合格" Enabled="false" runat="server" />
                                        <asp:CheckBox ID="cbHotTrust" Text="热处理委托" Enabled="false" runat="server" />
                                        <asp:CheckBox ID="cbHotHard" Text="硬度委托" Enabled="false" runat="server" />
                                    </ItemTemplate>
                                </f:TemplateField>
                                <f:TemplateField ColumnID="tfChecker" HeaderText="点口人" Width="110px">
                                    <ItemTemplate>
                                        <f:TextBox ID="txtChecker" Text='<%# Eval("Checker") %>' runat="server" />
                                    </ItemTemplate>
                                </f:TemplateField>
                                <f:TemplateField ColumnID="tftxtRemark" HeaderText="备注" Width="150px">
                                    <ItemTemplate>
                                        <asp:TextBox ID="txtRemark" Text='<%# Bind("Remark") %>' runat="server" />
                                    </ItemTemplate>
                                </f:TemplateField>
                            </Columns>
                            <PageItems>
                                <f:DropDownList ID="ddlPageSize" Width="80px" AutoPostBack="true" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" runat="server">
                                    <f:ListItem Text="10" Value="10" />
                                    <f:ListItem Text="15" Value="15" />
                                    <f:ListItem Text="20" Value="20" />
                                    <f:ListItem Text="50" Value="50" />
                                </f:DropDownList>
                            </PageItems>
                        </f:Grid>
                    </Items>
                </f:Panel>
            </Items>
        </f:Panel>
        <f:Window ID="Window4" Title="Window4" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Parent" EnableResize="true" IsModal="true" Width="1000px" Height="620px" OnClose="Window4_Close" CloseAction="HidePostBack" runat="server">
        </f:Window>
    </form>
</body>
</html>
