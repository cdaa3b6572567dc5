<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ProjectPlan.aspx.cs" Inherits="FineUIPro.Web.common.BaseInfo.ProjectPlan" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>项目计划</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Grid1" runat="server" />
        <f:Grid ID="Grid1" runat="server" Title="项目计划（焊材）" ShowHeader="true" ShowBorder="true" DataKeyNames="ProjectPlanId" DataIDField="ProjectPlanId"
            EnableCheckBoxSelect="true" AllowCellEditing="true" ClicksToEdit="1">
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                    <Items>
                        <f:HiddenField ID="hdWeldId" runat="server" />
                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                        <f:Button ID="btnAdd" Text="新增" Icon="Add" runat="server" />
                        <f:Button ID="btnSave" Text="保存" Icon="SystemSave" OnClick="btnSave_Click" runat="server" />
                        <f:Button ID="btnDelete" Text="删除" Icon="Delete" OnClick="btnDelete_Click" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
            <Columns>
                <f:RowNumberField />
                <f:RenderField ColumnID="WeldCode" DataField="WeldCode" HeaderText="焊材编号" Width="120px" />
                <f:RenderField ColumnID="WeldName" DataField="WeldName" HeaderText="焊材名称" Width="180px" />
                <f:RenderField ColumnID="WeldSpec" DataField="WeldSpec" HeaderText="规格" Width="100px" />
                <f:RenderField ColumnID="Remark" DataField="Remark" HeaderText="备注" ExpandUnusedSpace="true">
                    <Editor>
                        <f:TextBox ID="txtRemark" runat="server" />
                    </Editor>
                </f:RenderField>
            </Columns>
        </f:Grid>
        <f:Window ID="Window1" Title="焊材" Hidden="true" EnableIFrame="true" Target="Parent" runat="server" IsModal="true"
            OnClose="Window1_Close" CloseAction="HidePostBack" Width="800px" Height="500px">
        </f:Window>
    </form>
</body>
</html>
