<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="QualificationAnalysis.aspx.cs" Inherits="FineUIPro.Web.Welder.QualificationAnalysis" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>资质分析</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="Fit">
            <Items>
                <f:Grid ID="Grid1" runat="server" Title="资质分析" ShowHeader="false" ShowBorder="true" DataKeyNames="WelderQualifiedProjectId" DataIDField="WelderQualifiedProjectId"
                    AllowSorting="true" SortField="QualifiedProjectCode" SortDirection="ASC" OnSort="Grid1_Sort"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnNew" Text="增加" Icon="Add" Hidden="true" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RowNumberField HeaderText="序号" />
                        <f:RenderField ColumnID="QualifiedProjectCode" DataField="QualifiedProjectCode" SortField="QualifiedProjectCode" HeaderText="合格项目代号" Width="200px" />
                        <f:RenderField ColumnID="LimitDate" DataField="LimitDate" SortField="LimitDate" HeaderText="有效期" Width="100px" Renderer="Date" FieldType="Date" />
                        <f:RenderField ColumnID="WeldingMethodId" DataField="WeldingMethodId" HeaderText="焊接方法" Width="100px" />
                        <f:RenderField ColumnID="MaterialType" DataField="MaterialType" HeaderText="材质类别" Width="120px" />
                        <f:RenderField ColumnID="WeldingLocationId" DataField="WeldingLocationId" HeaderText="焊接位置" Width="120px" />
                        <f:RenderField ColumnID="ThicknessMax" DataField="ThicknessMax" HeaderText="厚度上限" Width="90px" />
                        <f:RenderField ColumnID="SizesMin" DataField="SizesMin" HeaderText="外径下限" ExpandUnusedSpace="true" />
                    </Columns>
                    <PageItems>
                        <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                        <f:ToolbarText ID="ToolbarText1" runat="server" Text="每页记录数：" />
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
        <f:Window ID="Window1" Title="合格项目" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" IsModal="true" CloseAction="HidePostBack" Width="600px" Height="400px">
        </f:Window>
        <f:Menu ID="Menu1" runat="server" />
    </form>
</body>
</html>
