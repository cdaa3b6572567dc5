<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="mainFullViews.aspx.cs" Inherits="FineUIPro.Web.common.mainFullViews" %>

<%@ Register Assembly="System.Web.DataVisualization" Namespace="System.Web.UI.DataVisualization.Charting" TagPrefix="asp" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>首页</title>
    <style type="text/css">
        .swiper-slide { display: inline-block; margin: 2px; }
        .swiper-slide img { width: 200px; height: 150px; background: #eee; }
    </style>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox">
            <Items>
                <f:Panel ID="Panel2" runat="server" ShowBorder="false" ShowHeader="false" Layout="HBox">
                    <Items>
                        <f:Panel ID="Panel5" runat="server" BoxFlex="1" ShowHeader="false">
                            <Items>
                                <f:Form ID="formRight1" runat="server" ShowBorder="false" ShowHeader="false">
                                    <Items>
                                        <f:ContentPanel ID="picContent" runat="server" ShowBorder="false" ShowHeader="false">
                                            <div class="swiper-container"><div id="swiperWrapper" class="swiper-wrapper"></div></div>
                                        </f:ContentPanel>
                                    </Items>
                                </f:Form>
                            </Items>
                            <Toolbars>
                                <f:Toolbar ID="Toolbar1" runat="server" Position="Bottom">
                                    <Items>
                                        <f:Label ID="Label2" runat="server" Text="项目图片" />
                                    </Items>
                                </f:Toolbar>
                            </Toolbars>
                        </f:Panel>
                        <f:Panel ID="Panel6" runat="server" BoxFlex="1" ShowHeader="false">
                            <Items>
                                <f:ContentPanel ID="ContentPanel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5">
                                    <div>按焊工统计的焊接一次合格率排名。</div>
                                </f:ContentPanel>
                            </Items>
                            <Toolbars>
                                <f:Toolbar ID="Toolbar5" runat="server" Position="Top">
                                    <Items>
                                        <f:Label ID="Label3" runat="server" Text="焊工业绩" />
                                        <f:LinkButton ID="lbtnWelder" runat="server" Text="查看" OnClick="lbtnWelder_Click" />
                                    </Items>
                                </f:Toolbar>
                            </Toolbars>
                        </f:Panel>
                    </Items>
                </f:Panel>
                <f:Panel ID="Panel3" runat="server" ShowBorder="false" ShowHeader="false" Layout="HBox">
                    <Items>
                        <f:Panel ID="Panel7" runat="server" BoxFlex="1" ShowHeader="false">
                            <Toolbars>
                                <f:Toolbar ID="Toolbar2" runat="server" Position="Top">
                                    <Items>
                                        <f:ToolbarText runat="server" Text="焊接工作量（达因）" />
                                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                        <f:DropDownList ID="drpProjectId" runat="server" Label="项目" LabelWidth="50px" Width="300px"
                                            AutoPostBack="true" OnSelectedIndexChanged="drpProjectId_SelectedIndexChanged" />
                                    </Items>
                                </f:Toolbar>
                            </Toolbars>
                            <Items>
                                <f:ContentPanel runat="server" ShowBorder="false" ShowHeader="false">
                                    <asp:Chart ID="Chart1" runat="server" Width="500px" Height="260px" />
                                </f:ContentPanel>
                            </Items>
                        </f:Panel>
                        <f:Panel ID="Panel8" runat="server" BoxFlex="1" ShowHeader="false" Layout="Fit">
                            <Toolbars>
                                <f:Toolbar ID="Toolbar6" runat="server" Position="Top">
                                    <Items>
                                        <f:Label ID="Label4" runat="server" Text="焊工资质预警" />
                                    </Items>
                                </f:Toolbar>
                            </Toolbars>
                            <Items>
                                <f:Grid ID="GridWelder" runat="server" ShowHeader="false" ShowBorder="false">
                                    <Columns>
                                        <f:BoundField DataField="QualificationLimit" HeaderText="焊工资质" ExpandUnusedSpace="true" />
                                    </Columns>
                                </f:Grid>
                            </Items>
                        </f:Panel>
                    </Items>
                </f:Panel>
                <f:Panel ID="Panel4" runat="server" ShowBorder="false" ShowHeader="false" Layout="HBox">
                    <Items>
                        <f:Panel ID="Panel9" runat="server" BoxFlex="1" ShowHeader="false">
                            <Toolbars>
                                <f:Toolbar ID="Toolbar4" runat="server" Position="Top">
                                    <Items>
                                        <f:ToolbarText runat="server" Text="射线检测工作量（焊口）" />
                                    </Items>
                                </f:Toolbar>
                            </Toolbars>
                            <Items>
                                <f:ContentPanel ID="cpArea1" runat="server" ShowBorder="false" ShowHeader="false">
                                    <asp:Chart ID="Chart2" runat="server" Width="500px" Height="260px" />
                                </f:ContentPanel>
                            </Items>
                        </f:Panel>
                        <f:Panel ID="Panel10" runat="server" BoxFlex="1" ShowHeader="false">
                            <Items>
                                <f:ContentPanel ID="ContentPanel2" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5">
                                    <div>按单位统计的焊接工作量。</div>
                                </f:ContentPanel>
                            </Items>
                            <Toolbars>
                                <f:Toolbar ID="Toolbar3" runat="server" Position="Top">
                                    <Items>
                                        <f:Label ID="Label1" runat="server" Text="单位统计" />
                                        <f:LinkButton ID="lbtnUnit" runat="server" Text="查看" OnClick="lbtnUnit_Click" />
                                    </Items>
                                </f:Toolbar>
                            </Toolbars>
                        </f:Panel>
                    </Items>
                </f:Panel>
            </Items>
        </f:Panel>
        <f:Window ID="Window1" runat="server" Hidden="true" IsModal="true" EnableIFrame="true" Width="1000px" Height="560px" Title="查看" />
        <div id="swiperSlides" style="display: none;"><%= swiperHtml %></div>
    </form>
    <script type="text/javascript">
        // The slides are written at the end of the form and moved into the picture panel. They name their
        // pictures in data-src; load them at once (no slideshow script here). A missing picture stays a blank box.
        var slides = document.getElementById('swiperSlides'), wrapper = document.getElementById('swiperWrapper');
        while (slides.firstChild) {
            wrapper.appendChild(slides.firstChild);
        }
        var imgs = document.querySelectorAll('img.swiper-lazy');
        for (var i = 0; i < imgs.length; i++) {
            imgs[i].onerror = function () { this.onerror = null; this.src = 'data:image/gif;base64,R0lGODlhAQABAAAAACH5BAEKAAEALAAAAAABAAEAAAICTAEAOw=='; };
            imgs[i].src = imgs[i].getAttribute('data-src');
        }
    </script>
</body>
</html>
