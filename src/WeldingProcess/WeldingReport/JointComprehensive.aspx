<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="JointComprehensive.aspx.cs" Inherits="FineUIPro.Web.WeldingProcess.WeldingReport.JointComprehensive" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>JointComprehensive</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:Grid ID="Grid1" runat="server" ShowHeader="true" Title="JointComprehensive" AllowPaging="true" PageSize="15" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowSorting="true" AllowCellEditing="true" ClicksToEdit="1" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort">
                    <Columns>
                        <f:RowNumberField />
                    </Columns>
                </f:Grid>
                <f:DropDownList ID="drpWorkAreaId" runat="server" Label="WorkAreaId" />
                <f:TextBox ID="txtPipelineCode" runat="server" Label="PipelineCode" />
                <f:Button ID="BtnAnalyse" runat="server" Text="BtnAnalyse" OnClick="BtnAnalyse_Click" />
                <f:Button ID="btnOut" runat="server" Text="Out" OnClick="btnOut_Click" />
                <f:DropDownList ID="ddlPageSize" runat="server" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" AutoPostBack="true">
                    <f:ListItem Text="10" Value="10" />
                    <f:ListItem Text="15" Value="15" />
                    <f:ListItem Text="20" Value="20" />
                    <f:ListItem Text="50" Value="50" />
                </f:DropDownList>
            </Items>
        </f:Panel>
        <asp:Label ID="labNumber" runat="server" />
        <asp:Label ID="lblIsHotProess" runat="server" />
        <asp:Label ID="lblif_dk" runat="server" />
    </form>
</body>
</html>
