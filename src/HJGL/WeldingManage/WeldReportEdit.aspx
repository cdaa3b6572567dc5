<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WeldReportEdit.aspx.cs" Inherits="FineUIPro.Web.HJGL.WeldingManage.WeldReportEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>WeldReportEdit</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" OnCustomEvent="PageManager1_CustomEvent" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
            <Items>
                <f:Panel ID="panelCenterRegion" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnSave" Text="保存" OnClick="btnSave_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Items>
                        <f:HiddenField ID="hdItemsString" runat="server" />
                        <f:Form ID="SimpleForm1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" LabelWidth="110px" runat="server">
                            <Rows>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:DropDownList ID="drpProjectId" Label="项目" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:DropDownList ID="drpUnit" Label="单位" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtDailyReportNo" Label="日报告号" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:DropDownList ID="drpCHT_Tabler" Label="记录人" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:DatePicker ID="txtCHT_TableDate" Label="记录日期" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:DatePicker ID="txtJOT_WeldDate" Label="焊接日期" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtJOT_Remark" Label="备注" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:Label ID="lbAmount" Label="超量焊工" runat="server" />
                                    </Items>
                                </f:FormRow>
                            </Rows>
                        </f:Form>
                        <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="JOT_ID" DataIDField="JOT_ID" AllowCellEditing="true" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" IsDatabasePaging="true" PageSize="15" AllowSorting="true" SortField="JOT_JointNo" OnSort="Grid1_Sort" runat="server">
                            <Toolbars>
                                <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                                    <Items>
                                        <f:Button ID="btnDelete" Text="删除" ConfirmText="确定删除选中的记录？" runat="server" />
                                        <f:Button ID="ckSelect" Text="选择" OnClick="ckSelect_Click" runat="server" />
                                    </Items>
                                </f:Toolbar>
                            </Toolbars>
                            <Columns>
                                <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" HeaderText="管线号" Width="120px" />
                                <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" HeaderText="焊口号" Width="80px" />
                                <f:RenderField ColumnID="JOT_Size" DataField="JOT_Size" HeaderText="寸径" Width="70px" />
                                <f:RenderField ColumnID="JOT_CellWelderID" DataField="JOT_CellWelderID" HeaderText="盖面焊工" Width="100px">
                                    <Editor>
                                        <f:DropDownList ID="drpCellWelderCode" runat="server" />
                                    </Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="JOT_FloorWelderID" DataField="JOT_FloorWelderID" HeaderText="打底焊工" Width="100px">
                                    <Editor>
                                        <f:DropDownList ID="drpFloorWelderCode" runat="server" />
                                    </Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="WLO_CodeID" DataField="WLO_CodeID" HeaderText="焊接区域" Width="100px">
                                    <Editor>
                                        <f:DropDownList ID="drpCodeName" runat="server" />
                                    </Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="JOT_JointAttribute" DataField="JOT_JointAttribute" HeaderText="焊口属性" Width="100px">
                                    <Editor>
                                        <f:DropDownList ID="drpJointAttribute" runat="server" />
                                    </Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="JOT_Location" DataField="JOT_Location" HeaderText="焊接位置" Width="100px">
                                    <Editor>
                                        <f:DropDownList ID="drpLocation" runat="server" />
                                    </Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="JOT_DoneDin" DataField="JOT_DoneDin" HeaderText="完成达因" Width="100px">
                                    <Editor>
                                        <f:NumberBox ID="txtDoneDin" runat="server" />
                                    </Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="JOT_Dia" DataField="JOT_Dia" HeaderText="外径" Width="100px">
                                    <Editor>
                                        <f:NumberBox ID="txtDia" runat="server" />
                                    </Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="JOT_Sch" DataField="JOT_Sch" HeaderText="壁厚" Width="100px">
                                    <Editor>
                                        <f:TextBox ID="txtSch" runat="server" />
                                    </Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="WME_ID" DataField="WME_ID" HeaderText="焊接方法" Width="100px">
                                    <Editor>
                                        <f:DropDownList ID="ddlWME_ID" runat="server" />
                                    </Editor>
                                </f:RenderField>
                                <f:TemplateField ColumnID="tfLabel8" HeaderText="Label8" Width="100px">
                                    <ItemTemplate>
                                        <asp:Label ID="Label8" runat="server" />
                                    </ItemTemplate>
                                </f:TemplateField>
                                <f:RenderField ColumnID="JOT_WeldMat" DataField="JOT_WeldMat" HeaderText="焊条" Width="100px">
                                    <Editor>
                                        <f:DropDownList ID="ddlWeldMat" runat="server" />
                                    </Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="JOT_WeldSilk" DataField="JOT_WeldSilk" HeaderText="焊丝" Width="100px">
                                    <Editor>
                                        <f:DropDownList ID="ddlWeldSilk" runat="server" />
                                    </Editor>
                                </f:RenderField>
                            </Columns>
                        </f:Grid>
                    </Items>
                </f:Panel>
            </Items>
        </f:Panel>
        <f:Window ID="Window1" Title="Window1" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Parent" EnableResize="true" IsModal="true" Width="1000px" Height="620px" OnClose="Window1_Close" CloseAction="HidePostBack" runat="server">
        </f:Window>
        <f:Menu ID="Menu1" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuDelete" Text="删除" ConfirmText="确定删除选中的记录？" OnClick="btnMenuDelete_Click" runat="server" />
            </Items>
        </f:Menu>
    </form>
</body>
</html>
