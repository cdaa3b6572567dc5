<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ShowProduceReport.aspx.cs" Inherits="FineUIPro.Web.HJGL.WeldingManage.ShowProduceReport" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>ShowProduceReport</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                    <Items>
                        <f:Label ID="labWWI" runat="server" />
                        <f:Button ID="btnSave" Text="保存" OnClick="btnSave_Click" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
            <Items>
                <f:ContentPanel ID="ContentPanel1" ShowBorder="false" ShowHeader="false" runat="server">
                    <table id="Table1" runat="server"><tr><td>
                    <f:DropDownList ID="drpImage" Label="图片" OnSelectedIndexChanged="drpImage_SelectedIndexChanged" AutoPostBack="true" runat="server" />
                    <asp:Label ID="Label7" runat="server" />
                    <asp:Label ID="Label2" runat="server" />
                    <asp:TextBox ID="txtProcedureCode" runat="server" />
                    <f:Image ID="imgURL" runat="server" />
                    <f:DatePicker ID="txtProcedureDate" Label="评定日期" runat="server" />
                    <asp:Label ID="Label5" runat="server" />
                    <asp:TextBox ID="txtWeldedJoints" runat="server" />
                    <asp:Label ID="Label6" runat="server" />
                    <asp:TextBox ID="txtGrooveForm" runat="server" />
                    <asp:Label ID="Label8" runat="server" />
                    <asp:Label ID="Label34" runat="server" />
                    <asp:TextBox ID="txtMaterialCode" runat="server" />
                    <asp:Label ID="Label35" runat="server" />
                    <asp:TextBox ID="txtMaterialStandard" runat="server" />
                    <asp:Label ID="Label36" runat="server" />
                    <asp:TextBox ID="txtThicknessRange" runat="server" />
                    <asp:Label ID="Label9" runat="server" />
                    <asp:Label ID="Label10" runat="server" />
                    <asp:TextBox ID="txtMaterialType" runat="server" />
                    <asp:Label ID="Label11" runat="server" />
                    <asp:TextBox ID="txtMaterialSpecification" runat="server" />
                    <asp:Label ID="Label37" runat="server" />
                    <asp:TextBox ID="txtMaterialModel" runat="server" />
                    <asp:Label ID="Label16" runat="server" />
                    <asp:Label ID="Label17" runat="server" />
                    <asp:Label ID="Label18" runat="server" />
                    <asp:TextBox ID="txtWeldingPosition" runat="server" />
                    <asp:Label ID="Label19" runat="server" />
                    <asp:TextBox ID="txtHotTemperatures" runat="server" />
                    <asp:Label ID="Label62" runat="server" />
                    <asp:TextBox ID="txtHoldingDate" runat="server" />
                    <asp:Label ID="Label24" runat="server" />
                    <asp:Label ID="Label1" runat="server" />
                    <asp:Label ID="Label26" runat="server" />
                    <asp:TextBox ID="txtPreheatingTemperature" runat="server" />
                    <asp:Label ID="Label38" runat="server" />
                    <asp:TextBox ID="txtGasComponent" runat="server" />
                    <asp:Label ID="Label55" runat="server" />
                    <asp:TextBox ID="txtHeatingMode" runat="server" />
                    <asp:Label ID="Label39" runat="server" />
                    <asp:TextBox ID="txtGasFlow" runat="server" />
                    <asp:Label ID="Label40" runat="server" />
                    <asp:Label ID="Label41" runat="server" />
                    <asp:TextBox ID="txtPolarDiameter" runat="server" />
                    <asp:Label ID="Label42" runat="server" />
                    <asp:TextBox ID="txtNozzleDiameter" runat="server" />
                    <asp:Label ID="Label43" runat="server" />
                    <asp:Label ID="Label44" runat="server" />
                    <asp:Label ID="Label45" runat="server" />
                    <asp:Label ID="Label51" runat="server" />
                    <asp:Label ID="Label54" runat="server" />
                    <asp:Label ID="Label48" runat="server" />
                    <asp:Label ID="Label49" runat="server" />
                    <asp:Label ID="Label50" runat="server" />
                    <asp:Label ID="Label52" runat="server" />
                    <asp:Label ID="Label53" runat="server" />
                    <asp:Label ID="Label46" runat="server" />
                    <asp:Label ID="Label47" runat="server" />
                    <asp:TextBox ID="txtWeldLayer" runat="server" />
                    <asp:TextBox ID="txtWeldMethod" runat="server" />
                    <asp:TextBox ID="txtCardNum" runat="server" />
                    <asp:TextBox ID="txtDiameter" runat="server" />
                    <asp:TextBox ID="txtPolarity" runat="server" />
                    <asp:TextBox ID="txtElectricCurrent" runat="server" />
                    <asp:TextBox ID="txtVoltage" runat="server" />
                    <asp:TextBox ID="txtSpeed" runat="server" />
                    <asp:TextBox ID="txtLineCapacity" runat="server" />
                    <asp:Label ID="Label56" runat="server" />
                    <asp:Label ID="Label57" runat="server" />
                    <asp:TextBox ID="txtTestingRT" runat="server" />
                    <asp:Label ID="Label58" runat="server" />
                    <asp:TextBox ID="txtTestingUT" runat="server" />
                    <asp:Label ID="Label59" runat="server" />
                    <asp:TextBox ID="txtTestingMT" runat="server" />
                    <asp:Label ID="Label60" runat="server" />
                    <asp:TextBox ID="txtTestingPT" runat="server" />
                    <asp:Label ID="Label61" runat="server" />
                    <asp:TextBox ID="txtTestingOther" runat="server" />
                    <asp:Label ID="Label63" runat="server" />
                    <asp:TextBox ID="txtTechnicalMeasures" runat="server" />
                    <asp:Label ID="Label64" runat="server" />
                    <asp:TextBox ID="txtDescription" runat="server" />
                    </td></tr></table>
                </f:ContentPanel>
            </Items>
        </f:Panel>
    </form>
</body>
</html>
