<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ElectrodeBakeRecordEdit.aspx.cs" Inherits="FineUIPro.Web.WeldMat.MatBake.ElectrodeBakeRecordEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>ElectrodeBakeRecordEdit</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
            <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox" BodyPadding="5px" >
                <Items>
                    <f:Form ID="SimpleForm1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="10px" LabelWidth="120px" LabelAlign="Right" >
                        <Items>
                            <f:TextBox ID="txtEletrodeCode" Label="编号" runat="server" />
                            <f:DatePicker ID="txtElectrodeDate" Label="烘烤日期" runat="server" />
                            <f:DatePicker ID="txtCompileDate" Label="编制日期" runat="server" />
                            <f:HiddenField ID="hdItemsString" runat="server" />
                        </Items>
                    </f:Form>
                    <f:Grid ID="Grid1" runat="server" ShowHeader="false" ShowBorder="true" BoxFlex="1" DataKeyNames="Id" DataIDField="Id" EnableCheckBoxSelect="true" EnableMultiSelect="true" OnPreDataBound="Grid1_PreDataBound" AllowSorting="true" OnSort="Grid1_Sort">
                        <Columns>
                            <f:RowNumberField />
                        </Columns>
                        <Toolbars>
                            <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                                <Items>
                                    <f:Button ID="btnSelect" Text="选择" OnClick="btnSelect_Click" runat="server" />
                                    <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                    <f:Button ID="btnSave" Text="保存" OnClick="btnSave_Click" runat="server" />
                                </Items>
                            </f:Toolbar>
                        </Toolbars>
                    </f:Grid>
                </Items>
            </f:Panel>
            <f:Window ID="Window1" Title="" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Top" IsModal="true" Width="1000px" Height="600px" OnClose="Window1_Close" runat="server" />
    </form>
</body>
</html>
