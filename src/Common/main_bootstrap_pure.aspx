<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="main_bootstrap_pure.aspx.cs" Inherits="FineUIPro.Web.common.main_bootstrap_pure" %>

<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>示例</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="Region">
            <Items>
                <f:ContentPanel ID="topPanel" runat="server" RegionPosition="Top" ShowBorder="false" ShowHeader="false" BodyPadding="5">
                    <div style="font-size: 16px; font-weight: bold;">施工管理信息系统</div>
                </f:ContentPanel>
                <f:Panel ID="Panel2" runat="server" RegionPosition="Left" Width="260px" Title="导航" Layout="VBox">
                    <Items>
                        <f:TabStrip ID="TabStrip1" runat="server" ShowBorder="false">
                            <Tabs>
                                <f:Tab ID="Tab1" runat="server" Title="标签一" BodyPadding="5">
                                    <Items>
                                        <f:Label ID="Label1" runat="server" Text="标签一" />
                                    </Items>
                                </f:Tab>
                                <f:Tab ID="Tab2" runat="server" Title="标签二" BodyPadding="5">
                                    <Items>
                                        <f:Label ID="Label2" runat="server" Text="标签二" />
                                    </Items>
                                </f:Tab>
                                <f:Tab ID="Tab3" runat="server" Title="标签三" BodyPadding="5">
                                    <Items>
                                        <f:Label ID="Label3" runat="server" Text="标签三" />
                                    </Items>
                                </f:Tab>
                            </Tabs>
                        </f:TabStrip>
                        <f:Accordion ID="Accordion1" runat="server" ShowBorder="false" ShowHeader="false">
                            <Panes>
                                <f:AccordionPane ID="AccordionPane1" runat="server" Title="面板一" BodyPadding="5">
                                    <Items>
                                        <f:Label ID="Label7" runat="server" Text="面板一" />
                                    </Items>
                                </f:AccordionPane>
                                <f:AccordionPane ID="AccordionPane2" runat="server" Title="面板二" BodyPadding="5">
                                    <Items>
                                        <f:Label ID="Label8" runat="server" Text="面板二" />
                                    </Items>
                                </f:AccordionPane>
                                <f:AccordionPane ID="AccordionPane3" runat="server" Title="面板三" BodyPadding="5">
                                    <Items>
                                        <f:Label ID="Label9" runat="server" Text="面板三" />
                                    </Items>
                                </f:AccordionPane>
                            </Panes>
                        </f:Accordion>
                    </Items>
                </f:Panel>
                <f:ContentPanel ID="Panel4" runat="server" RegionPosition="Center" Title="按钮" BodyPadding="10">
                    <f:Button ID="btnIcon1" runat="server" Text="首页" IconFont="Home" EnablePostBack="false" />
                    <f:Button ID="btnIcon2" runat="server" Text="用户" IconFont="User" EnablePostBack="false" />
                    <f:Button ID="btnIcon3" runat="server" Text="设置" IconFont="Cog" EnablePostBack="false" />
                    <f:Button ID="btnIcon4" runat="server" Text="查询" IconFont="Search" EnablePostBack="false" />
                    <f:Button ID="btnCustomIcon" runat="server" Text="切换图标" IconFont="ZhupingLight" OnClick="btnCustomIcon_Click" />
                    <f:Button ID="Button1" runat="server" Text="按钮一" EnablePostBack="false" />
                    <f:Button ID="Button2" runat="server" Text="按钮二" EnablePostBack="false" />
                </f:ContentPanel>
                <f:Panel ID="Panel3" runat="server" RegionPosition="Right" Width="260px" ShowHeader="false" Layout="VBox">
                    <Items>
                        <f:TabStrip ID="TabStrip2" runat="server" ShowBorder="false">
                            <Tabs>
                                <f:Tab ID="Tab4" runat="server" Title="标签四" BodyPadding="5">
                                    <Items>
                                        <f:Label ID="Label4" runat="server" Text="标签四" />
                                    </Items>
                                </f:Tab>
                                <f:Tab ID="Tab5" runat="server" Title="标签五" BodyPadding="5">
                                    <Items>
                                        <f:Label ID="Label5" runat="server" Text="标签五" />
                                    </Items>
                                </f:Tab>
                                <f:Tab ID="Tab6" runat="server" Title="标签六" BodyPadding="5">
                                    <Items>
                                        <f:Label ID="Label6" runat="server" Text="标签六" />
                                    </Items>
                                </f:Tab>
                            </Tabs>
                        </f:TabStrip>
                        <f:Panel ID="Panel5" runat="server" ShowHeader="false" ShowBorder="false">
                            <Items>
                                <f:Accordion ID="Accordion2" runat="server" ShowBorder="false" ShowHeader="false">
                                    <Panes>
                                        <f:AccordionPane ID="AccordionPane4" runat="server" Title="面板四" BodyPadding="5" />
                                        <f:AccordionPane ID="AccordionPane5" runat="server" Title="面板五" BodyPadding="5" />
                                        <f:AccordionPane ID="AccordionPane6" runat="server" Title="面板六" BodyPadding="5" />
                                    </Panes>
                                </f:Accordion>
                            </Items>
                        </f:Panel>
                    </Items>
                </f:Panel>
                <f:Panel ID="Panel6" runat="server" RegionPosition="Bottom" ShowHeader="false" BodyPadding="5" />
            </Items>
        </f:Panel>
    </form>
</body>
</html>
