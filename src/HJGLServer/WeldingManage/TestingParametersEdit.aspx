<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TestingParametersEdit.aspx.cs" Inherits="FineUIPro.Web.HJGLServer.WeldingManage.TestingParametersEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>检测工艺参数</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Form2" runat="server" />
        <f:Form ID="Form2" ShowBorder="false" ShowHeader="false" BodyPadding="10px" LabelWidth="110px" LabelAlign="Right" runat="server">
            <Rows>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtWeldSpecification" Label="焊口规格" Required="true" ShowRedStar="true" MaxLength="50" runat="server" />
                        <f:DropDownList ID="drpSTE_ID" Label="材质" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtTestingTime" Label="检测时机" runat="server" />
                        <f:DropDownList ID="drpIsHot" Label="是否热处理" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtImageQualityModel" Label="像质计型号" runat="server" />
                        <f:TextBox ID="txtWireDiameterCode" Label="线径编号" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DropDownList ID="drpTestingEquipment" Label="检测设备" runat="server" />
                        <f:TextBox ID="txtFilmModel" Label="胶片型号" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtIntensifyingWay" Label="增感方式" runat="server" />
                        <f:TextBox ID="txtTubeVoltage" Label="管电压" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtSourceActivity" Label="源活度" runat="server" />
                        <f:TextBox ID="txtExposureTime" Label="曝光时间" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtTransilluminationMode" Label="透照方式" runat="server" />
                        <f:TextBox ID="txtFocalLength" Label="焦距" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:NumberBox ID="txtTransilluminationNum" Label="透照次数" NoDecimal="true" NoNegative="true" runat="server" />
                        <f:NumberBox ID="txtEffectiveLength" Label="有效长度" NoDecimal="false" runat="server" />
                    </Items>
                </f:FormRow>
            </Rows>
            <Toolbars>
                <f:Toolbar ID="Toolbar2" Position="Bottom" runat="server">
                    <Items>
                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                        <f:Button ID="btnSave" Text="保存" Icon="SystemSave" ValidateForms="Form2" OnClick="btnSave_Click" runat="server" />
                        <f:Button ID="btnClose" Text="关闭" Icon="SystemClose" EnablePostBack="false" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
        </f:Form>
    </form>
</body>
</html>
