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
                                <f:TextBox ID="txtProjectName" Label="项目名称" runat="server" />
                            </Items>
                        </f:FormRow>
                        <f:FormRow runat="server">
                            <Items>
                                <f:TextBox ID="txtWeldRepairCardCode" Label="返修工艺卡编号" runat="server" />
                            </Items>
                        </f:FormRow>
                        <f:FormRow runat="server">
                            <Items>
                                <f:TextBox ID="txtISO_IsoNo" Label="单线图号" runat="server" />
                            </Items>
                        </f:FormRow>
                        <f:FormRow runat="server">
                            <Items>
                                <f:TextBox ID="txtCHT_RepairLocation" Label="返修部位" runat="server" />
                            </Items>
                        </f:FormRow>
                        <f:FormRow runat="server">
                            <Items>
                                <f:TextBox ID="txtJOT_JointNo" Label="焊口号" runat="server" />
                            </Items>
                        </f:FormRow>
                        <f:FormRow runat="server">
                            <Items>
                                <f:TextBox ID="txtWED_Code" Label="焊工号" runat="server" />
                            </Items>
                        </f:FormRow>
                        <f:FormRow runat="server">
                            <Items>
                                <f:TextBox ID="txtSTE_Name" Label="材质" runat="server" />
                            </Items>
                        </f:FormRow>
                        <f:FormRow runat="server">
                            <Items>
                                <f:TextBox ID="txtRepairPart" Label="返修部位" runat="server" />
                            </Items>
                        </f:FormRow>
                        <f:FormRow runat="server">
                            <Items>
                                <f:TextBox ID="txtJOT_JointDesc" Label="焊口规格" runat="server" />
                            </Items>
                        </f:FormRow>
                        <f:FormRow runat="server">
                            <Items>
                                <f:TextBox ID="txtRepairLength" Label="返修长度" runat="server" />
                            </Items>
                        </f:FormRow>
                        <f:FormRow runat="server">
                            <Items>
                                <f:TextBox ID="txtWeldingProcedureCode" Label="焊评编号" runat="server" />
                            </Items>
                        </f:FormRow>
                        <f:FormRow runat="server">
                            <Items>
                                <f:TextBox ID="txtRepairNum" Label="返修次数" runat="server" />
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
                                        <f:Label ID="Label1" Label="焊材牌号" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:Label ID="Label2" Label="规格" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:Label ID="Label3" Label="烘干规范" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:Label ID="Label4" Label="烘干时间" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:Label ID="Label5" Label="用量" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtGrade1" Label="焊材牌号1" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtSpecifications1" Label="规格1" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtBakingSpecifications1" Label="烘干规范1" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtTime1" Label="烘干时间1" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtDosage1" Label="用量1" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtGrade2" Label="焊材牌号2" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtSpecifications2" Label="规格2" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtBakingSpecifications2" Label="烘干规范2" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtTime2" Label="烘干时间2" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtDosage2" Label="用量2" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtGrade3" Label="焊材牌号3" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtSpecifications3" Label="规格3" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtBakingSpecifications3" Label="烘干规范3" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtTime3" Label="烘干时间3" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtDosage3" Label="用量3" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtGrade4" Label="焊材牌号4" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtSpecifications4" Label="规格4" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtBakingSpecifications4" Label="烘干规范4" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtTime4" Label="烘干时间4" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtDosage4" Label="用量4" runat="server" />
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
                                        <f:TextBox ID="txtRepairStep1" Label="返修步骤1" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtRepairStep2" Label="返修步骤2" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtRepairStep3" Label="返修步骤3" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtRepairStep4" Label="返修步骤4" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtRepairStep5" Label="返修步骤5" runat="server" />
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
                                        <f:DropDownList ID="drpJointImageId" Label="接头图片" OnSelectedIndexChanged="drpJointImageId_SelectedIndexChanged" AutoPostBack="true" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:Label ID="Label17" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:Label ID="Label6" Label="焊层" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:Label ID="Label7" Label="焊接方法" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:Label ID="Label8" Label="电源极性" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:Label ID="Label9" Label="焊材牌号" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:Label ID="Label10" Label="焊材直径" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:Label ID="Label11" Label="预热温度" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:Label ID="Label12" Label="层间温度" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:Label ID="Label13" Label="电流" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:Label ID="Label14" Label="电压" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:Label ID="Label15" Label="焊接速度" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:Label ID="Label16" Label="后热温度" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtLayer1" Label="焊层1" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtWeldMethod1" Label="焊接方法1" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtPowerPolarity1" Label="电源极性1" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtWeldGrade1" Label="焊材牌号1" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtDia1" Label="焊材直径1" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtPreTemp1" Label="预热温度1" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtLayerTemp1" Label="层间温度1" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtCurrent1" Label="电流1" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtVoltage1" Label="电压1" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtSpeed1" Label="焊接速度1" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtAfterTemp1" Label="后热温度1" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtLayer2" Label="焊层2" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtWeldMethod2" Label="焊接方法2" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtPowerPolarity2" Label="电源极性2" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtWeldGrade2" Label="焊材牌号2" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtDia2" Label="焊材直径2" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtPreTemp2" Label="预热温度2" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtLayerTemp2" Label="层间温度2" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtCurrent2" Label="电流2" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtVoltage2" Label="电压2" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtSpeed2" Label="焊接速度2" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtAfterTemp2" Label="后热温度2" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtLayer3" Label="焊层3" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtWeldMethod3" Label="焊接方法3" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtPowerPolarity3" Label="电源极性3" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtWeldGrade3" Label="焊材牌号3" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtDia3" Label="焊材直径3" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtPreTemp3" Label="预热温度3" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtLayerTemp3" Label="层间温度3" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtCurrent3" Label="电流3" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtVoltage3" Label="电压3" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtSpeed3" Label="焊接速度3" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtAfterTemp3" Label="后热温度3" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtLayer4" Label="焊层4" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtWeldMethod4" Label="焊接方法4" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtPowerPolarity4" Label="电源极性4" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtWeldGrade4" Label="焊材牌号4" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtDia4" Label="焊材直径4" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtPreTemp4" Label="预热温度4" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtLayerTemp4" Label="层间温度4" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtCurrent4" Label="电流4" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtVoltage4" Label="电压4" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtSpeed4" Label="焊接速度4" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtAfterTemp4" Label="后热温度4" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtLayer5" Label="焊层5" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtWeldMethod5" Label="焊接方法5" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtPowerPolarity5" Label="电源极性5" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtWeldGrade5" Label="焊材牌号5" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtDia5" Label="焊材直径5" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtPreTemp5" Label="预热温度5" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtLayerTemp5" Label="层间温度5" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtCurrent5" Label="电流5" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtVoltage5" Label="电压5" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtSpeed5" Label="焊接速度5" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtAfterTemp5" Label="后热温度5" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtLayer6" Label="焊层6" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtWeldMethod6" Label="焊接方法6" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtPowerPolarity6" Label="电源极性6" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtWeldGrade6" Label="焊材牌号6" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtDia6" Label="焊材直径6" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtPreTemp6" Label="预热温度6" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtLayerTemp6" Label="层间温度6" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtCurrent6" Label="电流6" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtVoltage6" Label="电压6" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtSpeed6" Label="焊接速度6" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtAfterTemp6" Label="后热温度6" runat="server" />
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
                                        <f:TextBox ID="txtCompileMan" Label="编制人" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:DatePicker ID="txtCompileDate" Label="编制日期" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:TextBox ID="txtExamineMan" Label="审核人" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:DatePicker ID="txtExamineDate" Label="审核日期" runat="server" />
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
