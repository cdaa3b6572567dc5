<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="StockMove.aspx.cs" Inherits="FineUIPro.Web.WeldMat.Stock.StockMove" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>StockMove</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
            <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox" BodyPadding="5px" >
                <Items>
                    <f:Panel ID="panelCenterRegion" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox" BodyPadding="5px" >
                        <Toolbars>
                            <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                                <Items>
                                    <f:Button ID="btnSave" Text="保存" OnClick="btnSave_Click" runat="server" />
                                    <f:Button ID="btnClose" Text="关闭" EnablePostBack="false" runat="server" />
                                </Items>
                            </f:Toolbar>
                        </Toolbars>
                        <Items>
                            <f:Form ID="Form2" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="10px" LabelWidth="120px" LabelAlign="Right" >
                                <Items>
                                    <f:DropDownList ID="drpUnitStoreOut" Label="移出仓库" runat="server" />
                                    <f:DropDownList ID="drpUnitStoreIn" Label="移入仓库" runat="server" />
                                    <f:DropDownList ID="drpMoveInMan" Label="移入人" runat="server" />
                                    <f:DatePicker ID="txtMoveInDate" Label="移库日期" runat="server" />
                                    <f:RadioButtonList ID="rdIsAll" Label="全部" AutoPostBack="true" OnSelectedIndexChanged="rdIsAll_SelectedIndexChanged" runat="server">
                                        <f:RadioItem Text="全部移库" Value="1" Selected="true" />
                                        <f:RadioItem Text="部分移库" Value="0" />
                                    </f:RadioButtonList>
                                </Items>
                            </f:Form>
                            <f:Grid ID="Grid1" runat="server" Hidden="true" ShowHeader="false" ShowBorder="true" BoxFlex="1" DataKeyNames="StockInId" DataIDField="StockInId" EnableCheckBoxSelect="true" EnableMultiSelect="true" >
                                <Columns>
                                    <f:RowNumberField />
                                    <f:RenderField ColumnID="WeldCode" DataField="WeldCode" HeaderText="焊材编号" Width="110px" />
                                    <f:RenderField ColumnID="WeldName" DataField="WeldName" HeaderText="焊材名称" Width="110px" />
                                    <f:RenderField ColumnID="WeldSpec" DataField="WeldSpec" HeaderText="规格" Width="110px" />
                                    <f:RenderField ColumnID="Warrantybook" DataField="Warrantybook" HeaderText="质保书编号" Width="110px" />
                                    <f:RenderField ColumnID="WeldTypeName" DataField="WeldTypeName" HeaderText="焊材类型" Width="110px" />
                                    <f:RenderField ColumnID="WeldUnit" DataField="WeldUnit" HeaderText="单位" Width="110px" />
                                </Columns>
                            </f:Grid>
                        </Items>
                    </f:Panel>
                </Items>
            </f:Panel>
    </form>
</body>
</html>
