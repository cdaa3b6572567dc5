<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PointManageMove.aspx.cs" Inherits="FineUIPro.Web.HJGL.WeldingManage.PointManageMove" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>PointManageMove</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="GroupPanel1" runat="server" />
        <f:Window ID="Window1" Title="Window1" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Parent" EnableResize="true" IsModal="true" Width="1000px" Height="620px" runat="server">
        </f:Window>
        <f:Panel ID="GroupPanel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                    <Items>
                        <f:DropDownList ID="drpLeftProject" Label="drpLeftProject" OnSelectedIndexChanged="drpLeftProject_SelectedIndexChanged" AutoPostBack="true" runat="server" />
                        <f:DropDownList ID="drpLeftBatchId" Label="drpLeftBatchId" OnSelectedIndexChanged="drpLeftBatchId_SelectedIndexChanged" AutoPostBack="true" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
            <Items>
                <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="BatchDetailId" DataIDField="BatchDetailId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" IsDatabasePaging="true" PageSize="15" AllowSorting="true" SortField="BatchDetailId" runat="server">
                    <Columns>
                        <f:RenderField ColumnID="BatchDetailId" DataField="BatchDetailId" SortField="BatchDetailId" HeaderText="BatchDetailId" Width="110px" />
                        <f:RenderField ColumnID="BatchId" DataField="BatchId" SortField="BatchId" HeaderText="BatchId" Width="110px" />
                        <f:RenderField ColumnID="JOT_ID" DataField="JOT_ID" SortField="JOT_ID" HeaderText="JOT_ID" Width="110px" />
                        <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" SortField="ISO_IsoNo" HeaderText="ISO_IsoNo" Width="110px" />
                        <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" SortField="JOT_JointNo" HeaderText="JOT_JointNo" Width="110px" />
                        <f:RenderField ColumnID="WED_Code" DataField="WED_Code" SortField="WED_Code" HeaderText="WED_Code" Width="110px" />
                        <f:RenderField ColumnID="JOT_WeldDate" DataField="JOT_WeldDate" SortField="JOT_WeldDate" HeaderText="JOT_WeldDate" Width="110px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                        <f:RenderField ColumnID="Sort1" DataField="Sort1" SortField="Sort1" HeaderText="Sort1" Width="110px" />
                        <f:RenderField ColumnID="Sort2" DataField="Sort2" SortField="Sort2" HeaderText="Sort2" Width="110px" />
                        <f:RenderField ColumnID="Sort3" DataField="Sort3" SortField="Sort3" HeaderText="Sort3" Width="110px" />
                        <f:RenderField ColumnID="Sort4" DataField="Sort4" SortField="Sort4" HeaderText="Sort4" Width="110px" />
                        <f:RenderField ColumnID="Sort5" DataField="Sort5" SortField="Sort5" HeaderText="Sort5" Width="110px" />
                    </Columns>
                </f:Grid>
                <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
                    <Items>
                        <f:Button ID="Button3" Text="Button3" runat="server" />
                        <f:Button ID="Button1" Text="Button1" runat="server" />
                        <f:Button ID="Button2" Text="Button2" runat="server" />
                        <f:Button ID="Button4" Text="Button4" runat="server" />
                    </Items>
                </f:Panel>
                <f:Panel ID="GroupPanel2" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:DropDownList ID="drpRightBatchId" Label="drpRightBatchId" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Items>
                        <f:Grid ID="Grid2" ShowBorder="true" ShowHeader="false" DataKeyNames="BatchDetailId" DataIDField="BatchDetailId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" IsDatabasePaging="true" PageSize="15" AllowSorting="true" SortField="BatchDetailId" runat="server">
                            <Toolbars>
                                <f:Toolbar ID="Toolbar3" Position="Top" runat="server">
                                    <Items>
                                        <f:Button ID="btnCheckSelected" Text="btnCheckSelected" runat="server" />
                                    </Items>
                                </f:Toolbar>
                            </Toolbars>
                            <Columns>
                                <f:RenderField ColumnID="BatchDetailId" DataField="BatchDetailId" SortField="BatchDetailId" HeaderText="BatchDetailId" Width="110px" />
                        <f:RenderField ColumnID="BatchId" DataField="BatchId" SortField="BatchId" HeaderText="BatchId" Width="110px" />
                        <f:RenderField ColumnID="JOT_ID" DataField="JOT_ID" SortField="JOT_ID" HeaderText="JOT_ID" Width="110px" />
                        <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" SortField="ISO_IsoNo" HeaderText="ISO_IsoNo" Width="110px" />
                        <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" SortField="JOT_JointNo" HeaderText="JOT_JointNo" Width="110px" />
                        <f:RenderField ColumnID="WED_Code" DataField="WED_Code" SortField="WED_Code" HeaderText="WED_Code" Width="110px" />
                        <f:RenderField ColumnID="JOT_WeldDate" DataField="JOT_WeldDate" SortField="JOT_WeldDate" HeaderText="JOT_WeldDate" Width="110px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                        <f:RenderField ColumnID="Sort1" DataField="Sort1" SortField="Sort1" HeaderText="Sort1" Width="110px" />
                        <f:RenderField ColumnID="Sort2" DataField="Sort2" SortField="Sort2" HeaderText="Sort2" Width="110px" />
                        <f:RenderField ColumnID="Sort3" DataField="Sort3" SortField="Sort3" HeaderText="Sort3" Width="110px" />
                        <f:RenderField ColumnID="Sort4" DataField="Sort4" SortField="Sort4" HeaderText="Sort4" Width="110px" />
                        <f:RenderField ColumnID="Sort5" DataField="Sort5" SortField="Sort5" HeaderText="Sort5" Width="110px" />
                            </Columns>
                        </f:Grid>
                    </Items>
                </f:Panel>
            </Items>
        </f:Panel>
    </form>
</body>
</html>
