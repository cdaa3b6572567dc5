<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WeldingProcessCardEdit.aspx.cs" Inherits="FineUIPro.Web.HJGL.WeldingManage.WeldingProcessCardEdit" %>
<%@ Register Src="~/Controls/AuditFlowControl.ascx" TagName="AuditFlowControl" TagPrefix="uc1" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>WeldingProcessCardEdit</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="ContentPanel1" runat="server" />
        <f:ContentPanel ID="ContentPanel1" ShowBorder="false" ShowHeader="false" runat="server">
            <div id="div" runat="server">
            <table id="Table1" runat="server"><tr><td>
            </td></tr></table>
            <table id="Table2" runat="server"><tr><td>
            <asp:Image ID="imgPhoto0" runat="server" />
            <asp:Label ID="lblProjectName" runat="server" />
            <asp:TextBox ID="txtMajor" runat="server" />
            <asp:TextBox ID="txtWeldingProcessCardCode" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" ControlToValidate="txtWeldingProcessCardCode" ErrorMessage="*" runat="server" />
            <asp:TextBox ID="txtWeldingProcedureCode" runat="server" />
            <asp:DropDownList ID="drpWeldMethod" runat="server" />
            <asp:TextBox ID="txtWeldingPosition" runat="server" />
            <asp:DropDownList ID="drpJointImageId" OnSelectedIndexChanged="drpJointImageId_SelectedIndexChanged" AutoPostBack="true" runat="server" />
            <asp:TextBox ID="txtBaseGrade" runat="server" />
            <asp:TextBox ID="txtBaseSpecifications" runat="server" />
            <asp:TextBox ID="txtBaseWeldThickness" runat="server" />
            <asp:Image ID="imgPhoto" runat="server" />
            <asp:TextBox ID="txtMaterialGrade1" runat="server" />
            <asp:TextBox ID="txtMaterialSpecifications1" runat="server" />
            <asp:TextBox ID="txtMaterialBakingSpecifications1" runat="server" />
            <asp:TextBox ID="txtMaterialGrade2" runat="server" />
            <asp:TextBox ID="txtMaterialSpecifications2" runat="server" />
            <asp:TextBox ID="txtMaterialBakingSpecifications2" runat="server" />
            <asp:TextBox ID="txtJointForm" runat="server" />
            <asp:TextBox ID="txtBluntEdge" runat="server" />
            <asp:TextBox ID="txtGrooveAngle" runat="server" />
            <asp:TextBox ID="txtGroupPairGap" runat="server" />
            <asp:TextBox ID="txtHeatingTemperature" runat="server" />
            <asp:TextBox ID="txtHeatingRate" runat="server" />
            <asp:TextBox ID="txtGrooveProcessing" runat="server" />
            <asp:TextBox ID="txtSurfaceCleaning" runat="server" />
            <asp:TextBox ID="txtHoldTime" runat="server" />
            <asp:TextBox ID="txtCoolRate" runat="server" />
            <asp:TextBox ID="txtPreheatTemperature" runat="server" />
            <asp:TextBox ID="txtInterlayerTemperature" runat="server" />
            <asp:TextBox ID="txtGasPositiveType" runat="server" />
            <asp:TextBox ID="txtGasPositiveFlow" runat="server" />
            <asp:TextBox ID="txtGasBackType" runat="server" />
            <asp:TextBox ID="txtCurrentType" runat="server" />
            <asp:TextBox ID="txtPolarity1" runat="server" />
            <asp:TextBox ID="txtPolarity2" runat="server" />
            <asp:TextBox ID="txtTungstenType" runat="server" />
            <asp:TextBox ID="txtTungstenSpecifications" runat="server" />
            <asp:TextBox ID="txtGasBackFlow" runat="server" />
            <asp:TextBox ID="txtLayer1" runat="server" />
            <asp:TextBox ID="txtWeldMethod1" runat="server" />
            <asp:TextBox ID="txtWeldGrade1" runat="server" />
            <asp:TextBox ID="txtWeldSpecifications1" runat="server" />
            <asp:TextBox ID="txtWeldCurrent1" runat="server" />
            <asp:TextBox ID="txtWeldVoltage1" runat="server" />
            <asp:TextBox ID="txtWeldSpeed1" runat="server" />
            <asp:TextBox ID="txtRemark1" runat="server" />
            <asp:TextBox ID="txtLayer2" runat="server" />
            <asp:TextBox ID="txtWeldMethod2" runat="server" />
            <asp:TextBox ID="txtWeldGrade2" runat="server" />
            <asp:TextBox ID="txtWeldSpecifications2" runat="server" />
            <asp:TextBox ID="txtWeldCurrent2" runat="server" />
            <asp:TextBox ID="txtWeldVoltage2" runat="server" />
            <asp:TextBox ID="txtWeldSpeed2" runat="server" />
            <asp:TextBox ID="txtRemark2" runat="server" />
            <asp:TextBox ID="txtLayer3" runat="server" />
            <asp:TextBox ID="txtWeldMethod3" runat="server" />
            <asp:TextBox ID="txtWeldGrade3" runat="server" />
            <asp:TextBox ID="txtWeldSpecifications3" runat="server" />
            <asp:TextBox ID="txtWeldCurrent3" runat="server" />
            <asp:TextBox ID="txtWeldVoltage3" runat="server" />
            <asp:TextBox ID="txtWeldSpeed3" runat="server" />
            <asp:TextBox ID="txtRemark3" runat="server" />
            <asp:TextBox ID="txtLayer4" runat="server" />
            <asp:TextBox ID="txtWeldMethod4" runat="server" />
            <asp:TextBox ID="txtWeldGrade4" runat="server" />
            <asp:TextBox ID="txtWeldSpecifications4" runat="server" />
            <asp:TextBox ID="txtWeldCurrent4" runat="server" />
            <asp:TextBox ID="txtWeldVoltage4" runat="server" />
            <asp:TextBox ID="txtWeldSpeed4" runat="server" />
            <asp:TextBox ID="txtRemark4" runat="server" />
            <asp:TextBox ID="txtLayer5" runat="server" />
            <asp:TextBox ID="txtWeldMethod5" runat="server" />
            <asp:TextBox ID="txtWeldGrade5" runat="server" />
            <asp:TextBox ID="txtWeldSpecifications5" runat="server" />
            <asp:TextBox ID="txtWeldCurrent5" runat="server" />
            <asp:TextBox ID="txtWeldVoltage5" runat="server" />
            <asp:TextBox ID="txtWeldSpeed5" runat="server" />
            <asp:TextBox ID="txtRemark5" runat="server" />
            <asp:TextBox ID="txtLayer6" runat="server" />
            <asp:TextBox ID="txtWeldMethod6" runat="server" />
            <asp:TextBox ID="txtWeldGrade6" runat="server" />
            <asp:TextBox ID="txtWeldSpecifications6" runat="server" />
            <asp:TextBox ID="txtWeldCurrent6" runat="server" />
            <asp:TextBox ID="txtWeldVoltage6" runat="server" />
            <asp:TextBox ID="txtWeldSpeed6" runat="server" />
            <asp:TextBox ID="txtRemark6" runat="server" />
            </td></tr><tr id="Tr1" runat="server"><td>
            <asp:TextBox ID="txtCompileMan" runat="server" />
            <asp:TextBox ID="txtExamineMan" runat="server" />
            <asp:TextBox ID="txtApprovalMan" runat="server" />
            </td></tr><tr id="Tr2" runat="server"><td>
            <asp:TextBox ID="txtCompileDate" runat="server" />
            <asp:TextBox ID="txtExamineDate" runat="server" />
            <asp:TextBox ID="txtApprovalDate" runat="server" />
            </td></tr></table>
            </div>
            <f:Form ID="formAudit" ShowBorder="false" ShowHeader="false" BodyPadding="5px" LabelWidth="110px" runat="server">
            <Rows>
            </Rows>
            </f:Form>
            <f:ContentPanel ID="ContentPanel2" ShowBorder="false" ShowHeader="false" runat="server">
            <Toolbars>
            <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
            <Items>
            <f:Button ID="btnSave" Text="保存" OnClick="btnSave_Click" runat="server" />
            <f:Button ID="btnSubmit" Text="提交" OnClick="btnSubmit_Click" runat="server" />
            </Items>
            </f:Toolbar>
            </Toolbars>
                        <uc1:AuditFlowControl ID="ctlAuditFlow" runat="server" />
            
            </f:ContentPanel>
        </f:ContentPanel>
    </form>
</body>
</html>
