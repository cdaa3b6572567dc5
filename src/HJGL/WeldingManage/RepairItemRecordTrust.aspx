<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RepairItemRecordTrust.aspx.cs" Inherits="FineUIPro.Web.HJGL.WeldingManage.RepairItemRecordTrust" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>返修委托</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" Layout="Region" ShowBorder="false" ShowHeader="false" runat="server">
            <Items>
                <f:Panel ID="panelLeftRegion" RegionPosition="Left" RegionSplit="true" EnableCollapse="true" Width="260px" Title="项目" ShowBorder="true" ShowHeader="false" BodyPadding="5px" Layout="VBox" runat="server">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                            <Items>
                                <f:DropDownList ID="drpIsProjectClosed" Label="是否关闭" LabelWidth="70px" Width="240px" OnSelectedIndexChanged="drpIsProjectClosed_SelectedIndexChanged" AutoPostBack="true" runat="server" />
                            </Items>
                        </f:Toolbar>
                        <f:Toolbar ID="Toolbar3" Position="Top" runat="server">
                            <Items>
                                <f:DropDownBox ID="DropDownBox1" Label="项目" LabelWidth="70px" Width="240px" EnableMultiSelect="true" DataControlID="RadioButtonList1" OnTextChanged="DropDownBox1_TextChanged" AutoPostBack="true" runat="server">
                                    <PopPanel>
                                        <f:SimpleForm ID="SimpleForm2" ShowBorder="true" ShowHeader="false" BodyPadding="5px" runat="server">
                                            <Rows>
                                                <f:FormRow runat="server">
                                                    <Items>
                                                        <f:Label ID="Label2" Text="选择项目：" runat="server" />
                                                    </Items>
                                                </f:FormRow>
                                                <f:FormRow runat="server">
                                                    <Items>
                                                        <f:CheckBoxList ID="RadioButtonList1" ColumnNumber="1" runat="server" />
                                                    </Items>
                                                </f:FormRow>
                                            </Rows>
                                        </f:SimpleForm>
                                    </PopPanel>
                                </f:DropDownBox>
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Items>
                        <f:Tree ID="tvControlItem" ShowHeader="false" ShowBorder="false" EnableIcons="true" AutoScroll="true" OnNodeCommand="tvControlItem_NodeCommand" runat="server">
                        </f:Tree>
                    </Items>
                </f:Panel>
                <f:Panel ID="panelCenterRegion" RegionPosition="Center" ShowBorder="true" ShowHeader="false" Layout="Fit" runat="server">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:RadioButtonList ID="rblIsTrust" Label="是否委托" LabelWidth="70px" Width="320px" AutoPostBack="true" OnSelectedIndexChanged="TextBox_TextChanged" runat="server">
                                    <f:RadioItem Text="未委托" Value="0" />
                                    <f:RadioItem Text="已委托" Value="1" />
                                    <f:RadioItem Text="全部" Value="2" Selected="true" />
                                </f:RadioButtonList>
                                <f:Label ID="lbDef" Text="标色焊口号：已扩拍" runat="server" />
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnSave" Text="委托" ToolTip="勾选是否委托的返修记录生成返修委托单" Icon="SystemSave" OnClick="btnSave_Click" runat="server" />
                                <f:Button ID="btnSave2" Text="取消委托" ToolTip="取消勾选的返修记录的委托" Icon="Delete" OnClick="btnSave2_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Items>
                        <f:Grid ID="Grid1" ShowBorder="false" ShowHeader="false" Title="返修委托" DataKeyNames="RepairItemRecordId" DataIDField="RepairItemRecordId" AllowCellEditing="true" ClicksToEdit="1" EnableCheckBoxSelect="false" AllowPaging="true" IsDatabasePaging="true" PageSize="15" AllowSorting="true" SortField="ISO_IsoNo" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" OnRowCommand="Grid1_RowCommand" OnRowDataBound="Grid1_RowDataBound" runat="server">
                            <Columns>
                                <f:RowNumberField HeaderText="序号" Width="50px" />
                                <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" SortField="ISO_IsoNo" HeaderText="管线号" Width="130px" />
                                <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" SortField="JOT_JointNo" HeaderText="焊口号" Width="80px" />
                                <f:RenderField ColumnID="FilmNum" DataField="FilmNum" HeaderText="底片号" Width="70px" />
                                <f:RenderField ColumnID="RepairMark" DataField="RepairMark" HeaderText="返修标记" Width="70px" />
                                <f:RenderField ColumnID="DefectNature" DataField="DefectNature" HeaderText="缺陷性质" Width="90px" />
                                <f:RenderField ColumnID="CellWelderCode" DataField="CellWelderCode" HeaderText="盖面焊工" Width="80px" />
                                <f:RenderField ColumnID="FloorWelderCode" DataField="FloorWelderCode" HeaderText="打底焊工" Width="80px" />
                                <f:RenderField ColumnID="WME_Name" DataField="WME_Name" HeaderText="焊接方法" Width="90px" />
                                <f:RenderField ColumnID="STE_Code" DataField="STE_Code" HeaderText="材质" Width="80px" />
                                <f:CheckBoxField ColumnID="IsWeld" DataField="IsWeldStr" HeaderText="是否焊接" RenderAsStaticField="true" Width="70px" />
                                <f:CheckBoxField ColumnID="IsRepairTrust" HeaderText="是否委托" AutoPostBack="true" CommandName="CheckBox1" Width="70px" />
                                <f:TemplateField ColumnID="tfExtendedNum" HeaderText="扩拍" Width="50px">
                                    <ItemTemplate>
                                        <asp:Label ID="lbExtendedNum" Text='<%# ConvertExtendedNum(Eval("RepairItemRecordId")) %>' runat="server" />
                                    </ItemTemplate>
                                </f:TemplateField>
                                <f:CheckBoxField ColumnID="IsHotTrust" HeaderText="热处理委托" RenderAsStaticField="true" Width="80px" />
                                <f:TemplateField ColumnID="tfProessTypes" HeaderText="热处理类型" Width="110px">
                                    <ItemTemplate>
                                        <asp:Label ID="Label1" Text='<%# ConvertProessTypes(Eval("RepairItemRecordId")) %>' runat="server" />
                                    </ItemTemplate>
                                </f:TemplateField>
                                <f:RenderField ColumnID="JOT_PrepareTemp" DataField="JOT_PrepareTemp" HeaderText="预热温度" Width="70px" />
                                <f:CheckBoxField ColumnID="IsHotPass" HeaderText="热处理合格" RenderAsStaticField="true" Width="80px" />
                                <f:CheckBoxField ColumnID="IsHotNoPass" HeaderText="热处理未完成" RenderAsStaticField="true" Width="90px" />
                                <f:CheckBoxField ColumnID="IsCheckPass" HeaderText="检测合格" RenderAsStaticField="true" Width="70px" />
                                <f:RenderField ColumnID="WeldDate" DataField="WeldDate" HeaderText="焊接日期" Width="90px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                                <f:CheckBoxField ColumnID="IsCheckNoPass" HeaderText="检测中/不合格" RenderAsStaticField="true" Width="90px" />
                                <f:RenderField ColumnID="BatchCode" DataField="BatchCode" HeaderText="批号" Width="110px" />
                                <f:RenderField ColumnID="CheckPlace" DataField="CheckPlace" HeaderText="检测部位" Width="100px">
                                    <Editor>
                                        <f:TextBox ID="txtCheckPlace" runat="server" />
                                    </Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="TrustRemark" DataField="TrustRemark" HeaderText="委托备注" Width="120px">
                                    <Editor>
                                        <f:TextBox ID="txtTrustRemark" runat="server" />
                                    </Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="RepairTrustDate" DataField="RepairTrustDate" HeaderText="委托日期" Width="90px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                                <f:RenderField ColumnID="Remark" DataField="Remark" HeaderText="备注" Width="100px" />
                                <f:RenderField ColumnID="CH_RepairNo" DataField="CH_RepairNo" HeaderText="委托单号" Width="130px" />
                                <f:RenderField ColumnID="CheckPerson" DataField="CheckPerson" HeaderText="检测人" Width="90px">
                                    <Editor>
                                        <f:TextBox ID="txtCheckPerson" runat="server" />
                                    </Editor>
                                </f:RenderField>
                                <f:LinkButtonField ColumnID="print" HeaderText="返修通知单" Text="打印" CommandName="print" Width="80px" />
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
                    </Items>
                </f:Panel>
            </Items>
        </f:Panel>
        <f:Window ID="Window1" Title="扩拍" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Parent" EnableResize="true" IsModal="true" Width="1000px" Height="620px" runat="server">
        </f:Window>
        <f:Window ID="Window2" Title="返修通知单" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Parent" EnableResize="true" IsModal="true" Width="1000px" Height="620px" runat="server">
        </f:Window>
        <f:Menu ID="Menu1" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuExtend" Text="扩拍" OnClick="btnMenuExtend_Click" runat="server" />
            </Items>
        </f:Menu>
    </form>
</body>
</html>
