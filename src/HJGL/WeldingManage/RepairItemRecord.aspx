<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RepairItemRecord.aspx.cs" Inherits="FineUIPro.Web.HJGL.WeldingManage.RepairItemRecord" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>返修记录</title>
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
                                <f:DropDownList ID="drpProjectId" Label="项目" LabelWidth="50px" Width="240px" OnSelectedIndexChanged="drpProjectId_SelectedIndexChanged" AutoPostBack="true" runat="server" />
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
                                <f:DropDownList ID="drpIsoNo" Label="管线号" LabelWidth="60px" Width="240px" EnableEdit="true" AutoPostBack="true" OnSelectedIndexChanged="TextBox_TextChanged" runat="server" />
                                <f:RadioButtonList ID="rblIsWeld" Label="是否焊接" LabelWidth="70px" Width="300px" AutoPostBack="true" OnSelectedIndexChanged="TextBox_TextChanged" runat="server">
                                    <f:RadioItem Text="未焊接" Value="0" />
                                    <f:RadioItem Text="已焊接" Value="1" />
                                    <f:RadioItem Text="全部" Value="2" Selected="true" />
                                </f:RadioButtonList>
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnSave" Text="保存" Icon="SystemSave" Hidden="true" runat="server" />
                                <f:Button ID="btnPrintNew" Text="打印" ToolTip="返修焊接记录" Icon="Printer" OnClick="btnPrintNew_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Items>
                        <f:Grid ID="Grid1" ShowBorder="false" ShowHeader="false" Title="返修记录" DataKeyNames="RepairItemRecordId" DataIDField="RepairItemRecordId" EnableCheckBoxSelect="false" AllowPaging="true" IsDatabasePaging="true" PageSize="15" AllowSorting="true" SortField="ISO_IsoNo" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" OnRowCommand="Grid1_RowCommand" OnRowDataBound="Grid1_RowDataBound" runat="server">
                            <Columns>
                                <f:RowNumberField HeaderText="序号" Width="50px" />
                                <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" SortField="ISO_IsoNo" HeaderText="管线号" Width="130px" />
                                <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" SortField="JOT_JointNo" HeaderText="焊口号" Width="80px" />
                                <f:RenderField ColumnID="FilmNum" DataField="FilmNum" HeaderText="底片号" Width="70px" />
                                <f:RenderField ColumnID="RepairMark" DataField="RepairMark" HeaderText="返修标记" Width="70px" />
                                <f:RenderField ColumnID="DefectNature" DataField="DefectNature" HeaderText="缺陷性质" Width="90px" />
                                <f:RenderField ColumnID="NDT_Code" DataField="NDT_Code" HeaderText="检测方法" Width="70px" />
                                <f:RenderField ColumnID="BatchCode" DataField="BatchCode" HeaderText="批号" Width="110px" />
                                <f:RenderField ColumnID="WME_Name" DataField="WME_Name" HeaderText="焊接方法" Width="90px" />
                                <f:RenderField ColumnID="STE_Code" DataField="STE_Code" HeaderText="材质" Width="80px" />
                                <f:CheckBoxField ColumnID="IsWeld" DataField="IsWeld" HeaderText="是否焊接" AutoPostBack="true" CommandName="CheckBox1" Width="70px" />
                                <f:RenderField ColumnID="CellWelderCode" DataField="CellWelderCode" HeaderText="焊工" Width="80px">
                                    <Editor>
                                        <f:DropDownList ID="drpCellWelder" runat="server" />
                                    </Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="FloorWelderCode" DataField="FloorWelderCode" HeaderText="打底焊工" Width="80px" />
                                <f:RenderField ColumnID="WeldDate" DataField="WeldDate" HeaderText="焊接日期" Width="90px" Renderer="Date" RendererArgument="yyyy-MM-dd">
                                    <Editor>
                                        <f:DatePicker ID="txtWeldDate" runat="server" />
                                    </Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="ConstructionPerson" DataField="ConstructionPerson" HeaderText="施工人员" Width="80px">
                                    <Editor>
                                        <f:TextBox ID="txtConstructionPerson" runat="server" />
                                    </Editor>
                                </f:RenderField>
                                <f:CheckBoxField ColumnID="IsCheckPass" HeaderText="检测合格" RenderAsStaticField="true" Width="70px" />
                                <f:RenderField ColumnID="ConfirmDate" DataField="ConfirmDate" HeaderText="确认日期" Width="90px" Renderer="Date" RendererArgument="yyyy-MM-dd">
                                    <Editor>
                                        <f:DatePicker ID="txtConfirmDate" runat="server" />
                                    </Editor>
                                </f:RenderField>
                                <f:CheckBoxField ColumnID="IsCheckNoPass" HeaderText="检测中/不合格" RenderAsStaticField="true" Width="90px" />
                                <f:RenderField ColumnID="TrustRemark" DataField="TrustRemark" HeaderText="委托备注" Width="110px" />
                                <f:TemplateField ID="CbxIsHotProess" ColumnID="CbxIsHotProess" HeaderText="热处理委托" Width="80px">
                                    <ItemTemplate>
                                        <asp:CheckBox ID="cbIsHotProess" Enabled="false" runat="server" />
                                    </ItemTemplate>
                                </f:TemplateField>
                                <f:RenderField ColumnID="HotProessTrustDate" HeaderText="热处理委托日期" Width="100px" />
                                <f:TemplateField ID="TemplateField1" ColumnID="TemplateField1" HeaderText="是否打印" Width="70px">
                                    <ItemTemplate>
                                        <asp:CheckBox ID="cbIsPrint" AutoPostBack="true" OnCheckedChanged="cbIsPrint_OnCheckedChanged" runat="server" />
                                    </ItemTemplate>
                                </f:TemplateField>
                                <f:RenderField ColumnID="PrintDate" DataField="PrintDate" HeaderText="打印日期" Width="90px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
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
        <f:Window ID="Window1" Title="返修通知单" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Parent" EnableResize="true" IsModal="true" Width="1000px" Height="620px" runat="server">
        </f:Window>
        <f:Window ID="Window2" Title="返修通知单" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Parent" EnableResize="true" IsModal="true" Width="1000px" Height="620px" runat="server">
        </f:Window>
        <f:Window ID="Window6" Title="打印" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Parent" EnableResize="true" IsModal="true" Width="1000px" Height="620px" runat="server">
        </f:Window>
        <f:Window ID="Window7" Title="打印" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Parent" EnableResize="true" IsModal="true" Width="1000px" Height="620px" runat="server">
        </f:Window>
    </form>
</body>
</html>
