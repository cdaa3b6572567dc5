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
                                        <f:DropDownList ID="drpProjectId" Label="drpProjectId" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:DropDownList ID="drpUnit" Label="drpUnit" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtDailyReportNo" Label="txtDailyReportNo" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:DropDownList ID="drpCHT_Tabler" Label="drpCHT_Tabler" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:DatePicker ID="txtCHT_TableDate" Label="txtCHT_TableDate" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:DatePicker ID="txtJOT_WeldDate" Label="txtJOT_WeldDate" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtJOT_Remark" Label="txtJOT_Remark" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:Label ID="lbAmount" Label="lbAmount" runat="server" />
                                    </Items>
                                </f:FormRow>
                            </Rows>
                        </f:Form>
                        <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="@KEY@" DataIDField="@KEY@" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" IsDatabasePaging="true" PageSize="15" AllowSorting="true" SortField="@KEY@" OnSort="Grid1_Sort" runat="server">
                            <Toolbars>
                                <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                                    <Items>
                                        <f:Button ID="btnDelete" Text="删除" ConfirmText="确定删除选中的记录？" runat="server" />
                                        <f:Button ID="ckSelect" Text="ckSelect" OnClick="ckSelect_Click" runat="server" />
                                        <f:DropDownList ID="drpCellWelderCode" Label="drpCellWelderCode" runat="server" />
                                        <f:DropDownList ID="drpFloorWelderCode" Label="drpFloorWelderCode" runat="server" />
                                        <f:DropDownList ID="drpCodeName" Label="drpCodeName" runat="server" />
                                        <f:DropDownList ID="drpJointAttribute" Label="drpJointAttribute" runat="server" />
                                        <f:DropDownList ID="drpLocation" Label="drpLocation" runat="server" />
                                        <f:NumberBox ID="txtDoneDin" Label="txtDoneDin" runat="server" />
                                        <f:NumberBox ID="txtDia" Label="txtDia" runat="server" />
                                        <f:TextBox ID="txtSch" Label="txtSch" runat="server" />
                                        <f:DropDownList ID="ddlWME_ID" Label="ddlWME_ID" runat="server" />
                                        <f:DropDownList ID="ddlWeldMat" Label="ddlWeldMat" runat="server" />
                                        <f:DropDownList ID="ddlWeldSilk" Label="ddlWeldSilk" runat="server" />
                                    </Items>
                                </f:Toolbar>
                            </Toolbars>
                            <Columns>
                                @COLUMNS@
                                <f:TemplateField ColumnID="tfLabel8" HeaderText="Label8" Width="100px">
                                    <ItemTemplate>
                                        <asp:Label ID="Label8" runat="server" />
                                    </ItemTemplate>
                                </f:TemplateField>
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
