<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UsingMat.aspx.cs" Inherits="FineUIPro.Web.WeldMat.UsingSentMat.UsingMat" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>焊材发放</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" OnCustomEvent="PageManager1_CustomEvent" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox" BodyPadding="5px">
            <Items>
                <f:Panel ID="Panel2" runat="server" ShowBorder="false" ShowHeader="false" Layout="Fit">
                    <Items>
                        <f:Grid ID="Grid1" runat="server" Title="未完结领料" ShowHeader="true" ShowBorder="true" DataKeyNames="UsingMatId" DataIDField="UsingMatId"
                            EnableCheckBoxSelect="true" EnableMultiSelect="true" OnRowCommand="Grid1_RowCommand">
                            <Toolbars>
                                <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                                    <Items>
                                        <f:Label ID="未完结领料计划" Text="未完结领料计划" runat="server" />
                                        <f:ToolbarFill ID="ToolbarFill2" runat="server" />
                                        <f:Button ID="btnOnekeyReturnMat" Text="一键退料" Icon="ArrowUndo" ConfirmText="确定退回选中的焊材？" OnClick="btnOnekeyReturnMat_Click" runat="server" />
                                    </Items>
                                </f:Toolbar>
                            </Toolbars>
                            <Columns>
                                <f:RowNumberField />
                                <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" HeaderText="项目编号" Width="100px" />
                                <f:RenderField ColumnID="UsePosition" DataField="UsePosition" HeaderText="使用位置" Width="100px" />
                                <f:RenderField ColumnID="WeldName" DataField="WeldName" HeaderText="焊材名称" Width="110px" />
                                <f:RenderField ColumnID="WeldCode" DataField="WeldCode" HeaderText="焊材编号" Width="100px" />
                                <f:RenderField ColumnID="WeldSpec" DataField="WeldSpec" HeaderText="规格" Width="80px" />
                                <f:RenderField ColumnID="Amount" DataField="Amount" HeaderText="领用数量" Width="80px" />
                                <f:RenderField ColumnID="WED_Code" DataField="WED_Code" HeaderText="焊工号" Width="90px" />
                                <f:RenderField ColumnID="UsingDate" DataField="UsingDate" HeaderText="领用时间" Width="140px" />
                                <f:RenderField ColumnID="RecycleAmount" DataField="RecycleAmount" HeaderText="退回数量" Width="80px" />
                                <f:RenderField ColumnID="RecycleTopAmount" DataField="RecycleTopAmount" HeaderText="焊条头数量" Width="90px" />
                                <f:LinkButtonField ID="lbtnReturnMat" ColumnID="ReturnMat" HeaderText="退料" Text="退料" CommandName="ReturnMat" Width="60px" />
                            </Columns>
                        </f:Grid>
                    </Items>
                </f:Panel>
                <f:Panel ID="Panel3" runat="server" ShowBorder="false" ShowHeader="false" Layout="Fit">
                    <Items>
                        <f:Grid ID="Grid2" runat="server" Title="今日领料计划" ShowHeader="true" ShowBorder="true" DataKeyNames="UsingPlanId" DataIDField="UsingPlanId"
                            EnableCheckBoxSelect="true" EnableMultiSelect="false" OnRowCommand="Grid2_RowCommand">
                            <Columns>
                                <f:RowNumberField />
                                <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" HeaderText="项目编号" Width="100px" />
                                <f:RenderField ColumnID="UsePosition" DataField="UsePosition" HeaderText="使用位置" Width="100px" />
                                <f:RenderField ColumnID="WeldName" DataField="WeldName" HeaderText="焊材名称" Width="110px" />
                                <f:RenderField ColumnID="WeldCode" DataField="WeldCode" HeaderText="焊材编号" Width="100px" />
                                <f:RenderField ColumnID="WeldSpec" DataField="WeldSpec" HeaderText="规格" Width="80px" />
                                <f:RenderField ColumnID="Amount" DataField="Amount" HeaderText="计划数量" Width="80px" />
                                <f:RenderField ColumnID="WED_Code" DataField="WED_Code" HeaderText="焊工号" Width="90px" />
                                <f:RenderField ColumnID="OrderTime" DataField="OrderTime" HeaderText="领用时间段" Width="90px" />
                                <f:TemplateField ColumnID="Remark" HeaderText="备注" Width="120px">
                                    <ItemTemplate>
                                        <asp:Label ID="Label1" runat="server" Text='<%# Eval("Remark") %>' />
                                    </ItemTemplate>
                                </f:TemplateField>
                                <f:LinkButtonField ID="lbtnUsingWeld" ColumnID="UsingWeld" HeaderText="领用" Text="领用" CommandName="UsingWeld" Width="60px" />
                            </Columns>
                        </f:Grid>
                    </Items>
                </f:Panel>
                <f:Panel ID="Panel4" runat="server" ShowBorder="false" ShowHeader="false" Layout="Fit">
                    <Items>
                        <f:Grid ID="Grid3" runat="server" Title="待确认领料" ShowHeader="true" ShowBorder="true" DataKeyNames="UsingMatId,ProjectId" DataIDField="UsingMatId"
                            EnableCheckBoxSelect="true" EnableMultiSelect="false" EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid3_RowDoubleClick" OnRowDataBound="Grid3_RowDataBound">
                            <Toolbars>
                                <f:Toolbar ID="Toolbar3" Position="Top" runat="server">
                                    <Items>
                                        <f:HiddenField ID="hdItemsString" runat="server" />
                                        <f:HiddenField ID="hdOneAmount" runat="server" />
                                        <f:HiddenField ID="hdTwoAmount" runat="server" />
                                        <f:Label ID="Label7" Text="双击一行确认领料" runat="server" />
                                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                        <f:Button ID="btnSave" Text="保存" Icon="SystemSave" OnClick="btnSave_Click" runat="server" />
                                        <f:Button ID="btnPrint" Text="打印" Icon="Printer" OnClick="btnPrint_Click" runat="server" />
                                    </Items>
                                </f:Toolbar>
                            </Toolbars>
                            <Columns>
                                <f:TemplateField ColumnID="TemplateField1" ID="TemplateField1" HeaderText="项目" Width="100px">
                                    <ItemTemplate>
                                        <asp:Label ID="Label3" runat="server" Text='<%# ConvertProject(Eval("ProjectId")) %>' />
                                    </ItemTemplate>
                                </f:TemplateField>
                                <f:RenderField ColumnID="StockInId" DataField="StockInId" HeaderText="StockInId" Hidden="true" />
                                <f:TemplateField ColumnID="tfWeldName" ID="tfWeldName" HeaderText="焊材名称" Width="110px">
                                    <ItemTemplate>
                                        <asp:Label ID="Label2" runat="server" Text='<%# ConvertWeldName(Eval("WeldId")) %>' />
                                    </ItemTemplate>
                                </f:TemplateField>
                                <f:TemplateField ColumnID="tfWeldCode" ID="tfWeldCode" HeaderText="焊材编号" Width="100px">
                                    <ItemTemplate>
                                        <asp:Label ID="Label4" runat="server" Text='<%# ConvertWeldCode(Eval("WeldId")) %>' />
                                    </ItemTemplate>
                                </f:TemplateField>
                                <f:RenderField ColumnID="Warrantybook" DataField="Warrantybook" HeaderText="质保书编号" Width="110px" />
                                <f:RenderField ColumnID="Number" DataField="Number" HeaderText="自编号" Width="110px" />
                                <f:RenderField ColumnID="Amount" DataField="Amount" HeaderText="一次领用数量" Width="100px" />
                                <f:RenderField ColumnID="TwoAmount" DataField="TwoAmount" HeaderText="二次领用数量" Width="100px" />
                                <f:RenderField ColumnID="UsingDate" DataField="UsingDate" HeaderText="领用时间" Width="140px" />
                                <f:TemplateField ColumnID="tfUsingMan" ID="tfUsingMan" HeaderText="领料人" Width="100px">
                                    <ItemTemplate>
                                        <asp:Label ID="lblUsingManName" runat="server" Text='<%# ConvertString(Eval("UsingMan")) %>' />
                                    </ItemTemplate>
                                </f:TemplateField>
                                <f:TemplateField ColumnID="tfStoreMan" ID="tfStoreMan" HeaderText="保管员" Width="120px">
                                    <ItemTemplate>
                                        <asp:DropDownList ID="drpStoreMan" runat="server" />
                                    </ItemTemplate>
                                </f:TemplateField>
                                <f:RenderField ColumnID="WelderConfirm" DataField="WelderConfirm" HeaderText="焊工确认" Width="80px" />
                                <f:RenderField ColumnID="StoreManConfirm" DataField="StoreManConfirm" HeaderText="保管员确认" Width="90px" />
                            </Columns>
                        </f:Grid>
                    </Items>
                </f:Panel>
                <f:HiddenField ID="content" runat="server" />
            </Items>
        </f:Panel>
        <f:Window ID="Window1" Title="领用" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Top" IsModal="true" Width="1100px" Height="560px" OnClose="Window1_Close" runat="server" />
        <f:Window ID="Window2" Title="查看" Hidden="true" EnableIFrame="true" Target="Top" IsModal="true" Width="900px" Height="500px" OnClose="Window2_Close" runat="server" />
        <f:Window ID="Window3" Title="领料确认" Hidden="true" EnableIFrame="true" Target="Top" IsModal="true" Width="800px" Height="500px" OnClose="Window3_Close" runat="server" />
        <f:Window ID="Window4" Title="退料" Hidden="true" EnableIFrame="true" Target="Top" IsModal="true" Width="800px" Height="500px" OnClose="Window4_Close" runat="server" />
    </form>
</body>
</html>
