<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PersonQualifiedProject.aspx.cs" Inherits="FineUIPro.Web.HJGL.PersonManage.PersonQualifiedProject" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>PersonQualifiedProject</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" />
        <f:Form ID="SimpleForm1" ShowBorder="false" ShowHeader="false" BodyPadding="10px" LabelWidth="120px" runat="server">
            <Rows>
            </Rows>
        </f:Form>
        <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="WelderQualifiedProjectId" DataIDField="WelderQualifiedProjectId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowSorting="true" SortField="WelderQualifiedProjectId" OnRowDoubleClick="Grid1_RowDoubleClick" EnableRowDoubleClickEvent="true" runat="server">
            <Toolbars>
                <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                    <Items>
                        <f:Button ID="btnNew" Text="新增" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
            <Columns>
                <f:RenderField ColumnID="WelderQualifiedProjectId" DataField="WelderQualifiedProjectId" SortField="WelderQualifiedProjectId" HeaderText="WelderQualifiedProjectId" Width="110px" />
                <f:RenderField ColumnID="WED_Name" DataField="WED_Name" SortField="WED_Name" HeaderText="焊工姓名" Width="110px" />
                <f:RenderField ColumnID="WED_Code" DataField="WED_Code" SortField="WED_Code" HeaderText="焊工号" Width="110px" />
                <f:RenderField ColumnID="QualifiedProjectCode" DataField="QualifiedProjectCode" SortField="QualifiedProjectCode" HeaderText="QualifiedProjectCode" Width="110px" />
                <f:RenderField ColumnID="LimitDate" DataField="LimitDate" SortField="LimitDate" HeaderText="LimitDate" Width="110px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
            </Columns>
        </f:Grid>
        <f:Window ID="Window1" Title="编辑" Hidden="true" EnableIFrame="true" IsModal="true" Width="900px" Height="560px" runat="server" OnClose="Window1_Close" />
        <f:Window ID="WindowAtt" Title="附件" Hidden="true" EnableIFrame="true" IsModal="true" Width="900px" Height="560px" runat="server" />
        <f:Menu ID="Menu1" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit" Text="编辑" OnClick="btnMenuEdit_Click" runat="server" />
                <f:MenuButton ID="btnMenuDelete" Text="删除" OnClick="btnMenuDelete_Click" runat="server" />
            </Items>
        </f:Menu>
    </form>
</body>
</html>
