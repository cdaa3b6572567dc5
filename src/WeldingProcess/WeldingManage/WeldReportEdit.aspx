<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WeldReportEdit.aspx.cs" Inherits="FineUIPro.Web.WeldingProcess.WeldingManage.WeldReportEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>WeldReportEdit</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:HiddenField ID="hdItemsString" runat="server" />
                <f:HiddenField ID="hdTablerId" runat="server" />
                <f:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
                <f:Form ID="SimpleForm1" runat="server" ShowHeader="false"><Rows></Rows></f:Form>
                <f:TextBox ID="txtWeldingDailyCode" runat="server" Label="WeldingDailyCode" />
                <f:DropDownList ID="drpUnit" runat="server" Label="Unit" OnSelectedIndexChanged="drpUnit_SelectedIndexChanged" AutoPostBack="true" />
                <f:DropDownList ID="drpInstallation" runat="server" Label="Installation" />
                <f:DatePicker ID="txtWeldingDate" runat="server" Label="WeldingDate" />
                <f:TextBox ID="txtTabler" runat="server" Label="Tabler" />
                <f:DatePicker ID="txtTableDate" runat="server" Label="TableDate" />
                <f:TextBox ID="txtRemark" runat="server" Label="Remark" />
                <f:Label ID="lbAmount" runat="server" Label="Amount" />
                <f:Grid ID="Grid1" runat="server" ShowHeader="true" Title="WeldReportEdit" AllowPaging="true" PageSize="15" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowSorting="true" AllowCellEditing="true" ClicksToEdit="1" OnSort="Grid1_Sort">
                    <Columns>
                        <f:RowNumberField />
                    </Columns>
                </f:Grid>
                <f:Button ID="ckSelect" runat="server" Text="ckSelect" OnClick="ckSelect_Click" />
                <f:DropDownList ID="drpJointAttribute" runat="server" Label="JointAttribute" />
                <f:DropDownList ID="drpWeldingLocation" runat="server" Label="WeldingLocation" />
                <f:NumberBox ID="txtSize" runat="server" Label="Size" />
                <f:NumberBox ID="txtDia" runat="server" Label="Dia" />
                <f:NumberBox ID="txtThickness" runat="server" Label="Thickness" />
                <f:DropDownList ID="drpWeldingMethod" runat="server" Label="WeldingMethod" />
            </Items>
        </f:Panel>
        <f:Window ID="Window1" runat="server" Hidden="true" IsModal="true" Target="Parent" EnableIFrame="true" Width="900px" Height="600px" OnClose="Window1_Close" />
        <f:Menu ID="Menu1" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuDelete" runat="server" Text="MenuDelete" EnablePostBack="true" OnClick="btnMenuDelete_Click" />
            </Items>
        </f:Menu>
    </form>
</body>
</html>
