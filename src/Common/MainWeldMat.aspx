<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MainWeldMat.aspx.cs" Inherits="FineUIPro.Web.common.MainWeldMat" %>

<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>焊材首页</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel2" runat="server" />
        <f:Panel ID="Panel2" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox">
            <Items>
                <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="HBox">
                    <Items>
                        <f:Panel ID="Panel3" runat="server" BoxFlex="1" Title="库存不足材料" Layout="Fit">
                            <Items>
                                <f:Grid ID="gvStock" runat="server" ShowHeader="false" ShowBorder="false" DataKeyNames="WeldId"
                                    OnRowCommand="gvStock_RowCommand">
                                    <Columns>
                                        <f:RowNumberField />
                                        <f:LinkButtonField HeaderText="焊材名称" DataTextField="WeldName" CommandName="WeldId" Width="150px" />
                                        <f:BoundField DataField="WeldSpec" HeaderText="规格" Width="100px" />
                                        <f:BoundField DataField="WeldTypeName" HeaderText="类型" Width="100px" />
                                        <f:BoundField DataField="StockAmount" HeaderText="库存数量" ExpandUnusedSpace="true" />
                                    </Columns>
                                </f:Grid>
                            </Items>
                        </f:Panel>
                        <f:Panel ID="Panel4" runat="server" BoxFlex="1" Title="计划库存不足的材料" Layout="Fit">
                            <Items>
                                <f:Grid ID="gvStockPlan" runat="server" ShowHeader="false" ShowBorder="false" DataKeyNames="WeldId"
                                    OnRowCommand="gvStockPlan_RowCommand">
                                    <Columns>
                                        <f:RowNumberField />
                                        <f:BoundField DataField="WeldName" HeaderText="焊材名称" Width="150px" />
                                        <f:BoundField DataField="WeldSpec" HeaderText="规格" Width="100px" />
                                        <f:BoundField DataField="WeldTypeName" HeaderText="类型" Width="100px" />
                                        <f:BoundField DataField="StockAmount" HeaderText="库存数量" Width="90px" />
                                        <f:BoundField DataField="PlanAmount" HeaderText="计划数量" ExpandUnusedSpace="true" />
                                    </Columns>
                                </f:Grid>
                            </Items>
                        </f:Panel>
                    </Items>
                </f:Panel>
                <f:Panel ID="Panel5" runat="server" ShowBorder="false" ShowHeader="false" Layout="HBox">
                    <Items>
                        <f:Panel ID="Panel6" runat="server" BoxFlex="1" Title="今日材料计划" Layout="Fit">
                            <Items>
                                <f:Grid ID="gvSupPlanUse" runat="server" ShowHeader="false" ShowBorder="false" DataKeyNames="UsingPlanId"
                                    OnRowCommand="gvSupPlanUse_RowCommand">
                                    <Toolbars>
                                        <f:Toolbar ID="Toolbar5" runat="server" Position="Top">
                                            <Items>
                                                <f:RadioButtonList ID="rblIsUsing" runat="server" Width="260px" AutoPostBack="true"
                                                    OnSelectedIndexChanged="rblIsUsing_OnSelectedIndexChanged">
                                                    <f:RadioItem Text="未领用" Value="0" />
                                                    <f:RadioItem Text="已领用" Value="1" />
                                                    <f:RadioItem Text="全部" Value="2" Selected="true" />
                                                </f:RadioButtonList>
                                            </Items>
                                        </f:Toolbar>
                                    </Toolbars>
                                    <Columns>
                                        <f:RowNumberField />
                                        <f:BoundField DataField="ProjectCode" HeaderText="项目号" Width="100px" />
                                        <f:BoundField DataField="WeldName" HeaderText="焊材名称" Width="120px" />
                                        <f:BoundField DataField="WeldSpec" HeaderText="规格" Width="90px" />
                                        <f:BoundField DataField="WeldTypeName" HeaderText="类型" Width="80px" />
                                        <f:BoundField DataField="Amount" HeaderText="数量" Width="70px" />
                                        <f:BoundField DataField="UsingMan" HeaderText="领用人" Width="80px" />
                                        <f:BoundField DataField="WED_Code" HeaderText="焊工号" Width="80px" />
                                        <f:BoundField DataField="InPutMan" HeaderText="录入人" Width="80px" />
                                        <f:BoundField DataField="OrderDate" HeaderText="领用日期" DataFormatString="{0:yyyy-MM-dd}" Width="100px" />
                                        <f:BoundField DataField="OrderTime" HeaderText="时段" ExpandUnusedSpace="true" />
                                    </Columns>
                                </f:Grid>
                            </Items>
                        </f:Panel>
                        <f:Panel ID="Panel7" runat="server" BoxFlex="1" Title="今日分发计划" Layout="Fit">
                            <Items>
                                <f:Grid ID="gvUsingPlan" runat="server" ShowHeader="false" ShowBorder="false" DataKeyNames="WeldId"
                                    OnRowCommand="gvUsingPlan_RowCommand">
                                    <Columns>
                                        <f:RowNumberField />
                                        <f:BoundField DataField="WeldName" HeaderText="焊材名称" Width="120px" />
                                        <f:BoundField DataField="WeldSpec" HeaderText="规格" Width="90px" />
                                        <f:BoundField DataField="WeldTypeName" HeaderText="类型" Width="80px" />
                                        <f:BoundField DataField="PlanAmount" HeaderText="计划数量" Width="80px" />
                                        <f:BoundField DataField="Unit" HeaderText="单位" Width="60px" />
                                        <f:BoundField DataField="OrderTime" HeaderText="时段" Width="80px" />
                                        <f:BoundField DataField="UnitName" HeaderText="领用单位" ExpandUnusedSpace="true" />
                                    </Columns>
                                </f:Grid>
                            </Items>
                        </f:Panel>
                    </Items>
                </f:Panel>
            </Items>
        </f:Panel>
        <f:Window ID="Window1" runat="server" Hidden="true" IsModal="true" EnableIFrame="true" Width="900px" Height="500px" Title="查看" OnClose="Window1_Close" />
    </form>
</body>
</html>
