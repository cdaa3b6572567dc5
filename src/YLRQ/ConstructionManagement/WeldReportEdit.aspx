<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WeldReportEdit.aspx.cs" Inherits="FineUIPro.Web.YLRQ.ConstructionManagement.WeldReportEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>焊接日报</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:Panel ID="panelCenterRegion" runat="server" ShowBorder="false" ShowHeader="false">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:HiddenField ID="hdItemsString" runat="server" />
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnSave" Text="保存" Icon="SystemSave" runat="server" OnClick="btnSave_Click" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Items>
                        <f:Form ID="SimpleForm1" runat="server" ShowBorder="false" ShowHeader="false">
                            <Rows>
                                <f:FormRow>
                                    <Items>
                                        <f:DropDownList ID="ddlProjectId" runat="server" Label="项目" />
                                        <f:DropDownList ID="drpUnit" runat="server" Label="单位" />
                                        <f:TextBox ID="txtWeldDailyReportNo" runat="server" Label="日报编号" Required="true" ShowRedStar="true" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow>
                                    <Items>
                                        <f:DropDownList ID="ddlTabler" runat="server" Label="制单人" />
                                        <f:DatePicker ID="txtTableDate" runat="server" Label="制单日期" DateFormatString="yyyy-MM-dd" />
                                        <f:DatePicker ID="txtReportDate" runat="server" Label="焊接日期" DateFormatString="yyyy-MM-dd" Required="true" ShowRedStar="true" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow>
                                    <Items>
                                        <f:TextBox ID="txtRemark" runat="server" Label="备注" />
                                    </Items>
                                </f:FormRow>
                            </Rows>
                        </f:Form>
                        <f:Grid ID="Grid1" runat="server" Title="焊缝" DataKeyNames="WeldingId" DataIDField="WeldingId" AllowCellEditing="true"
                            EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowSorting="true" OnSort="Grid1_Sort">
                            <Toolbars>
                                <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                                    <Items>
                                        <f:Button ID="ckSelect" Text="选择焊缝" Icon="Add" runat="server" OnClick="ckSelect_Click" />
                                        <f:Button ID="btnDelete" Text="删除" Icon="Delete" runat="server" OnClick="btnMenuDelete_Click" />
                                    </Items>
                                </f:Toolbar>
                            </Toolbars>
                            <Columns>
                                <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" HeaderText="项目号" Width="120px" />
                                <f:RenderField ColumnID="WeldingCode" DataField="WeldingCode" SortField="WeldingCode" HeaderText="焊缝编号" Width="140px" />
                                <f:RenderField ColumnID="WME_Name" DataField="WME_Name" HeaderText="焊接方法" Width="120px" />
                                <f:RenderField ColumnID="BackingWelderId" DataField="BackingWelderId" HeaderText="打底焊工" Width="160px">
                                    <Editor>
                                        <f:DropDownList ID="ddlBackingWelder" runat="server" EnableMultiSelect="true" />
                                    </Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="CoverWelderId" DataField="CoverWelderId" HeaderText="盖面焊工" Width="160px">
                                    <Editor>
                                        <f:DropDownList ID="ddlCoverWelder" runat="server" EnableMultiSelect="true" />
                                    </Editor>
                                </f:RenderField>
                                <f:CheckBoxField ColumnID="Confirmation" DataField="Confirmation" HeaderText="确认" Width="70px" />
                            </Columns>
                        </f:Grid>
                    </Items>
                </f:Panel>
            </Items>
        </f:Panel>
        <f:Window ID="Window1" Title="选择焊缝" Hidden="true" EnableIFrame="true" Target="Parent" runat="server" IsModal="true" Width="1000px" Height="560px" OnClose="Window1_Close"></f:Window>
        <f:Menu ID="Menu1" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuDelete" Text="删除" Icon="Delete" runat="server" OnClick="btnMenuDelete_Click" />
            </Items>
        </f:Menu>
    </form>
</body>
</html>
