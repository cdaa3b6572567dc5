<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WeldRepairCard.aspx.cs" Inherits="FineUIPro.Web.HJGL.WeldingManage.WeldRepairCard" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>WeldRepairCard</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                    <Items>
                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                        <f:Button ID="btnAddFinalFile" Text="归档" OnClick="btnAddFinalFile_Click" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
            <Items>
                <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="WeldRepairCardId" DataIDField="WeldRepairCardId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" IsDatabasePaging="true" PageSize="15" AllowSorting="true" SortField="WeldRepairCardId" OnFilterChange="Grid1_FilterChange" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" OnRowDoubleClick="Grid1_RowDoubleClick" EnableRowDoubleClickEvent="true" runat="server">
                    <Columns>
                        <f:RenderField ColumnID="WeldRepairCardId" DataField="WeldRepairCardId" SortField="WeldRepairCardId" HeaderText="WeldRepairCardId" Hidden="true" Width="110px" />
                        <f:RenderField ColumnID="ProjectId" DataField="ProjectId" SortField="ProjectId" HeaderText="ProjectId" Hidden="true" Width="110px" />
                        <f:RenderField ColumnID="WeldRepairCardCode" DataField="WeldRepairCardCode" SortField="WeldRepairCardCode" HeaderText="返修工艺卡编号" Width="110px" />
                        <f:RenderField ColumnID="InstallationName" DataField="InstallationName" SortField="InstallationName" HeaderText="装置" Width="110px" />
                        <f:RenderField ColumnID="UnitName" DataField="UnitName" SortField="UnitName" HeaderText="单位" Width="110px" />
                        <f:RenderField ColumnID="WorkAreaCode" DataField="WorkAreaCode" SortField="WorkAreaCode" HeaderText="区域" Width="110px" />
                        <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" SortField="ISO_IsoNo" HeaderText="管线号" Width="110px" />
                        <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" SortField="JOT_JointNo" HeaderText="焊口号" Width="110px" />
                        <f:RenderField ColumnID="STE_Name" DataField="STE_Name" SortField="STE_Name" HeaderText="材质" Width="110px" />
                        <f:RenderField ColumnID="JOT_JointDesc" DataField="JOT_JointDesc" SortField="JOT_JointDesc" HeaderText="焊口规格" Width="110px" />
                        <f:RenderField ColumnID="WED_Code" DataField="WED_Code" SortField="WED_Code" HeaderText="焊工号" Width="110px" />
                        <f:RenderField ColumnID="CHT_RepairLocation" DataField="CHT_RepairLocation" SortField="CHT_RepairLocation" HeaderText="返修部位" Width="110px" />
                        <f:TemplateField ColumnID="tflblNumber" HeaderText="lblNumber" Width="100px">
                            <ItemTemplate>
                                <asp:Label ID="lblNumber" runat="server" />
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
        <f:Window ID="Window1" Title="Window1" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Parent" EnableResize="true" IsModal="true" Width="1000px" Height="620px" OnClose="Window1_Close" CloseAction="HidePostBack" runat="server">
        </f:Window>
        <f:Window ID="Window2" Title="Window2" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Parent" EnableResize="true" IsModal="true" Width="1000px" Height="620px" runat="server">
        </f:Window>
        <f:Window ID="WindowAtt" Title="WindowAtt" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Parent" EnableResize="true" IsModal="true" Width="1000px" Height="620px" runat="server">
        </f:Window>
        <f:Menu ID="Menu1" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit" Text="编辑" OnClick="btnMenuEdit_Click" runat="server" />
                <f:MenuButton ID="btnMenuDelete" Text="删除" ConfirmText="确定删除选中的记录？" OnClick="btnMenuDelete_Click" runat="server" />
            </Items>
        </f:Menu>
    </form>
</body>
</html>
