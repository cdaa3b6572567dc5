<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PipelineManage.aspx.cs" Inherits="FineUIPro.Web.HJGL.WeldingManage.PipelineManage" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>PipelineManage</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
            <Items>
                <f:Panel ID="panelCenterRegion" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:TextBox ID="txtISO_IsoNo" Label="单线图号" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:DropDownList ID="drpOut" Label="要导出的表" runat="server" />
                                <f:Button ID="btnOut" Text="导出" OnClick="btnOut_Click" runat="server" />
                                <f:Button ID="btnNew" Text="新增" OnClick="btnNew_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Items>
                        <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="ISO_ID" DataIDField="ISO_ID" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" IsDatabasePaging="true" PageSize="15" AllowSorting="true" SortField="ISO_IsoNo" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" OnRowDoubleClick="Grid1_RowDoubleClick" EnableRowDoubleClickEvent="true" runat="server">
                            <Columns>
                                <f:RenderField ColumnID="ProjectId" DataField="ProjectId" SortField="ProjectId" HeaderText="ProjectId" Hidden="true" Width="110px" />
                                <f:RenderField ColumnID="ISO_ID" DataField="ISO_ID" SortField="ISO_ID" HeaderText="ISO_ID" Hidden="true" Width="110px" />
                                <f:RenderField ColumnID="STE_ID" DataField="STE_ID" SortField="STE_ID" HeaderText="STE_ID" Hidden="true" Width="110px" />
                                <f:RenderField ColumnID="SER_ID" DataField="SER_ID" SortField="SER_ID" HeaderText="SER_ID" Hidden="true" Width="110px" />
                                <f:RenderField ColumnID="SERName" DataField="SERName" SortField="SERName" HeaderText="介质" Width="110px" />
                                <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" SortField="ISO_IsoNo" HeaderText="管线号" Width="110px" />
                                <f:RenderField ColumnID="ISO_TotalDin" DataField="ISO_TotalDin" SortField="ISO_TotalDin" HeaderText="总达因" Width="110px" />
                                <f:RenderField ColumnID="ISO_Insulator" DataField="ISO_Insulator" SortField="ISO_Insulator" HeaderText="绝热类别" Width="110px" />
                                <f:RenderField ColumnID="STECode" DataField="STECode" SortField="STECode" HeaderText="材质" Width="110px" />
                                <f:RenderField ColumnID="ISO_Executive" DataField="ISO_Executive" SortField="ISO_Executive" HeaderText="执行标准" Width="110px" />
                                <f:RenderField ColumnID="ISO_Specification" DataField="ISO_Specification" SortField="ISO_Specification" HeaderText="规格" Width="110px" />
                                <f:RenderField ColumnID="ISO_JointQty" DataField="ISO_JointQty" SortField="ISO_JointQty" HeaderText="焊口数" Width="110px" />
                                <f:RenderField ColumnID="IDName" DataField="IDName" SortField="IDName" HeaderText="管道等级" Width="110px" />
                                <f:RenderField ColumnID="ISO_DesignPress" DataField="ISO_DesignPress" SortField="ISO_DesignPress" HeaderText="设计压力" Width="110px" />
                                <f:RenderField ColumnID="ISO_DesignTemperature" DataField="ISO_DesignTemperature" SortField="ISO_DesignTemperature" HeaderText="设计温度" Width="110px" />
                                <f:RenderField ColumnID="ISO_TestPress" DataField="ISO_TestPress" SortField="ISO_TestPress" HeaderText="耐压试验" Width="110px" />
                                <f:RenderField ColumnID="ISO_TestTemperature" DataField="ISO_TestTemperature" SortField="ISO_TestTemperature" HeaderText="试验温度" Width="110px" />
                                <f:RenderField ColumnID="ISO_Remark" DataField="ISO_Remark" SortField="ISO_Remark" HeaderText="备注" Width="110px" />
                                <f:RenderField ColumnID="MaterialStandardId" DataField="MaterialStandardId" SortField="MaterialStandardId" HeaderText="MaterialStandardId" Hidden="true" Width="110px" />
                                <f:RenderField ColumnID="PressureTestPackageNo" DataField="PressureTestPackageNo" SortField="PressureTestPackageNo" HeaderText="试压包号" Width="110px" />
                                <f:RenderField ColumnID="OperatingPressure" DataField="OperatingPressure" SortField="OperatingPressure" HeaderText="操作压力" Width="110px" />
                                <f:RenderField ColumnID="OperatingTemperature" DataField="OperatingTemperature" SortField="OperatingTemperature" HeaderText="操作温度" Width="110px" />
                                <f:RenderField ColumnID="PipeLineClass" DataField="PipeLineClass" SortField="PipeLineClass" HeaderText="管道类别" Width="110px" />
                                <f:RenderField ColumnID="PipeLineLength" DataField="PipeLineLength" SortField="PipeLineLength" HeaderText="管线长度" Width="110px" />
                                <f:RenderField ColumnID="LeakageTest" DataField="LeakageTest" SortField="LeakageTest" HeaderText="泄露性试验" Width="110px" />
                                <f:RenderField ColumnID="TestCategoryNum" DataField="TestCategoryNum" SortField="TestCategoryNum" HeaderText="检测类别序号" Width="110px" />
                                <f:RenderField ColumnID="MaterialStandardCode" DataField="MaterialStandardCode" SortField="MaterialStandardCode" HeaderText="材质标准" Width="110px" />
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
            </Items>
        </f:Panel>
        <f:Window ID="Window1" Title="Window1" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Parent" EnableResize="true" IsModal="true" Width="1000px" Height="620px" OnClose="Window1_Close" CloseAction="HidePostBack" runat="server">
        </f:Window>
        <f:Window ID="Window2" Title="Window2" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Parent" EnableResize="true" IsModal="true" Width="1000px" Height="620px" runat="server">
        </f:Window>
        <f:Window ID="Window3" Title="Window3" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Parent" EnableResize="true" IsModal="true" Width="1000px" Height="620px" runat="server">
        </f:Window>
        <f:Window ID="Window4" Title="Window4" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Parent" EnableResize="true" IsModal="true" Width="1000px" Height="620px" runat="server">
        </f:Window>
        <f:Window ID="Window5" Title="Window5" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Parent" EnableResize="true" IsModal="true" Width="1000px" Height="620px" runat="server">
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
