<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="StoremanInfo.aspx.cs" Inherits="FineUIPro.Web.WeldMat.BaseInfo.StoremanInfo" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>StoremanInfo</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
            <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox" BodyPadding="5px" >
                <Items>
                    <f:Grid ID="Grid1" runat="server" ShowHeader="false" ShowBorder="true" BoxFlex="1" DataKeyNames="StoremanId" DataIDField="StoremanId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange" OnFilterChange="Grid1_FilterChange" AllowSorting="true" OnSort="Grid1_Sort" EnableRowClickEvent="true" OnRowClick="Grid1_RowClick" EnableRowSelectEvent="true" OnRowSelect="Grid1_RowSelect">
                        <Columns>
                            <f:RowNumberField />
                            <f:RenderField ColumnID="StoreCode" DataField="StoreCode" HeaderText="编号" Width="100px" />
                            <f:RenderField ColumnID="StoreName" DataField="StoreName" HeaderText="保管员" Width="100px" />
                            <f:RenderField ColumnID="IdentityCard" DataField="IdentityCard" HeaderText="身份证号" Width="100px" />
                        </Columns>
                        <Toolbars>
                            <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                                <Items>
                                    <f:TextBox ID="txtName" Label="名称" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                                    <f:ToolbarFill ID="ToolbarFill2" runat="server" />
                                    <f:Button ID="lbWelderRead" Text="指纹登记" OnClick="lbWelderRead_Click" runat="server" />
                                    <f:Button ID="btnWelderFaceRead" Text="人脸识别" OnClick="btnWelderFaceRead_Click" runat="server" />
                                    <f:ImageField ID="imgUrl" runat="server" />
                                    <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                                    <f:ToolbarText ID="ToolbarText1" runat="server" />
                                    <f:DropDownList ID="ddlPageSize" Width="80px" AutoPostBack="true" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" runat="server">
                                        <f:ListItem Text="10" Value="10" />
                                        <f:ListItem Text="15" Value="15" />
                                        <f:ListItem Text="20" Value="20" />
                                        <f:ListItem Text="50" Value="50" />
                                    </f:DropDownList>
                                </Items>
                            </f:Toolbar>
                        </Toolbars>
                    </f:Grid>
                    <f:SimpleForm ID="SimpleForm1" runat="server" ShowBorder="true" ShowHeader="false" BodyPadding="10px" LabelWidth="120px" LabelAlign="Right" >
                        <Items>
                            <f:HiddenField ID="hfFormID" runat="server" />
                            <f:TextBox ID="txtStoreName" Label="保管员" runat="server" />
                            <f:TextBox ID="txtIdentityCard" Label="身份证号" runat="server" />
                            <f:FileUpload ID="filePhoto" Label="签名" AutoPostBack="true" OnFileSelected="filePhoto_FileSelected" runat="server" />
                            <f:Image ID="imgPhoto" runat="server" />
                        </Items>
                        <Toolbars>
                            <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                                <Items>
                                    <f:Button ID="btnDelete" Text="删除" OnClick="btnDelete_Click" runat="server" />
                                    <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                    <f:Button ID="btnSave" Text="保存" OnClick="btnSave_Click" runat="server" />
                                </Items>
                            </f:Toolbar>
                        </Toolbars>
                    </f:SimpleForm>
                </Items>
            </f:Panel>
            <f:Menu ID="Menu1" runat="server">
                <Items>
                    <f:MenuButton ID="btnMenuEdit" Text="编辑" OnClick="btnMenuEdit_Click" runat="server" />
                    <f:MenuButton ID="btnMenuDelete" Text="删除" OnClick="btnMenuDelete_Click" runat="server" />
                </Items>
            </f:Menu>
            <f:Window ID="Window1" Title="" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Top" IsModal="true" Width="1000px" Height="600px" runat="server" />
            <f:Window ID="Window2" Title="" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Top" IsModal="true" Width="1000px" Height="600px" runat="server" />
        <script type="text/javascript">
            // After a save or delete the page asks for a fresh form; the server has already emptied it.
            function onNewButtonClick() {
            }
        </script>
    </form>
</body>
</html>
