<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="HardProessTrustEdit.aspx.cs" Inherits="FineUIPro.Web.YLRQ.HardProessManage.HardProessTrustEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>硬度委托</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:Panel ID="panelCenterRegion" runat="server" ShowBorder="false" ShowHeader="false">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:HiddenField ID="hdItemsString" runat="server" />
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnSave" Text="保存" Icon="SystemSave" runat="server" OnClick="btnSave_Click" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Items>
                        <f:Form ID="SimpleForm1" runat="server" ShowBorder="false" ShowHeader="false">
                            <Rows>
                                <f:FormRow>
                                    <Items>
                                        <f:TextBox ID="txtProjectName" runat="server" Label="工程名称" Readonly="true" />
                                        <f:TextBox ID="txtHardProessTrustCode" runat="server" Label="委托单号" Required="true" ShowRedStar="true" />
                                        <f:DropDownList ID="drpUnit" runat="server" Label="委托单位" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow>
                                    <Items>
                                        <f:TextBox ID="txtConstructionNo" runat="server" Label="施工号" />
                                        <f:DropDownList ID="drpTrustMan" runat="server" Label="委托人" />
                                    </Items>
                                </f:FormRow>
                            </Rows>
                        </f:Form>
                        <f:Grid ID="Grid1" runat="server" Title="硬度委托明细" DataKeyNames="HotId,HotProessTrustItemId,HotProessTrustId,HardProessTrustId,WeldingCode" DataIDField="HotId"
                            AllowCellEditing="true" EnableCheckBoxSelect="true" EnableMultiSelect="true">
                            <Toolbars>
                                <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                                    <Items>
                                        <f:Button ID="ckSelect" Text="选择焊缝" Icon="Add" runat="server" OnClick="ckSelect_Click" />
                                        <f:Button ID="btnDelete" Text="删除" Icon="Delete" runat="server" OnClick="btnMenuDelete_Click" />
                                    </Items>
                                </f:Toolbar>
                            </Toolbars>
                            <Columns>
                                <f:RenderField ColumnID="HotId" DataField="HotId" Hidden="true" />
                                <f:RenderField ColumnID="HardProessResultId" DataField="HardProessResultId" Hidden="true" />
                                <f:RenderField ColumnID="WeldingCode" DataField="WeldingCode" HeaderText="焊缝编号" Width="140px" />
                                <f:RenderField ColumnID="JointDesc" DataField="JointDesc" HeaderText="规格" Width="120px" />
                                <f:RenderField ColumnID="STE_Code" DataField="STE_Code" HeaderText="材质" Width="100px" />
                                <f:RenderField ColumnID="HotTrustDate" DataField="HotTrustDate" HeaderText="热处理委托日期" Renderer="Date" Width="120px" />
                                <f:RenderField ColumnID="CompleteDate" DataField="CompleteDate" HeaderText="热处理完成日期" Renderer="Date" Width="120px" />
                                <f:RenderField ColumnID="TrustDate" DataField="TrustDate" HeaderText="委托日期" Renderer="Date" Width="120px">
                                    <Editor>
                                        <f:DatePicker ID="txtTrustDate" runat="server" DateFormatString="yyyy-MM-dd" />
                                    </Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="Remark" DataField="Remark" HeaderText="备注" ExpandUnusedSpace="true">
                                    <Editor>
                                        <f:TextBox ID="txtRemark" runat="server" />
                                    </Editor>
                                </f:RenderField>
                            </Columns>
                        </f:Grid>
                    </Items>
                </f:Panel>
            </Items>
        </f:Panel>
        <f:Window ID="Window1" Title="选择焊缝" Hidden="true" EnableIFrame="true" Target="Parent" runat="server" IsModal="true" Width="1000px" Height="560px" OnClose="Window1_Close"></f:Window>
        <f:Menu ID="Menu1" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuDelete" Text="删除" Icon="Delete" runat="server" OnClick="btnMenuDelete_Click" />
            </Items>
        </f:Menu>
    </form>
</body>
</html>
