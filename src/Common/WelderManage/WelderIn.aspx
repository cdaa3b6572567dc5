<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WelderIn.aspx.cs" Inherits="FineUIPro.Web.common.WelderManage.WelderIn" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>焊工导入</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="SimpleForm1" OnCustomEvent="PageManager1_CustomEvent" runat="server" />
        <f:Form ID="SimpleForm1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="10px">
            <Toolbars>
                <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                    <Items>
                        <f:Button ID="btnAudit" Text="审核" Icon="ApplicationEdit" OnClick="btnAudit_Click" runat="server" />
                        <f:Button ID="btnImport" Text="导入" Icon="PageExcel" OnClick="btnImport_Click" runat="server" />
                        <f:Button ID="btnSave" Text="保存" Icon="SystemSave" OnClick="btnSave_Click" runat="server" />
                        <f:Button ID="btnDownLoad" Text="模板下载" Icon="ApplicationGo" OnClick="btnDownLoad_Click" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
            <Items>
                <f:FileUpload ID="fuAttachUrl" Label="Excel文件" LabelWidth="90px" runat="server" />
                <f:Grid ID="Grid1" runat="server" Title="导入的焊工" ShowHeader="true" ShowBorder="true" Hidden="true" DataKeyNames="WED_ID" DataIDField="WED_ID">
                    <Columns>
                        <f:RowNumberField HeaderText="序号" />
                        <f:RenderField ColumnID="WED_Code" DataField="WED_Code" HeaderText="焊工代号" Width="100px" />
                        <f:RenderField ColumnID="WED_Name" DataField="WED_Name" HeaderText="姓名" Width="100px" />
                        <f:TemplateField ColumnID="WED_Unit" HeaderText="单位" Width="200px">
                            <ItemTemplate>
                                <asp:Label ID="lblUnitName" runat="server" Text='<%# ConvertUnitName(Eval("WED_Unit")) %>' />
                            </ItemTemplate>
                        </f:TemplateField>
                        <f:RenderField ColumnID="IdentityCard" DataField="IdentityCard" HeaderText="身份证号" Width="160px" />
                        <f:RenderField ColumnID="WED_WorkCode" DataField="WED_WorkCode" HeaderText="工作证号" Width="100px" />
                        <f:RenderField ColumnID="WED_Remark" DataField="WED_Remark" HeaderText="备注" ExpandUnusedSpace="true" />
                    </Columns>
                </f:Grid>
                <f:ContentPanel ID="ContentPanel1" runat="server" ShowBorder="false" ShowHeader="false">
                    <asp:Label ID="Label2" runat="server" />
                </f:ContentPanel>
                <f:HiddenField ID="hdFileName" runat="server" />
                <f:Label ID="lblBottom" runat="server" Text="导入前先审核文件；身份证号、焊工代号不能重复。" />
            </Items>
        </f:Form>
        <f:Window ID="Window1" Title="导入" Hidden="true" EnableIFrame="true" Target="Parent" runat="server" IsModal="true" CloseAction="Hide" Width="700px" Height="500px">
        </f:Window>
        <f:Window ID="Window2" Title="导入信息" Hidden="true" EnableIFrame="true" Target="Parent" runat="server" OnClose="Window2_Close" IsModal="true" CloseAction="HidePostBack" Width="700px" Height="500px">
        </f:Window>
    </form>
</body>
</html>
