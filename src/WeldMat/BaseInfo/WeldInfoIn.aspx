<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WeldInfoIn.aspx.cs" Inherits="FineUIPro.Web.WeldMat.BaseInfo.WeldInfoIn" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>WeldInfoIn</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" OnCustomEvent="PageManager1_CustomEvent" runat="server" />
            <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox" BodyPadding="5px" >
                <Items>
                    <f:Form ID="SimpleForm1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="10px" LabelWidth="120px" LabelAlign="Right" >
                        <Items>
                            <f:FileUpload ID="fuAttachUrl" Label="Excel文件" runat="server" />
                            <f:HiddenField ID="hdFileName" runat="server" />
                        </Items>
                        <Toolbars>
                            <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                                <Items>
                                    <f:Button ID="btnAudit" Text="审核" OnClick="btnAudit_Click" runat="server" />
                                    <f:Button ID="btnImport" Text="导入" OnClick="btnImport_Click" runat="server" />
                                    <f:Button ID="btnDownLoad" Text="下载模板" OnClick="btnDownLoad_Click" runat="server" />
                                    <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                    <f:Button ID="btnSave" Text="保存" OnClick="btnSave_Click" runat="server" />
                                </Items>
                            </f:Toolbar>
                        </Toolbars>
                    </f:Form>
                    <f:Grid ID="Grid1" runat="server" ShowHeader="false" ShowBorder="true" BoxFlex="1" DataKeyNames="WeldId" DataIDField="WeldId" EnableCheckBoxSelect="true" EnableMultiSelect="true" >
                        <Columns>
                            <f:RowNumberField />
                            <f:RenderField ColumnID="WeldCode" DataField="WeldCode" HeaderText="焊材编号" Width="110px" />
                            <f:RenderField ColumnID="WeldName" DataField="WeldName" HeaderText="焊材名称" Width="120px" />
                            <f:RenderField ColumnID="WeldSpec" DataField="WeldSpec" HeaderText="规格" Width="90px" />
                            <f:TemplateField ColumnID="WeldType" HeaderText="焊材类型" Width="90px">
                                <ItemTemplate>
                                    <asp:Label ID="lblWeldType" runat="server" Text='<%# ConvertWeldType(Eval("WeldTypeId")) %>' />
                                </ItemTemplate>
                            </f:TemplateField>
                            <f:RenderField ColumnID="SteelType" DataField="SteelType" HeaderText="钢材类型" Width="90px" />
                            <f:RenderField ColumnID="ConvertValue" DataField="ConvertValue" HeaderText="换算值" Width="90px" />
                            <f:RenderField ColumnID="WarnAmount" DataField="WarnAmount" HeaderText="警戒数量" Width="90px" />
                        </Columns>
                    </f:Grid>
                </Items>
            </f:Panel>
    </form>
</body>
</html>
