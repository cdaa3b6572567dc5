<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TDCEditorEdit.aspx.cs" Inherits="FineUIPro.Web.EditorManage.TDCEditorEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>TDC Editor</title>
</head>
<body>
<form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" AutoSizePanelID="Panel1" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px" AutoScroll="true">
            <Items>
                <f:Grid ID="Grid1" runat="server" ShowHeader="false" ShowBorder="true" AllowCellEditing="true" ClicksToEdit="1" EnableCheckBoxSelect="true" EnableMultiSelect="true" DataKeyNames="TDCId" DataIDField="TDCId" EnableRowSelectEvent="true" OnRowSelect="Grid1_RowSelect">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                            <Items>
                                <f:Button ID="btnNew" runat="server" Text="New" Hidden="true" EnablePostBack="false" />
                                <f:Button ID="btnDelete" runat="server" Text="Delete" Hidden="true" EnablePostBack="false" />
                            </Items>
                        </f:Toolbar>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:Button ID="btnSave" runat="server" Text="Save" Hidden="true" OnClick="btnSave_Click" />
                                <f:Button ID="btnClose" runat="server" Text="Close" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RenderField ColumnID="Type" DataField="Type" HeaderText="Type" Width="120px">
                            <Editor><f:DropDownList ID="ddType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddType_OnSelectedIndexChanged" /></Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="Disc" DataField="Disc" HeaderText="Disc" Width="120px">
                            <Editor><f:DropDownList ID="ddDisc" runat="server" /></Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="A1Pages" DataField="A1Pages" HeaderText="A1Pages" Width="120px">
                            <Editor><f:NumberBox ID="txtA1Pages" NoDecimal="false" runat="server" /></Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="ReceiveHC" DataField="ReceiveHC" HeaderText="ReceiveHC" Width="120px" Renderer="Date" RendererArgument="yyyy-MM-dd">
                            <Editor><f:DatePicker ID="DatePicker1" DateFormatString="yyyy-MM-dd" runat="server" /></Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="ReceivePDF" DataField="ReceivePDF" HeaderText="ReceivePDF" Width="120px" Renderer="Date" RendererArgument="yyyy-MM-dd">
                            <Editor><f:DatePicker ID="DatePicker2" DateFormatString="yyyy-MM-dd" runat="server" /></Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="ReceiveNative" DataField="ReceiveNative" HeaderText="ReceiveNative" Width="120px" Renderer="Date" RendererArgument="yyyy-MM-dd">
                            <Editor><f:DatePicker ID="DatePicker3" DateFormatString="yyyy-MM-dd" runat="server" /></Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="PublishPDF" DataField="PublishPDF" HeaderText="PublishPDF" Width="120px" Renderer="Date" RendererArgument="yyyy-MM-dd">
                            <Editor><f:DatePicker ID="DatePicker4" DateFormatString="yyyy-MM-dd" runat="server" /></Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="PublishNative" DataField="PublishNative" HeaderText="PublishNative" Width="120px" Renderer="Date" RendererArgument="yyyy-MM-dd">
                            <Editor><f:DatePicker ID="DatePicker5" DateFormatString="yyyy-MM-dd" runat="server" /></Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="Remarks" DataField="Remarks" HeaderText="Remarks" Width="120px">
                            <Editor><f:TextBox ID="txtRemarks" runat="server" /></Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="InputDate" DataField="InputDate" HeaderText="InputDate" Width="120px" Renderer="Date" RendererArgument="yyyy-MM-dd">
                            <Editor><f:DatePicker ID="DatePicker6" DateFormatString="yyyy-MM-dd" runat="server" /></Editor>
                        </f:RenderField>
                    </Columns>
                </f:Grid>
            </Items>
        </f:Panel>
</form>
</body>
</html>
