<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DesignInput.aspx.cs" Inherits="FineUIPro.Web.Design.DesignInput" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>DesignInput</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px" AutoScroll="true">
            <Items>
                <f:Panel ID="panelTopRegion" runat="server" ShowHeader="false" ShowBorder="false" MarginBottom="5px"><Items>
                <f:Grid ID="Grid1" runat="server" Title="Projects" ShowHeader="true" ShowBorder="true" EnableCheckBoxSelect="true" DataKeyNames="EProjectId" DataIDField="EProjectId" EnableRowSelectEvent="true" OnRowSelect="Grid1_RowSelect" EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid1_RowDoubleClick" AllowPaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange" AllowSorting="true" OnSort="Grid1_Sort" OnFilterChange="Grid1_FilterChange">
                    <Toolbars><f:Toolbar ID="Toolbar2" Position="Top" runat="server"><Items>
                        <f:DropDownList ID="drpJobType" Label="Job Type" runat="server" AutoPostBack="true" OnSelectedIndexChanged="drpJobType_SelectedIndexChanged" />
                        <f:DropDownList ID="drpJobStatus" Label="Job Status" runat="server" />
                        <f:TextBox ID="txtJobNO" Label="Job No" runat="server" />
                        <f:Button ID="btnSearch" Text="Search" runat="server" OnClick="btnSearch_Click" />
                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                        <f:Button ID="btnMatrix" Text="Matrix" runat="server" OnClick="btnMatrix_Click" />
                        <f:Button ID="txnOther" Text="Other" runat="server" OnClick="btnOther_Click" />
                        <f:HiddenField ID="hdDesignInputId" runat="server" />
                        <f:DropDownList ID="DropDownList1" Hidden="true" runat="server" />
                        <f:DropDownList ID="DropDownList2" Hidden="true" runat="server" />
                        <f:DropDownList ID="DropDownList3" Hidden="true" runat="server" />
                        <f:DropDownList ID="DropDownList4" Hidden="true" runat="server" />
                    </Items></f:Toolbar></Toolbars>
                <Columns>
                <f:RenderField ColumnID="ProjectControl_JobNo" DataField="ProjectControl_JobNo" HeaderText="Job No" Width="110px" />
                <f:RenderField ColumnID="ProjectControl_JobType" DataField="ProjectControl_JobType" HeaderText="Job Type" Width="110px" />
                <f:RenderField ColumnID="ProjectControl_JobStatus" DataField="ProjectControl_JobStatus" HeaderText="Job Status" Width="110px" />
                <f:RenderField ColumnID="ProjectControl_JobTitle" DataField="ProjectControl_JobTitle" HeaderText="Job Title" Width="240px" />
                <f:RenderField ColumnID="ProjectControl_BUCode" DataField="ProjectControl_BUCode" HeaderText="BU Code" Width="90px" />
                <f:CheckBoxField ColumnID="DesignInputCompleted" DataField="DesignInputCompleted" HeaderText="Completed" RenderAsStaticField="true" Width="90px" />
                </Columns>
                    <PageItems>
                        <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                        <f:ToolbarText ID="ToolbarText1" runat="server" />
                        <f:DropDownList ID="ddlPageSize" AutoPostBack="true" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" runat="server"><f:ListItem Text="15" Value="15" /><f:ListItem Text="50" Value="50" /></f:DropDownList>
                    </PageItems>
                </f:Grid>
                </Items></f:Panel>
                <f:Panel ID="panelBottomRegion" runat="server" ShowHeader="false" ShowBorder="false"><Items>
                <f:TabStrip ID="TabStrip1" runat="server" ShowBorder="true"><Tabs>
                <f:Tab ID="TabDesignInput" Title="Design Input" runat="server"><Items>
                <f:Grid ID="Grid2" runat="server" ShowHeader="false" ShowBorder="true" EnableCheckBoxSelect="true" DataKeyNames="DesignInputId,DesignRectId" DataIDField="DesignInputId" OnFilterChange="Grid2_FilterChange">
                    <Toolbars><f:Toolbar ID="Toolbar1" Position="Top" runat="server"><Items>
                        <f:TextBox ID="txtDesignInputName" Label="Design Input Name" runat="server" />
                        <f:TextBox ID="txtIssuedDiscipline" Label="Issued Discipline" runat="server" />
                        <f:TextBox ID="txtReceivedDiscipline" Label="Received Discipline" runat="server" />
                        <f:Button ID="btnFind" Text="Find" runat="server" OnClick="btnFind_Click" />
                        <f:ToolbarFill ID="ToolbarFill2" runat="server" />
                        <f:Button ID="btnCompletePlan" Text="Complete Plan" runat="server" OnClick="btnCompletePlan_Click" />
                        <f:Button ID="btnSubmitForFiling" Text="Submit For Filing" runat="server" OnClick="btnSubmitForFiling_Click" />
                        <f:Button ID="btnDocumentConfirm" Text="Document Confirm" runat="server" OnClick="btnDocumentConfirm_Click" />
                        <f:Button ID="btnDocumentFallback" Text="Document Fallback" runat="server" OnClick="btnDocumentFallback_Click" />
                        <f:DropDownList ID="DropDownList5" Hidden="true" runat="server" />
                        <f:DropDownList ID="DropDownList6" Hidden="true" runat="server" />
                        <f:DropDownList ID="DropDownList7" Hidden="true" runat="server" />
                        <f:DropDownList ID="DropDownList8" Hidden="true" runat="server" />
                        <f:DropDownList ID="DropDownList9" Hidden="true" runat="server" />
                        <f:DropDownList ID="DropDownList10" Hidden="true" runat="server" />
                    </Items></f:Toolbar></Toolbars>
                <Columns>
                <f:RenderField ColumnID="DesignInputName" DataField="DesignInputName" HeaderText="Design Input" HtmlEncode="false" Width="220px" />
                <f:RenderField ColumnID="DesignInputNo" DataField="DesignInputNo" HeaderText="No" Width="80px" />
                <f:RenderField ColumnID="IssuedDiscipline" DataField="IssuedDiscipline" HeaderText="Issued Discipline" Width="130px" />
                <f:RenderField ColumnID="ReceivedDiscipline" DataField="ReceivedDiscipline" HeaderText="Received Discipline" Width="130px" />
                <f:RenderField ColumnID="IssuedMan" DataField="IssuedMan" HeaderText="Issued Man" Width="100px" />
                <f:RenderField ColumnID="ReceivedMan" DataField="ReceivedMan" HeaderText="Received Man" Width="100px" />
                <f:RenderField ColumnID="PlanStartDate" DataField="PlanStartDate" HeaderText="Plan Start" Renderer="Date" Width="100px" />
                <f:RenderField ColumnID="PlanEndDate" DataField="PlanEndDate" HeaderText="Plan End" Renderer="Date" Width="100px" />
                <f:RenderField ColumnID="ActStartDate" DataField="ActStartDate" HeaderText="Actual Start" Renderer="Date" Width="100px" />
                <f:RenderField ColumnID="ActEndDate" DataField="ActEndDate" HeaderText="Actual End" Renderer="Date" Width="100px" />
                <f:CheckBoxField ColumnID="IsComplete" DataField="IsComplete" HeaderText="Complete" RenderAsStaticField="true" Width="80px" />
                </Columns>
                </f:Grid>
                </Items></f:Tab>
                <f:Tab ID="TabIssuedNotice" Title="Issued Notice" runat="server"><Items>
                <f:Grid ID="Grid3" runat="server" ShowHeader="false" ShowBorder="true" EnableCheckBoxSelect="true" DataKeyNames="DesignNoticeId" DataIDField="DesignNoticeId" OnFilterChange="Grid3_FilterChange">
                    <Toolbars><f:Toolbar ID="Toolbar3" Position="Top" runat="server"><Items>
                        <f:TextBox ID="txtDesignInputName3" Label="Design Input Name" runat="server" />
                        <f:TextBox ID="txtIssuedDiscipline3" Label="Issued Discipline" runat="server" />
                        <f:TextBox ID="txtReceivedDiscipline3" Label="Received Discipline" runat="server" />
                        <f:Button ID="btnFind3" Text="Find" runat="server" OnClick="btnFind3_Click" />
                        <f:ToolbarFill ID="ToolbarFill3" runat="server" />
                        <f:DropDownList ID="DropDownList17" Hidden="true" runat="server" />
                        <f:DropDownList ID="DropDownList11" Hidden="true" runat="server" />
                        <f:DropDownList ID="DropDownList12" Hidden="true" runat="server" />
                        <f:DropDownList ID="DropDownList13" Hidden="true" runat="server" />
                        <f:DropDownList ID="DropDownList14" Hidden="true" runat="server" />
                        <f:DropDownList ID="DropDownList15" Hidden="true" runat="server" />
                        <f:DropDownList ID="DropDownList16" Hidden="true" runat="server" />
                    </Items></f:Toolbar></Toolbars>
                <Columns>
                <f:RenderField ColumnID="MutualIssuedNo" DataField="MutualIssuedNo" HeaderText="Notice No" Width="130px" />
                <f:RenderField ColumnID="MutualIssuedName" DataField="MutualIssuedName" HeaderText="Notice" Width="180px" />
                <f:RenderField ColumnID="DesignStage" DataField="DesignStage" HeaderText="Stage" Width="90px" />
                <f:RenderField ColumnID="IssuedDiscipline3" DataField="IssuedDiscipline" HeaderText="Issued Discipline" Width="130px" />
                <f:RenderField ColumnID="ReceivedDiscipline3" DataField="ReceivedDiscipline" HeaderText="Received Discipline" Width="130px" />
                <f:RenderField ColumnID="IssuedMan3" DataField="IssuedMan" HeaderText="Issued Man" Width="100px" />
                <f:RenderField ColumnID="ReceivedMan3" DataField="ReceivedMan" HeaderText="Received Man" Width="100px" />
                <f:RenderField ColumnID="PlanMutualIssuedDate" DataField="PlanMutualIssuedDate" HeaderText="Plan Date" Renderer="Date" Width="100px" />
                <f:RenderField ColumnID="ActMutualIssuedDate" DataField="ActMutualIssuedDate" HeaderText="Actual Date" Renderer="Date" Width="100px" />
                <f:RenderField ColumnID="IsNeedConfirm" DataField="IsNeedConfirm" HeaderText="Need Confirm" Width="90px" />
                <f:RenderField ColumnID="ConfirmResult" DataField="ConfirmResult" HeaderText="PM Opinion" Width="150px" />
                <f:RenderField ColumnID="ReceivedManDef" DataField="ReceivedManDef" HeaderText="Receiver Opinion" Width="150px" />
                </Columns>
                </f:Grid>
                </Items></f:Tab>
                </Tabs></f:TabStrip>
                </Items></f:Panel>
            </Items>
        </f:Panel>
        <f:Window ID="Window1" Title="Window1" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Parent" IsModal="true" Width="1000px" Height="560px" OnClose="Window1_Close" CloseAction="HidePostBack" runat="server" />
        <f:Window ID="Window2" Title="Window2" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Parent" IsModal="true" Width="1000px" Height="560px" OnClose="Window2_Close" CloseAction="HidePostBack" runat="server" />
        <f:Window ID="Window3" Title="Window3" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Parent" IsModal="true" Width="1000px" Height="560px" OnClose="Window3_Close" CloseAction="HidePostBack" runat="server" />
        <f:Window ID="Window4" Title="Window4" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Parent" IsModal="true" Width="1000px" Height="560px" runat="server" />
        <f:Window ID="Window5" Title="Window5" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Parent" IsModal="true" Width="1000px" Height="560px" runat="server" />
        <f:Window ID="Window6" Title="Window6" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Parent" IsModal="true" Width="1000px" Height="560px" runat="server" />
        <f:Menu ID="Menu1" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit" Text="Edit" EnablePostBack="true" OnClick="btnMenuEdit_Click" runat="server" />
                <f:MenuButton ID="btnMenuDelete" Text="Delete" EnablePostBack="true" OnClick="btnMenuDelete_Click" runat="server" />
                <f:MenuButton ID="btnCreateIssuedNotice" Text="Create Issued Notice" EnablePostBack="true" OnClick="btnCreateIssuedNotice_Click" runat="server" />
                <f:MenuButton ID="btnAddIssuedNotice" Text="Add Issued Notice" EnablePostBack="true" OnClick="btnAddIssuedNotice_Click" runat="server" />
                <f:MenuButton ID="btnComplete" Text="Complete" EnablePostBack="true" OnClick="btnComplete_Click" runat="server" />
            </Items>
        </f:Menu>
        <f:Menu ID="Menu2" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEditNotice" Text="Edit Notice" EnablePostBack="true" OnClick="btnMenuEditNotice_Click" runat="server" />
                <f:MenuButton ID="btnMenuChange" Text="Change" EnablePostBack="true" OnClick="btnMenuChange_Click" runat="server" />
                <f:MenuButton ID="btnNoticeFlow" Text="Notice Flow" EnablePostBack="true" OnClick="btnNoticeFlow_Click" runat="server" />
                <f:MenuButton ID="btnMenuDeleteNotice" Text="Delete Notice" EnablePostBack="true" OnClick="btnMenuDeleteNotice_Click" runat="server" />
            </Items>
        </f:Menu>
        <asp:Label ID="Label3" runat="server" />
        <asp:Label ID="Label1" runat="server" />
        <asp:Label ID="Label2" runat="server" />
    </form>
</body>
</html>
