<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="QualifiedProject.aspx.cs" Inherits="FineUIPro.Web.Welder.QualifiedProject" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>合格项目焊工</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="Region">
            <Items>
                <f:Panel ID="panelLeftRegion" RegionPosition="Left" Title="单位-焊工" Width="300px" ShowHeader="true" ShowBorder="true" Layout="Fit" runat="server">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar4" Position="Top" runat="server">
                            <Items>
                                <f:DropDownList ID="drpUnitId" Label="单位" LabelWidth="70px" Width="280px" AutoPostBack="true" OnSelectedIndexChanged="TextBox_TextChanged" runat="server" />
                            </Items>
                        </f:Toolbar>
                        <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                            <Items>
                                <f:TextBox ID="txtWelderCodeS" Label="焊工代号" LabelWidth="70px" Width="280px" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                            </Items>
                        </f:Toolbar>
                        <f:Toolbar ID="Toolbar3" Position="Top" runat="server">
                            <Items>
                                <f:TextBox ID="txtWelderNameS" Label="焊工姓名" LabelWidth="70px" Width="280px" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Items>
                        <f:Tree ID="tvControlItem" ShowHeader="false" ShowBorder="false" EnableCollapse="true" OnNodeCommand="tvControlItem_NodeCommand" runat="server" />
                    </Items>
                </f:Panel>
                <f:Panel ID="panelCenterRegion" RegionPosition="Center" ShowHeader="false" ShowBorder="false" Layout="Fit" runat="server">
                    <Items>
                        <f:Grid ID="Grid1" runat="server" Title="合格项目" ShowHeader="false" ShowBorder="true"
                            DataKeyNames="WelderQualifiedProjectId" DataIDField="WelderQualifiedProjectId" EnableCheckBoxSelect="true" EnableMultiSelect="true"
                            AllowSorting="true" SortField="QualifiedProjectCode" SortDirection="ASC" OnSort="Grid1_Sort"
                            AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange"
                            EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid1_RowDoubleClick">
                            <Toolbars>
                                <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                                    <Items>
                                        <f:Label ID="lblCode" Label="焊工代号" LabelWidth="70px" runat="server" />
                                        <f:Label ID="lblName" Label="姓名" LabelWidth="50px" runat="server" />
                                        <f:CheckBox ID="drpIsLimit" Text="有效期内" Checked="true" AutoPostBack="true" OnCheckedChanged="drpIsLimit_CheckedChanged" runat="server" />
                                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                        <f:DropDownList ID="drpType" Label="焊工卡" LabelWidth="60px" Width="200px" runat="server" />
                                        <f:Button ID="btnPrint" Text="打印" Icon="Printer" OnClick="btnPrint_Click" runat="server" />
                                        <f:Button ID="btnAdd" Text="增加" Icon="Add" OnClick="btnAdd_Click" runat="server" />
                                        <f:Button ID="btnQualificationAnalysis" Text="资质分析" Icon="ChartBar" OnClick="btnQualificationAnalysis_Click" runat="server" />
                                    </Items>
                                </f:Toolbar>
                            </Toolbars>
                            <Columns>
                                <f:RowNumberField HeaderText="序号" />
                                <f:RenderField ColumnID="QualifiedProjectCode" DataField="QualifiedProjectCode" SortField="QualifiedProjectCode" HeaderText="合格项目代号" Width="200px" />
                                <f:RenderField ColumnID="LimitDate" DataField="LimitDate" SortField="LimitDate" HeaderText="有效期" Width="100px" Renderer="Date" FieldType="Date" />
                                <f:RenderField ColumnID="CheckDate" DataField="CheckDate" HeaderText="考试日期" Width="100px" Renderer="Date" FieldType="Date" />
                                <f:RenderField ColumnID="CertificateNo" DataField="CertificateNo" HeaderText="证书编号" Width="110px" />
                                <f:RenderField ColumnID="WeldingMethodId" DataField="WeldingMethodId" HeaderText="焊接方法" Width="90px" />
                                <f:RenderField ColumnID="MaterialType" DataField="MaterialType" HeaderText="材质类别" Width="110px" />
                                <f:RenderField ColumnID="WeldingLocationId" DataField="WeldingLocationId" HeaderText="焊接位置" Width="110px" />
                                <f:RenderField ColumnID="ThicknessMax" DataField="ThicknessMax" HeaderText="厚度" Width="70px" />
                                <f:RenderField ColumnID="SizesMin" DataField="SizesMin" HeaderText="外径" Width="70px" />
                                <f:RenderField ColumnID="IsSteelStru" DataField="IsSteelStru" HeaderText="钢结构" Width="70px" />
                                <f:RenderField ColumnID="IsDemoteUse" DataField="IsDemoteUse" HeaderText="降级使用" ExpandUnusedSpace="true" />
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
            </Items>
        </f:Panel>
        <f:Window ID="Window1" Title="合格项目" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" OnClose="Window1_Close" IsModal="true"
            CloseAction="HidePostBack" Width="600px" Height="380px">
        </f:Window>
        <f:Window ID="Window2" Title="焊工卡" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" IsModal="true" CloseAction="Hide" Width="900px" Height="600px">
        </f:Window>
        <f:Menu ID="Menu1" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit" Text="修改" Icon="Pencil" EnablePostBack="true" OnClick="btnMenuEdit_Click" runat="server" />
                <f:MenuButton ID="btnMenuDelete" Text="删除" Icon="Delete" EnablePostBack="true" ConfirmText="删除选中的合格项目？" OnClick="btnMenuDelete_Click" runat="server" />
            </Items>
        </f:Menu>
    </form>
</body>
</html>
