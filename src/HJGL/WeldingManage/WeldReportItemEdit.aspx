<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WeldReportItemEdit.aspx.cs" Inherits="FineUIPro.Web.HJGL.WeldingManage.WeldReportItemEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>WeldReportItemEdit</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
            <Items>
                <f:Panel ID="panelLeftRegion" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:TextBox ID="txtIsono" Label="管线号" OnTextChanged="Tree_TextChanged" AutoPostBack="true" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Items>
                        <f:Tree ID="tvControlItem" ShowHeader="false" ShowBorder="true" EnableIcons="true" AutoScroll="true" OnNodeCommand="tvControlItem_NodeCommand" runat="server">
                        </f:Tree>
                    </Items>
                </f:Panel>
                <f:Panel ID="panelCenterRegion" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
                    <Items>
                        <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="JOT_ID" DataIDField="JOT_ID" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" IsDatabasePaging="true" PageSize="15" AllowSorting="true" SortField="JOT_ID" OnSort="Grid1_Sort" runat="server">
                            <Toolbars>
                                <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                                    <Items>
                                        <f:DropDownList ID="drpCellWelder" Label="盖面焊工" OnSelectedIndexChanged="drpCellWelder_OnSelectedIndexChanged" AutoPostBack="true" runat="server" />
                                        <f:DropDownList ID="drpFloorWelder" Label="打底焊工" runat="server" />
                                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                        <f:Button ID="btnAdd" Text="新增" OnClick="btnAdd_Click" runat="server" />
                                        <f:Button ID="btnAccept" Text="确定" OnClick="btnAccept_Click" runat="server" />
                                    </Items>
                                </f:Toolbar>
                            </Toolbars>
                            <Columns>
                                <f:RenderField ColumnID="JOT_ID" DataField="JOT_ID" SortField="JOT_ID" HeaderText="JOT_ID" Hidden="true" Width="110px" />
                                <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" SortField="JOT_JointNo" HeaderText="焊口号" Width="110px" />
                                <f:RenderField ColumnID="JOT_JointAttribute" DataField="JOT_JointAttribute" SortField="JOT_JointAttribute" HeaderText="焊口属性" Width="110px" />
                                <f:RenderField ColumnID="InstallationId" DataField="InstallationId" SortField="InstallationId" HeaderText="InstallationId" Hidden="true" Width="110px" />
                                <f:RenderField ColumnID="InstallationName" DataField="InstallationName" SortField="InstallationName" HeaderText="装置" Width="110px" />
                                <f:RenderField ColumnID="STE_ID" DataField="STE_ID" SortField="STE_ID" HeaderText="STE_ID" Hidden="true" Width="110px" />
                                <f:RenderField ColumnID="STE_Code" DataField="STE_Code" SortField="STE_Code" HeaderText="材质" Width="110px" />
                                <f:RenderField ColumnID="JOT_Dia" DataField="JOT_Dia" SortField="JOT_Dia" HeaderText="外径" Width="110px" />
                                <f:RenderField ColumnID="JOT_Sch" DataField="JOT_Sch" SortField="JOT_Sch" HeaderText="壁厚" Width="110px" />
                                <f:RenderField ColumnID="JOT_WeldMat" DataField="JOT_WeldMat" SortField="JOT_WeldMat" HeaderText="焊条" Width="110px" />
                                <f:RenderField ColumnID="JOT_WeldSilk" DataField="JOT_WeldSilk" SortField="JOT_WeldSilk" HeaderText="焊丝" Width="110px" />
                                <f:RenderField ColumnID="WME_Name" DataField="WME_Name" SortField="WME_Name" HeaderText="焊接方法" Width="110px" />
                                <f:RenderField ColumnID="IS_Proess" DataField="IS_Proess" SortField="IS_Proess" HeaderText="是否热处理" Width="110px" />
                                <f:RenderField ColumnID="ProessTypes" DataField="ProessTypes" SortField="ProessTypes" HeaderText="热处理类型" Width="110px" />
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
    </form>
</body>
</html>
