<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WeldingJointInspection.aspx.cs" Inherits="FineUIPro.Web.ContinuousPrint.WeldingJointInspection" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>焊接接头报检检查记录打印</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel2" runat="server" />
        <f:Panel ID="Panel2" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:Panel ID="panelTopRegion" runat="server" ShowBorder="false" ShowHeader="false">
                    <Items>
                        <f:Grid ID="Grid1" runat="server" Title="项目" DataKeyNames="ProjectId" DataIDField="ProjectId"
                            EnableRowClickEvent="true" OnRowClick="Grid1_RowClick"
                            AllowPaging="true" PageSize="10" OnPageIndexChange="Grid1_PageIndexChange" AllowSorting="true" SortField="ProjectCode" OnSort="Grid1_Sort">
                            <Toolbars>
                                <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                                    <Items>
                                        <f:TextBox ID="txtProjectCode" runat="server" Label="项目号" LabelWidth="70px" Width="240px" />
                                        <f:Button ID="btnSubmit" Text="查询" Icon="SystemSearch" runat="server" OnClick="btnSubmit_Click" />
                                    </Items>
                                </f:Toolbar>
                            </Toolbars>
                            <Columns>
                                <f:RowNumberField />
                                <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" SortField="ProjectCode" HeaderText="项目号" Width="140px" />
                                <f:RenderField ColumnID="ProjectName" DataField="ProjectName" HeaderText="项目名称" Width="240px" />
                                <f:RenderField ColumnID="StartDate" DataField="StartDate" HeaderText="开工日期" Width="100px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                            </Columns>
                            <PageItems>
                                <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                                <f:ToolbarText ID="ToolbarText1" runat="server" Text="每页记录数：" />
                                <f:DropDownList ID="ddlPageSize" Width="80px" AutoPostBack="true" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" runat="server">
                                    <f:ListItem Text="10" Value="10" />
                                    <f:ListItem Text="15" Value="15" />
                                    <f:ListItem Text="20" Value="20" />
                                </f:DropDownList>
                            </PageItems>
                        </f:Grid>
                    </Items>
                </f:Panel>
                <f:Panel ID="panelBottomRegion" runat="server" ShowBorder="false" ShowHeader="false">
                    <Items>
                        <f:Grid ID="Grid2" runat="server" Title="报检检查记录" EnableCheckBoxSelect="true" EnableMultiSelect="true" KeepCurrentSelection="true"
                            AllowSorting="true" OnSort="Grid2_Sort">
                            <Toolbars>
                                <f:Toolbar ID="Toolbar3" Position="Top" runat="server">
                                    <Items>
                                        <f:Button ID="btnWeldingRecord" Text="打印" Icon="Printer" runat="server" EnableAjax="false" DisableControlBeforePostBack="false" OnClick="btnWeldingRecord_Click" />
                                    </Items>
                                </f:Toolbar>
                            </Toolbars>
                            <Columns>
                                <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" SortField="ProjectCode" HeaderText="项目号" Width="110px" />
                                <f:RenderField ColumnID="JointType" DataField="JointType" SortField="JointType" HeaderText="焊缝类型" Width="120px" />
                                <f:RenderField ColumnID="VICheckDate" DataField="VICheckDate" SortField="VICheckDate" HeaderText="外观检查日期" Width="110px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                                <f:RenderField ColumnID="NDTR_Name" DataField="NDTR_Name" SortField="NDTR_Name" HeaderText="检测比例" Width="100px" />
                                <f:TemplateField ColumnID="Hidden" HeaderText="" Width="10px">
                                    <ItemTemplate>
                                        <asp:Label ID="labNumber" runat="server" />
                                        <asp:HiddenField ID="hidProjectId" runat="server" Value='<%# Eval("ProjectId") %>' />
                                        <asp:HiddenField ID="hidNDTR_ID" runat="server" Value='<%# Eval("NDTR_ID") %>' />
                                        <asp:HiddenField ID="hidJOTY_Group" runat="server" Value='<%# Eval("JOTY_Group") %>' />
                                        <asp:HiddenField ID="hidVICheckDate" runat="server" Value='<%# Eval("VICheckDate") %>' />
                                        <asp:HiddenField ID="hidProjectName" runat="server" Value='<%# Eval("ProjectName") %>' />
                                    </ItemTemplate>
                                </f:TemplateField>
                            </Columns>
                        </f:Grid>
                    </Items>
                </f:Panel>
            </Items>
        </f:Panel>
        <f:Window ID="Window1" Title="打印" Hidden="true" EnableIFrame="true" runat="server" IsModal="true" Width="900px" Height="500px" OnClose="Window1_Close"></f:Window>
        <asp:Label ID="Label1" runat="server" />
    </form>
</body>
</html>
