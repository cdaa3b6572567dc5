<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PointManageMove.aspx.cs" Inherits="FineUIPro.Web.HJGL.WeldingManage.PointManageMove" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>点口移动</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="GroupPanel1" runat="server" />
        <f:Window ID="Window1" Title="点口移动" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Parent" EnableResize="true" IsModal="true" Width="1000px" Height="620px" runat="server">
        </f:Window>
        <f:Panel ID="GroupPanel1" Layout="HBox" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
            <Items>
                <f:Grid ID="Grid1" Title="移出批" ShowBorder="true" ShowHeader="true" BoxFlex="1" DataKeyNames="BatchDetailId" DataIDField="BatchDetailId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowSorting="true" SortField="ISO_IsoNo" runat="server">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                            <Items>
                                <f:DropDownList ID="drpLeftProject" Label="项目" LabelWidth="50px" Width="220px" OnSelectedIndexChanged="drpLeftProject_SelectedIndexChanged" AutoPostBack="true" runat="server" />
                                <f:DropDownList ID="drpLeftBatchId" Label="批号" LabelWidth="50px" Width="260px" OnSelectedIndexChanged="drpLeftBatchId_SelectedIndexChanged" AutoPostBack="true" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" SortField="ISO_IsoNo" HeaderText="管线号" Width="130px" />
                        <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" SortField="JOT_JointNo" HeaderText="焊口号" Width="80px" />
                        <f:RenderField ColumnID="WED_Code" DataField="WED_Code" SortField="WED_Code" HeaderText="焊工号" Width="90px" />
                        <f:RenderField ColumnID="JOT_WeldDate" DataField="JOT_WeldDate" SortField="JOT_WeldDate" HeaderText="焊接日期" Width="100px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                    </Columns>
                </f:Grid>
                <f:Panel ID="Panel1" Width="90px" ShowBorder="false" ShowHeader="false" BodyPadding="5px" Layout="VBox" runat="server">
                    <Items>
                        <f:Button ID="Button3" Text="全选" OnClientClick="F.gridAll({checked:true,closest:function(){return document.getElementById('Grid1_t');}});" runat="server" />
                        <f:Button ID="Button1" Text="全不选" OnClientClick="F.gridAll({checked:false,closest:function(){return document.getElementById('Grid1_t');}});" runat="server" />
                        <f:Button ID="Button2" Text="移动 &gt;&gt;" ToolTip="把左边勾选的焊口移到右边的批（不选批则新建一批）" OnClientClick="var r=[];document.querySelectorAll('#Grid1_t input.f-sel').forEach(function(c){if(c.checked){r.push({id:c.closest('tr').getAttribute('data-rowid')});}});if(r.length==0){F.alert('请至少选择一条记录！','','Warning');return;}__doPostBack('PageManager1','CheckSelectedClick$'+JSON.stringify(r));" runat="server" />
                        <f:Button ID="Button4" Text="刷新" OnClientClick="__doPostBack('PageManager1','');" runat="server" />
                    </Items>
                </f:Panel>
                <f:Panel ID="GroupPanel2" BoxFlex="1" ShowBorder="false" ShowHeader="false" runat="server">
                    <Items>
                        <f:Grid ID="Grid2" Title="移入批" ShowBorder="true" ShowHeader="true" DataKeyNames="BatchDetailId" DataIDField="BatchDetailId" EnableCheckBoxSelect="false" AllowSorting="true" SortField="ISO_IsoNo" runat="server">
                            <Toolbars>
                                <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                                    <Items>
                                        <f:DropDownList ID="drpRightBatchId" Label="移入批号" LabelWidth="70px" Width="280px" runat="server" />
                                    </Items>
                                </f:Toolbar>
                                <f:Toolbar ID="Toolbar3" Position="Top" runat="server">
                                    <Items>
                                        <f:Button ID="btnCheckSelected" Text="确认移动" Icon="SystemSave" OnClientClick="var r=[];document.querySelectorAll('#Grid1_t input.f-sel').forEach(function(c){if(c.checked){r.push({id:c.closest('tr').getAttribute('data-rowid')});}});if(r.length==0){F.alert('请至少选择一条记录！','','Warning');return;}__doPostBack('PageManager1','CheckSelectedClick$'+JSON.stringify(r));" runat="server" />
                                    </Items>
                                </f:Toolbar>
                            </Toolbars>
                            <Columns>
                        <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" SortField="ISO_IsoNo" HeaderText="管线号" Width="130px" />
                        <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" SortField="JOT_JointNo" HeaderText="焊口号" Width="80px" />
                        <f:RenderField ColumnID="WED_Code" DataField="WED_Code" SortField="WED_Code" HeaderText="焊工号" Width="90px" />
                        <f:RenderField ColumnID="JOT_WeldDate" DataField="JOT_WeldDate" SortField="JOT_WeldDate" HeaderText="焊接日期" Width="100px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                            </Columns>
                        </f:Grid>
                    </Items>
                </f:Panel>
            </Items>
        </f:Panel>
    </form>
</body>
</html>
