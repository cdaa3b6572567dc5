<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WeldRepairCardEdit.aspx.cs" Inherits="FineUIPro.Web.HJGL.WeldingManage.WeldRepairCardEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>WeldRepairCardEdit</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
            <Items>
                <f:Form ID="Form2" ShowBorder="false" ShowHeader="false" BodyPadding="5px" LabelWidth="110px" runat="server">
                    <Rows>
                        <f:FormRow runat="server">
                            <Items>
                                <f:TextBox ID="txtProjectName" Label="txtProjectName" runat="server" />
                            </Items>
                        </f:FormRow>
                        <f:FormRow runat="server">
                            <Items>
                                <f:TextBox ID="txtWeldRepairCardCode" Label="txtWeldRepairCardCode" runat="server" />
                            </Items>
                        </f:FormRow>
                        <f:FormRow runat="server">
                            <Items>
                                <f:TextBox ID="txtISO_IsoNo" Label="单线图号" runat="server" />
                            </Items>
                        </f:FormRow>
                        <f:FormRow runat="server">
                            <Items>
                                <f:TextBox ID="txtCHT_RepairLocation" Label="txtCHT_RepairLocation" runat="server" />
                            </Items>
                        </f:FormRow>
                        <f:FormRow runat="server">
                            <Items>
                                <f:TextBox ID="txtJOT_JointNo" Label="txtJOT_JointNo" runat="server" />
                            </Items>
                        </f:FormRow>
                        <f:FormRow runat="server">
                            <Items>
                                <f:TextBox ID="txtWED_Code" Label="txtWED_Code" runat="server" />
                            </Items>
                        </f:FormRow>
                        <f:FormRow runat="server">
                            <Items>
                                <f:TextBox ID="txtSTE_Name" Label="txtSTE_Name" runat="server" />
                            </Items>
                        </f:FormRow>
                        <f:FormRow runat="server">
                            <Items>
                                <f:TextBox ID="txtRepairPart" Label="txtRepairPart" runat="server" />
                            </Items>
                        </f:FormRow>
                        <f:FormRow runat="server">
                            <Items>
                                <f:TextBox ID="txtJOT_JointDesc" Label="txtJOT_JointDesc" runat="server" />
                            </Items>
                        </f:FormRow>
                        <f:FormRow runat="server">
                            <Items>
                                <f:TextBox ID="txtRepairLength" Label="txtRepairLength" runat="server" />
                            </Items>
                        </f:FormRow>
                        <f:FormRow runat="server">
                            <Items>
                                <f:TextBox ID="txtWeldingProcedureCode" Label="焊评编号" runat="server" />
                            </Items>
                        </f:FormRow>
                        <f:FormRow runat="server">
                            <Items>
                                <f:TextBox ID="txtRepairNum" Label="txtRepairNum" runat="server" />
                            </Items>
                        </f:FormRow>
                    </Rows>
                </f:Form>
                <f:Panel ID="GroupPanel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
                    <Items>
                        <f:Form ID="Form4" ShowBorder="false" ShowHeader="false" BodyPadding="5px" LabelWidth="110px" runat="server">
                            <Rows>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:Label ID="Label1" Label="Label1" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:Label ID="Label2" Label="Label2" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:Label ID="Label3" Label="Label3" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:Label ID="Label4" Label="Label4" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:Label ID="Label5" Label="Label5" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtGrade1" Label="txtGrade1" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtSpecifications1" Label="txtSpecifications1" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtBakingSpecifications1" Label="txtBakingSpecifications1" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtTime1" Label="txtTime1" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtDosage1" Label="txtDosage1" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtGrade2" Label="txtGrade2" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtSpecifications2" Label="txtSpecifications2" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtBakingSpecifications2" Label="txtBakingSpecifications2" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtTime2" Label="txtTime2" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtDosage2" Label="txtDosage2" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtGrade3" Label="txtGrade3" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtSpecifications3" Label="txtSpecifications3" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtBakingSpecifications3" Label="txtBakingSpecifications3" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtTime3" Label="txtTime3" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtDosage3" Label="txtDosage3" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtGrade4" Label="txtGrade4" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtSpecifications4" Label="txtSpecifications4" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtBakingSpecifications4" Label="txtBakingSpecifications4" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtTime4" Label="txtTime4" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtDosage4" Label="txtDosage4" runat="server" />
                                    </Items>
                                </f:FormRow>
                            </Rows>
                        </f:Form>
                    </Items>
                </f:Panel>
                <f:Panel ID="GroupPanel2" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
                    <Items>
                        <f:Form ID="Form3" ShowBorder="false" ShowHeader="false" BodyPadding="5px" LabelWidth="110px" runat="server">
                            <Rows>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtRepairStep1" Label="txtRepairStep1" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtRepairStep2" Label="txtRepairStep2" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtRepairStep3" Label="txtRepairStep3" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtRepairStep4" Label="txtRepairStep4" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtRepairStep5" Label="txtRepairStep5" runat="server" />
                                    </Items>
                                </f:FormRow>
                            </Rows>
                        </f:Form>
                    </Items>
                </f:Panel>
                <f:Panel ID="GroupPanel3" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
                    <Items>
                        <f:Form ID="Form5" ShowBorder="false" ShowHeader="false" BodyPadding="5px" LabelWidth="110px" runat="server">
                            <Rows>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:DropDownList ID="drpJointImageId" Label="drpJointImageId" OnSelectedIndexChanged="drpJointImageId_SelectedIndexChanged" AutoPostBack="true" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:Label ID="Label17" Label="Label17" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:Label ID="Label6" Label="Label6" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:Label ID="Label7" Label="Label7" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:Label ID="Label8" Label="Label8" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:Label ID="Label9" Label="Label9" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:Label ID="Label10" Label="Label10" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:Label ID="Label11" Label="Label11" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:Label ID="Label12" Label="Label12" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:Label ID="Label13" Label="Label13" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:Label ID="Label14" Label="Label14" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:Label ID="Label15" Label="Label15" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:Label ID="Label16" Label="Label16" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtLayer1" Label="txtLayer1" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtWeldMethod1" Label="txtWeldMethod1" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtPowerPolarity1" Label="txtPowerPolarity1" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtWeldGrade1" Label="txtWeldGrade1" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtDia1" Label="txtDia1" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtPreTemp1" Label="txtPreTemp1" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtLayerTemp1" Label="txtLayerTemp1" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtCurrent1" Label="txtCurrent1" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtVoltage1" Label="txtVoltage1" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtSpeed1" Label="txtSpeed1" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtAfterTemp1" Label="txtAfterTemp1" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtLayer2" Label="txtLayer2" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtWeldMethod2" Label="txtWeldMethod2" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtPowerPolarity2" Label="txtPowerPolarity2" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtWeldGrade2" Label="txtWeldGrade2" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtDia2" Label="txtDia2" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtPreTemp2" Label="txtPreTemp2" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtLayerTemp2" Label="txtLayerTemp2" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtCurrent2" Label="txtCurrent2" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtVoltage2" Label="txtVoltage2" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtSpeed2" Label="txtSpeed2" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtAfterTemp2" Label="txtAfterTemp2" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtLayer3" Label="txtLayer3" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtWeldMethod3" Label="txtWeldMethod3" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtPowerPolarity3" Label="txtPowerPolarity3" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtWeldGrade3" Label="txtWeldGrade3" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtDia3" Label="txtDia3" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtPreTemp3" Label="txtPreTemp3" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtLayerTemp3" Label="txtLayerTemp3" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtCurrent3" Label="txtCurrent3" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtVoltage3" Label="txtVoltage3" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtSpeed3" Label="txtSpeed3" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtAfterTemp3" Label="txtAfterTemp3" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtLayer4" Label="txtLayer4" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtWeldMethod4" Label="txtWeldMethod4" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtPowerPolarity4" Label="txtPowerPolarity4" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtWeldGrade4" Label="txtWeldGrade4" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtDia4" Label="txtDia4" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtPreTemp4" Label="txtPreTemp4" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtLayerTemp4" Label="txtLayerTemp4" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtCurrent4" Label="txtCurrent4" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtVoltage4" Label="txtVoltage4" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtSpeed4" Label="txtSpeed4" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtAfterTemp4" Label="txtAfterTemp4" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtLayer5" Label="txtLayer5" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtWeldMethod5" Label="txtWeldMethod5" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtPowerPolarity5" Label="txtPowerPolarity5" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtWeldGrade5" Label="txtWeldGrade5" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtDia5" Label="txtDia5" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtPreTemp5" Label="txtPreTemp5" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtLayerTemp5" Label="txtLayerTemp5" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtCurrent5" Label="txtCurrent5" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtVoltage5" Label="txtVoltage5" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtSpeed5" Label="txtSpeed5" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtAfterTemp5" Label="txtAfterTemp5" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtLayer6" Label="txtLayer6" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtWeldMethod6" Label="txtWeldMethod6" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtPowerPolarity6" Label="txtPowerPolarity6" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtWeldGrade6" Label="txtWeldGrade6" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtDia6" Label="txtDia6" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtPreTemp6" Label="txtPreTemp6" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtLayerTemp6" Label="txtLayerTemp6" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtCurrent6" Label="txtCurrent6" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtVoltage6" Label="txtVoltage6" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtSpeed6" Label="txtSpeed6" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtAfterTemp6" Label="txtAfterTemp6" runat="server" />
                                    </Items>
                                </f:FormRow>
                            </Rows>
                        </f:Form>
                        <f:Form ID="Form6" ShowBorder="false" ShowHeader="false" BodyPadding="5px" LabelWidth="110px" runat="server">
                            <Toolbars>
                                <f:Toolbar ID="Toolbar2" Position="Bottom" runat="server">
                                    <Items>
                                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                        <f:Button ID="btnSave" Text="保存" OnClick="btnSave_Click" runat="server" />
                                    </Items>
                                </f:Toolbar>
                            </Toolbars>
                            <Rows>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtCompileMan" Label="txtCompileMan" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:DatePicker ID="txtCompileDate" Label="txtCompileDate" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtExamineMan" Label="txtExamineMan" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:DatePicker ID="txtExamineDate" Label="txtExamineDate" runat="server" />
                                    </Items>
                                </f:FormRow>
                            </Rows>
                        </f:Form>
                    </Items>
                </f:Panel>
            </Items>
        </f:Panel>
    </form>
</body>
</html>
