<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WelderOKRateStatisticsEdit.aspx.cs" Inherits="FineUIPro.Web.Welder.WelderOKRateStatisticsEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>焊工合格率</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="SimpleForm1" runat="server" />
        <f:Form ID="SimpleForm1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="10px" LabelWidth="140px" LabelAlign="Right">
            <Items>
                <f:Label ID="lbWedlerName" Label="焊工姓名" runat="server" />
                <f:Label ID="lbWedlerCode" Label="焊工代号" runat="server" />
                <f:NumberBox ID="numTotalFilmNum" Label="拍片总数" NoDecimal="true" NoNegative="true" runat="server" />
                <f:NumberBox ID="numOneToatalFilmNum" Label="一次拍片总数" NoDecimal="true" NoNegative="true" AutoPostBack="true" OnTextChanged="OnBlur_Click" runat="server" />
                <f:NumberBox ID="numOnePassFilmNum" Label="一次合格片数" NoDecimal="true" NoNegative="true" AutoPostBack="true" OnTextChanged="OnBlur_Click" runat="server" />
                <f:NumberBox ID="numOneRepairFilmNum" Label="一次返修片数" NoDecimal="true" NoNegative="true" runat="server" />
                <f:NumberBox ID="numTwoRepairFilmNum" Label="二次返修片数" NoDecimal="true" NoNegative="true" runat="server" />
                <f:NumberBox ID="numThreeRepairFilmNum" Label="三次返修片数" NoDecimal="true" NoNegative="true" runat="server" />
                <f:NumberBox ID="numCRepairFilmNum" Label="C返修片数" NoDecimal="true" NoNegative="true" runat="server" />
                <f:NumberBox ID="numNoRepairFilmNum" Label="未返修片数" NoDecimal="true" NoNegative="true" runat="server" />
                <f:NumberBox ID="numKPassFilmNum" Label="K合格片数" NoDecimal="true" NoNegative="true" runat="server" />
                <f:NumberBox ID="numRMaterialFilmNum" Label="R材料片数" NoDecimal="true" NoNegative="true" runat="server" />
                <f:NumberBox ID="numOKRate" Label="合格率(%)" DecimalPrecision="2" runat="server" />
                <f:TextBox ID="txtRemark" Label="备注" runat="server" />
            </Items>
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Bottom" runat="server">
                    <Items>
                        <f:Label ID="lbTemp" runat="server" />
                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                        <f:Button ID="btnSave" Text="保存" Icon="SystemSave" OnClick="btnSave_Click" runat="server" />
                        <f:Button ID="btnClose" Text="关闭" Icon="SystemClose" EnablePostBack="false" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
        </f:Form>
    </form>
</body>
</html>
