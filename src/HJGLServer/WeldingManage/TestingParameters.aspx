<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TestingParameters.aspx.cs" Inherits="FineUIPro.Web.HJGLServer.WeldingManage.TestingParameters" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>检测工艺参数</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="Fit" BodyPadding="5px">
            <Items>
                <f:Grid ID="Grid1" runat="server" Title="检测工艺参数" ShowHeader="true" ShowBorder="true"
                    DataKeyNames="TestingParametersId" DataIDField="TestingParametersId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowSorting="true" SortField="WeldSpecification" SortDirection="ASC" OnSort="Grid1_Sort" OnFilterChange="Grid1_FilterChange"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange"
                    EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid1_RowDoubleClick">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:TextBox ID="txtWeldSpecification" Label="焊口规格" LabelWidth="70px" Width="240px" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                                <f:TextBox ID="txtSteelCode" Label="材质" LabelWidth="50px" Width="200px" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnNew" Text="新增" Icon="Add" OnClick="btnNew_Click" runat="server" />

                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:TemplateField ColumnID="tfNumber" HeaderText="序号" Width="55px">
                            <ItemTemplate>
                                <asp:Label ID="lblNumber" runat="server" Text='<%# Grid1.PageIndex * Grid1.PageSize + Container.DataItemIndex + 1 %>'></asp:Label>
                            </ItemTemplate>
                        </f:TemplateField>
                        <f:RenderField ColumnID="WeldSpecification" DataField="WeldSpecification" SortField="WeldSpecification" HeaderText="焊口规格" Width="110px" />
                        <f:RenderField ColumnID="STE_Code" DataField="STE_Code" SortField="STE_Code" HeaderText="材质" Width="100px" />
                        <f:RenderField ColumnID="TestingTime" DataField="TestingTime" SortField="TestingTime" HeaderText="检测时机" Width="100px" />
                        <f:RenderField ColumnID="IsHotName" DataField="IsHotName" SortField="IsHotName" HeaderText="是否热处理" Width="90px" />
                        <f:RenderField ColumnID="ImageQualityModel" DataField="ImageQualityModel" SortField="ImageQualityModel" HeaderText="像质计型号" Width="100px" />
                        <f:RenderField ColumnID="WireDiameterCode" DataField="WireDiameterCode" SortField="WireDiameterCode" HeaderText="线径编号" Width="90px" />
                        <f:RenderField ColumnID="TestingEquipment" DataField="TestingEquipment" SortField="TestingEquipment" HeaderText="检测设备" Width="90px" />
                        <f:RenderField ColumnID="FilmModel" DataField="FilmModel" SortField="FilmModel" HeaderText="胶片型号" Width="90px" />
                        <f:RenderField ColumnID="IntensifyingWay" DataField="IntensifyingWay" SortField="IntensifyingWay" HeaderText="增感方式" Width="90px" />
                        <f:RenderField ColumnID="TubeVoltage" DataField="TubeVoltage" SortField="TubeVoltage" HeaderText="管电压" Width="80px" />
                        <f:RenderField ColumnID="SourceActivity" DataField="SourceActivity" SortField="SourceActivity" HeaderText="源活度" Width="80px" />
                        <f:RenderField ColumnID="ExposureTime" DataField="ExposureTime" SortField="ExposureTime" HeaderText="曝光时间" Width="80px" />
                        <f:RenderField ColumnID="TransilluminationMode" DataField="TransilluminationMode" SortField="TransilluminationMode" HeaderText="透照方式" Width="90px" />
                        <f:RenderField ColumnID="FocalLength" DataField="FocalLength" SortField="FocalLength" HeaderText="焦距" Width="70px" />
                        <f:RenderField ColumnID="TransilluminationNum" DataField="TransilluminationNum" SortField="TransilluminationNum" HeaderText="透照次数" Width="80px" />
                        <f:RenderField ColumnID="EffectiveLength" DataField="EffectiveLength" SortField="EffectiveLength" HeaderText="有效长度" ExpandUnusedSpace="true" />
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
        <f:Window ID="Window1" Title="检测工艺参数" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" OnClose="Window1_Close" CloseAction="HidePostBack" IsModal="true"
            Width="900px" Height="520px">
        </f:Window>
        <f:Menu ID="Menu1" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit" Text="编辑" Icon="Pencil" OnClick="btnMenuEdit_Click" runat="server" />
                <f:MenuButton ID="btnMenuDelete" Text="删除" Icon="Delete" ConfirmText="确定删除选中的记录？" OnClick="btnMenuDelete_Click" runat="server" />
            </Items>
        </f:Menu>
    </form>
</body>
</html>
