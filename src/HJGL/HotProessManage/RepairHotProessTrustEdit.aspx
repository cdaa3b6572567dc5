<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RepairHotProessTrustEdit.aspx.cs" Inherits="FineUIPro.Web.HJGL.HotProessManage.RepairHotProessTrustEdit" %>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>返修热处理委托编辑</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" AutoScroll="true" runat="server">
            <Items>
                <f:HiddenField ID="hdItemsString" runat="server" />
                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                <f:Button ID="btnSave" Text="保存" runat="server" OnClick="btnSave_Click" />
                <f:TextBox ID="txtProjectName" Label="工程名称" runat="server" />
                <f:TextBox ID="txtHotProessTrustCode" Label="委托单号" runat="server" />
                <f:DropDownList ID="drpUnit" Label="委托单位" runat="server" />
                <f:TextBox ID="txtConstructionNo" Label="施工号" runat="server" />
                <f:DropDownList ID="drpTrustMan" Label="委托人" runat="server" />
                <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="JOT_ID,HotProessTrustItemId" DataIDField="JOT_ID" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="false" PageSize="15" AllowSorting="true" AllowCellEditing="true" ClicksToEdit="1" runat="server">
                    <Columns>
                        <f:RenderField ColumnID="JOT_ID" DataField="JOT_ID" HeaderText="JOT_ID" Hidden="true" />
                        <f:RenderField ColumnID="HotProessTrustItemId" DataField="HotProessTrustItemId" HeaderText="HotProessTrustItemId" Hidden="true" />
                        <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" HeaderText="管线号" Width="110px" />
                        <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" HeaderText="焊口号" Width="110px" />
                        <f:RenderField ColumnID="STE_Code" DataField="STE_Code" HeaderText="材质" Width="110px" />
                        <f:RenderField ColumnID="JOT_Dia" DataField="JOT_Dia" HeaderText="外径" Width="110px" />
                        <f:RenderField ColumnID="JOT_Sch" DataField="JOT_Sch" HeaderText="壁厚" Width="110px" />
                        <f:TemplateField ColumnID="ProessTypes" HeaderText="ProessTypes" Width="320px"><ItemTemplate><asp:CheckBoxList ID="cblProessTypes" ClientIDMode="AutoID" RepeatDirection="Horizontal" runat="server" /></ItemTemplate></f:TemplateField>
                        <f:RenderField ColumnID="Col8" DataField="RepairMark" HeaderText="Col8" Hidden="true" />
                        <f:RenderField ColumnID="TrustDate" DataField="TrustDate" HeaderText="委托日期" FieldType="Date" Renderer="Date" Width="120px"><Editor><f:DatePicker ID="txtTrustDate" runat="server" /></Editor></f:RenderField>
                        <f:RenderField ColumnID="TrustItemID" DataField="TrustItemID" HeaderText="TrustItemID" Hidden="true" />
                        <f:RenderField ColumnID="Remark" DataField="Remark" HeaderText="备注" Width="120px"><Editor><f:TextBox ID="txtRemark" runat="server" /></Editor></f:RenderField>
                        <f:TemplateField ColumnID="IsRepair" HeaderText="返修" Width="60px"><ItemTemplate><asp:Label ID="lbIsRepair" ClientIDMode="AutoID" runat="server" Text='<%# ConvertIsRepair(Eval("TrustItemID")) %>' /></ItemTemplate></f:TemplateField>
                    </Columns>
                </f:Grid>
                <f:Button ID="btnDelete" Text="删除" runat="server" />
                <f:Button ID="ckSelect" Text="选择焊缝" runat="server" OnClick="ckSelect_Click" />
            </Items>
        </f:Panel>
        <f:Panel ID="panelCenterRegion" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:Toolbar ID="Toolbar2" runat="server" />
        <f:Form ID="SimpleForm1" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:Toolbar ID="Toolbar1" runat="server" />
        <f:Window ID="Window1" Title="Window1" Hidden="true" EnableIFrame="true" IsModal="true" Width="1000px" Height="600px" runat="server" OnClose="Window1_Close" />
        <f:Menu ID="Menu1" runat="server"><Items><f:MenuButton ID="btnMenuDelete" Text="删除" runat="server" OnClick="btnMenuDelete_Click" /></Items></f:Menu>
    </form>
</body>
</html>
