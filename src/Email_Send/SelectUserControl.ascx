<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="SelectUserControl.ascx.cs" Inherits="FineUIPro.Web.Email_Send.SelectUserControl" %>
<f:Panel ID="Panel7" runat="server" ShowHeader="false" ShowBorder="true" Width="500px" Height="360px" Layout="VBox">
    <Items>
        <f:Form ID="Form5" runat="server" ShowHeader="false" ShowBorder="false" BodyPadding="5px">
            <Rows>
                <f:FormRow>
                    <Items>
                        <f:TwinTriggerBox ID="ttbSearch" Label="User name" LabelWidth="90px" ShowTrigger1="false" Trigger1Icon="Cross" Trigger2Icon="Find"
                            OnTrigger1Click="ttbSearch_Trigger1Click" OnTrigger2Click="ttbSearch_Trigger2Click" runat="server" />
                    </Items>
                </f:FormRow>
            </Rows>
        </f:Form>
        <f:Grid ID="Grid1" runat="server" ShowHeader="false" ShowBorder="false" BoxFlex="1"
            DataKeyNames="UserId" DataIDField="UserId" EnableCheckBoxSelect="true" EnableMultiSelect="true"
            AllowSorting="true" SortField="UserName" SortDirection="ASC" OnSort="Grid1_Sort"
            AllowPaging="true" IsDatabasePaging="true" PageSize="10" OnPageIndexChange="Grid1_PageIndexChange">
            <Columns>
                <f:RenderField ColumnID="UserName" DataField="UserName" SortField="UserName" HeaderText="User name" Width="180px" />
                <f:RenderField ColumnID="Email" DataField="Email" SortField="Email" HeaderText="Email" ExpandUnusedSpace="true" />
            </Columns>
        </f:Grid>
    </Items>
</f:Panel>
