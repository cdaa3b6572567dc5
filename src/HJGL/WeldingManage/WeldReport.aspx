<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WeldReport.aspx.cs" Inherits="FineUIPro.Web.HJGL.WeldingManage.WeldReport" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>WeldReport</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
            <Items>
                <f:Panel ID="panelLeftRegion" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                            <Items>
                                <f:DropDownList ID="drpProject" Label="项目" OnSelectedIndexChanged="drpProject_SelectedIndexChanged" AutoPostBack="true" runat="server" />
                                <f:DatePicker ID="txtReportDate" Label="日报月份" DateFormatString="yyyy-MM" OnTextChanged="Tree_TextChanged" AutoPostBack="true" runat="server" />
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
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnNew" Text="新增" OnClick="btnNew_Click" runat="server" />
                                <f:Button ID="btnEdit" Text="编辑" OnClick="btnEdit_Click" runat="server" />
                                <f:Button ID="btnDelete" Text="删除" ConfirmText="确定删除选中的记录？" OnClick="btnDelete_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Items>
                        <f:HiddenField ID="hdDReportID" runat="server" />
                        <f:Form ID="SimpleForm1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" LabelWidth="110px" runat="server">
                            <Rows>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:Label ID="txtDReportID" Label="日报号" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:Label ID="drpUnit" Label="单位" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:Label ID="drpInstall" Label="装置" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:Label ID="drpCHT_Tabler" Label="记录人" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:Label ID="txtCHT_TableDate" Label="记录日期" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:Label ID="txtJOT_WeldDate" Label="焊接日期" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:Label ID="txtJOT_Remark" Label="备注" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:Label ID="lbAmountInfo" Label="日产量" runat="server" />
                                    </Items>
                                </f:FormRow>
                            </Rows>
                        </f:Form>
                        <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="JOT_ID" DataIDField="JOT_ID" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" IsDatabasePaging="true" PageSize="15" AllowSorting="true" SortField="JOT_ID" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" runat="server">
                            <Columns>
                                <f:RenderField ColumnID="JOT_ID" DataField="JOT_ID" SortField="JOT_ID" HeaderText="JOT_ID" Hidden="true" Width="110px" />
                                <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" SortField="JOT_JointNo" HeaderText="焊口号" Width="110px" />
                                <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" SortField="ISO_IsoNo" HeaderText="管线号" Width="110px" />
                                <f:RenderField ColumnID="NDTR_Name" DataField="NDTR_Name" SortField="NDTR_Name" HeaderText="检测比例" Width="110px" />
                                <f:RenderField ColumnID="JOT_CellWelderCode" DataField="JOT_CellWelderCode" SortField="JOT_CellWelderCode" HeaderText="盖面焊工" Width="110px" />
                                <f:RenderField ColumnID="JOT_FloorWelderCode" DataField="JOT_FloorWelderCode" SortField="JOT_FloorWelderCode" HeaderText="打底焊工" Width="110px" />
                                <f:RenderField ColumnID="WLO_CodeName" DataField="WLO_CodeName" SortField="WLO_CodeName" HeaderText="焊接区域" Width="110px" />
                                <f:RenderField ColumnID="JOT_JointAttribute" DataField="JOT_JointAttribute" SortField="JOT_JointAttribute" HeaderText="焊口属性" Width="110px" />
                                <f:RenderField ColumnID="JOT_Location" DataField="JOT_Location" SortField="JOT_Location" HeaderText="焊接位置" Width="110px" />
                                <f:RenderField ColumnID="JOT_Size" DataField="JOT_Size" SortField="JOT_Size" HeaderText="寸径" Width="110px" />
                                <f:RenderField ColumnID="JOT_DoneDin" DataField="JOT_DoneDin" SortField="JOT_DoneDin" HeaderText="完成达因" Width="110px" />
                                <f:RenderField ColumnID="JOT_Dia" DataField="JOT_Dia" SortField="JOT_Dia" HeaderText="外径" Width="110px" />
                                <f:RenderField ColumnID="JOT_Sch" DataField="JOT_Sch" SortField="JOT_Sch" HeaderText="壁厚" Width="110px" />
                                <f:RenderField ColumnID="WME_Name" DataField="WME_Name" SortField="WME_Name" HeaderText="焊接方法" Width="110px" />
                                <f:RenderField ColumnID="WeldMatCode" DataField="WeldMatCode" SortField="WeldMatCode" HeaderText="焊条" Width="110px" />
                                <f:RenderField ColumnID="WeldSilkCode" DataField="WeldSilkCode" SortField="WeldSilkCode" HeaderText="焊丝" Width="110px" />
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
                    </Items>
                </f:Panel>
            </Items>
        </f:Panel>
        <f:Window ID="Window1" Title="Window1" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Parent" EnableResize="true" IsModal="true" Width="1000px" Height="620px" OnClose="Window1_Close" CloseAction="HidePostBack" runat="server">
        </f:Window>
        <f:Window ID="Window2" Title="Window2" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Parent" EnableResize="true" IsModal="true" Width="1000px" Height="620px" runat="server">
        </f:Window>
    </form>
</body>
</html>
