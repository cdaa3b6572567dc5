<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UsingMat.aspx.cs" Inherits="FineUIPro.Web.WeldMat.UsingSentMat.UsingMat" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>UsingMat</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
            <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox" BodyPadding="5px" >
                <Items>
                    <f:Panel ID="Panel2" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox" BodyPadding="5px" >
                        <Items>
                            <f:Grid ID="Grid1" runat="server" ShowHeader="false" ShowBorder="true" BoxFlex="1" DataKeyNames="UsingMatId" DataIDField="UsingMatId" EnableCheckBoxSelect="true" EnableMultiSelect="true" OnRowCommand="Grid1_RowCommand">
                                <Columns>
                                    <f:RowNumberField />
                                    <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" HeaderText="项目编号" Width="110px" />
                                    <f:RenderField ColumnID="UsePosition" DataField="UsePosition" HeaderText="使用位置" Width="110px" />
                                    <f:RenderField ColumnID="WeldName" DataField="WeldName" HeaderText="焊材名称" Width="110px" />
                                    <f:RenderField ColumnID="WeldCode" DataField="WeldCode" HeaderText="焊材编号" Width="110px" />
                                    <f:RenderField ColumnID="WeldSpec" DataField="WeldSpec" HeaderText="规格" Width="110px" />
                                    <f:RenderField ColumnID="Amount" DataField="Amount" HeaderText="数量" Width="110px" />
                                    <f:RenderField ColumnID="UsingMan" DataField="UsingMan" HeaderText="领料人" Width="110px" />
                                    <f:RenderField ColumnID="WED_Code" DataField="WED_Code" HeaderText="焊工号" Width="110px" />
                                    <f:RenderField ColumnID="UsingDate" DataField="UsingDate" HeaderText="领用时间" Width="110px" />
                                    <f:RenderField ColumnID="RecycleAmount" DataField="RecycleAmount" HeaderText="退回数量" Width="110px" />
                                    <f:RenderField ColumnID="RecycleTopAmount" DataField="RecycleTopAmount" HeaderText="焊条头数量" Width="110px" />
                                </Columns>
                                <Toolbars>
                                    <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                                        <Items>
                                            <f:Label ID="未完结领料计划" runat="server" />
                                            <f:ToolbarFill ID="ToolbarFill2" runat="server" />
                                            <f:Button ID="btnOnekeyReturnMat" Text="一键退料" OnClick="btnOnekeyReturnMat_Click" runat="server" />
                                            <f:LinkButtonField ID="lbtnReturnMat" runat="server" />
                                        </Items>
                                    </f:Toolbar>
                                </Toolbars>
                            </f:Grid>
                            <f:Panel ID="Panel3" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox" BodyPadding="5px" >
                                <Items>
                                    <f:Grid ID="Grid2" runat="server" ShowHeader="false" ShowBorder="true" BoxFlex="1" DataKeyNames="UsingPlanId" DataIDField="UsingPlanId" EnableCheckBoxSelect="true" EnableMultiSelect="true" OnRowCommand="Grid2_RowCommand">
                                        <Columns>
                                            <f:RowNumberField />
                                            <f:RenderField ColumnID="UsePosition" DataField="UsePosition" HeaderText="使用位置" Width="110px" />
                                            <f:RenderField ColumnID="Amount" DataField="Amount" HeaderText="数量" Width="110px" />
                                            <f:RenderField ColumnID="InPutDate" DataField="InPutDate" HeaderText="录入日期" Width="110px" />
                                            <f:RenderField ColumnID="IsFinish" DataField="IsFinish" HeaderText="已完结" Width="110px" />
                                            <f:RenderField ColumnID="WeldCode" DataField="WeldCode" HeaderText="焊材编号" Width="110px" />
                                            <f:RenderField ColumnID="WeldName" DataField="WeldName" HeaderText="焊材名称" Width="110px" />
                                            <f:RenderField ColumnID="WeldSpec" DataField="WeldSpec" HeaderText="规格" Width="110px" />
                                            <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" HeaderText="项目编号" Width="110px" />
                                            <f:RenderField ColumnID="OrderTime" DataField="OrderTime" HeaderText="领用时间段" Width="110px" />
                                            <f:RenderField ColumnID="Remark" DataField="Remark" HeaderText="备注" Width="110px" />
                                            <!-- Label Label1 -->
                                            <!-- LinkButtonField lbtnUsingWeld -->
                                        </Columns>
                                    </f:Grid>
                                    <f:Panel ID="Panel4" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox" BodyPadding="5px" >
                                        <Items>
                                            <f:Grid ID="Grid3" runat="server" ShowHeader="false" ShowBorder="true" BoxFlex="1" DataKeyNames="UsingMatId" DataIDField="UsingMatId" EnableCheckBoxSelect="true" EnableMultiSelect="true" EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid3_RowDoubleClick" OnRowDataBound="Grid3_RowDataBound">
                                                <Columns>
                                                    <f:RowNumberField />
                                                    <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" HeaderText="项目编号" Width="110px" />
                                                    <f:RenderField ColumnID="UsePosition" DataField="UsePosition" HeaderText="使用位置" Width="110px" />
                                                    <f:RenderField ColumnID="Amount" DataField="Amount" HeaderText="数量" Width="110px" />
                                                    <f:RenderField ColumnID="TwoAmount" DataField="TwoAmount" HeaderText="二次领用数量" Width="110px" />
                                                    <f:RenderField ColumnID="UsingMan" DataField="UsingMan" HeaderText="领料人" Width="110px" />
                                                    <f:RenderField ColumnID="UsingDate" DataField="UsingDate" HeaderText="领用时间" Width="110px" />
                                                    <f:RenderField ColumnID="StoreMan" DataField="StoreMan" HeaderText="保管员" Width="110px" />
                                                    <f:RenderField ColumnID="Warrantybook" DataField="Warrantybook" HeaderText="质保书编号" Width="110px" />
                                                    <f:RenderField ColumnID="Number" DataField="Number" HeaderText="自编号" Width="110px" />
                                                    <f:RenderField ColumnID="WelderConfirm" DataField="WelderConfirm" HeaderText="焊工确认" Width="110px" />
                                                    <f:RenderField ColumnID="StoreManConfirm" DataField="StoreManConfirm" HeaderText="保管员确认" Width="110px" />
                                                </Columns>
                                                <Toolbars>
                                                    <f:Toolbar ID="Toolbar3" Position="Top" runat="server">
                                                        <Items>
                                                            <f:TemplateField ID="TemplateField1" runat="server" />
                                                            <asp:Label ID="Label3" Label="Label3" runat="server" />
                                                            <f:TemplateField ID="tfWeldName" runat="server" />
                                                            <asp:Label ID="Label2" Label="Label2" runat="server" />
                                                            <f:TemplateField ID="tfWeldCode" runat="server" />
                                                            <asp:Label ID="Label4" Label="Label4" runat="server" />
                                                            <f:TemplateField ID="tfUsingMan" runat="server" />
                                                            <asp:Label ID="lblUsingManName" Label="领料人" runat="server" />
                                                            <f:TemplateField ID="tfStoreMan" runat="server" />
                                                            <asp:DropDownList ID="drpStoreMan" Label="保管员" runat="server" />
                                                        </Items>
                                                    </f:Toolbar>
                                                    <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                                                        <Items>
                                                            <f:HiddenField ID="hdItemsString" runat="server" />
                                                            <f:HiddenField ID="hdOneAmount" runat="server" />
                                                            <f:HiddenField ID="hdTwoAmount" runat="server" />
                                                            <f:Label ID="Label7" runat="server" />
                                                            <f:Button ID="btnSave" Text="保存" OnClick="btnSave_Click" runat="server" />
                                                            <f:Button ID="btnPrint" Text="打印" OnClick="btnPrint_Click" runat="server" />
                                                            <f:HiddenField ID="content" runat="server" />
                                                        </Items>
                                                    </f:Toolbar>
                                                </Toolbars>
                                            </f:Grid>
                                        </Items>
                                    </f:Panel>
                                </Items>
                            </f:Panel>
                        </Items>
                    </f:Panel>
                </Items>
            </f:Panel>
            <f:Window ID="Window1" Title="" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Top" IsModal="true" Width="1000px" Height="600px" OnClose="Window1_Close" runat="server" />
            <f:Window ID="Window2" Title="" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Top" IsModal="true" Width="1000px" Height="600px" OnClose="Window2_Close" runat="server" />
            <f:Window ID="Window3" Title="" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Top" IsModal="true" Width="1000px" Height="600px" OnClose="Window3_Close" runat="server" />
            <f:Window ID="Window4" Title="" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Top" IsModal="true" Width="1000px" Height="600px" OnClose="Window4_Close" runat="server" />
    </form>
</body>
</html>
