<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="CreateReport" %>
<asp:Content ContentPlaceHolderID="PagePlaceHolder" runat="server">
    <h1><asp:Label ID="HeadingLabel" runat="server" /></h1>
    <p><asp:Label ID="InstructionsLabel" runat="server" /></p>
    <asp:ValidationSummary ID="ValidationSummary" runat="server" />
    <asp:HiddenField ID="ReportFileNameHidden" runat="server" />
    <asp:Panel ID="mainPanel" runat="server">
        <table>
            <tr>
                <td><asp:Label ID="ReportLabel" runat="server" AssociatedControlID="ReportsDropdownlist" /></td>
                <td colspan="2"><asp:DropDownList ID="ReportsDropdownlist" runat="server" AutoPostBack="true" CausesValidation="false"
                        OnSelectedIndexChanged="ReportsDropdownlist_SelectedIndexChanged" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="ReportTypeLabel" runat="server" AssociatedControlID="ReportTypeDropdownlist" /></td>
                <td colspan="2"><asp:DropDownList ID="ReportTypeDropdownlist" runat="server" AutoPostBack="true" CausesValidation="false"
                        OnSelectedIndexChanged="ReportTypeDropdownlist_SelectedIndexChanged" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="ReportNameLabel" runat="server" AssociatedControlID="ReportNameTextBox" /></td>
                <td colspan="2"><asp:TextBox ID="ReportNameTextBox" runat="server" MaxLength="128" />
                    <asp:RequiredFieldValidator ID="ReportNameValidator" runat="server" ControlToValidate="ReportNameTextBox" Display="Dynamic" Text="*" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="ReportDescriptionLabel" runat="server" AssociatedControlID="ReportDescriptionTextBox" /></td>
                <td colspan="2"><asp:TextBox ID="ReportDescriptionTextBox" runat="server" MaxLength="255" /></td>
            </tr>
            <tr>
                <td></td>
                <td colspan="2"><asp:CheckBox ID="PuplicReportCheckBox" runat="server" /></td>
            </tr>
            <tr>
                <td></td>
                <td><asp:Label ID="TextResource" runat="server" /></td>
                <td><asp:Label ID="TextDecimals" runat="server" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="RateCodeLabel1" runat="server" AssociatedControlID="RateCode1List" /></td>
                <td><asp:DropDownList ID="RateCode1List" runat="server" /></td>
                <td><asp:TextBox ID="RateCode1Decimals" runat="server" Columns="2" MaxLength="2" />
                    <asp:RangeValidator ID="RangeValidator1" runat="server" ControlToValidate="RateCode1Decimals" Type="Integer"
                        MinimumValue="0" MaximumValue="9" Display="Dynamic" Text="*" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="RateCodeLabel2" runat="server" AssociatedControlID="RateCode2List" /></td>
                <td><asp:DropDownList ID="RateCode2List" runat="server" /></td>
                <td><asp:TextBox ID="RateCode2Decimals" runat="server" Columns="2" MaxLength="2" />
                    <asp:RangeValidator ID="RangeValidator2" runat="server" ControlToValidate="RateCode2Decimals" Type="Integer"
                        MinimumValue="0" MaximumValue="9" Display="Dynamic" Text="*" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="RateCodeLabel3" runat="server" AssociatedControlID="RateCode3List" /></td>
                <td><asp:DropDownList ID="RateCode3List" runat="server" /></td>
                <td><asp:TextBox ID="RateCode3Decimals" runat="server" Columns="2" MaxLength="2" />
                    <asp:RangeValidator ID="RangeValidator3" runat="server" ControlToValidate="RateCode3Decimals" Type="Integer"
                        MinimumValue="0" MaximumValue="9" Display="Dynamic" Text="*" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="RateCodeLabel4" runat="server" AssociatedControlID="RateCode4List" /></td>
                <td><asp:DropDownList ID="RateCode4List" runat="server" /></td>
                <td><asp:TextBox ID="RateCode4Decimals" runat="server" Columns="2" MaxLength="2" />
                    <asp:RangeValidator ID="RangeValidator4" runat="server" ControlToValidate="RateCode4Decimals" Type="Integer"
                        MinimumValue="0" MaximumValue="9" Display="Dynamic" Text="*" /></td>
            </tr>
            <tr id="RateCode5Row" runat="server">
                <td><asp:Label ID="RateCodeLabel5" runat="server" AssociatedControlID="RateCode5List" /></td>
                <td><asp:DropDownList ID="RateCode5List" runat="server" /></td>
                <td><asp:TextBox ID="RateCode5Decimals" runat="server" Columns="2" MaxLength="2" />
                    <asp:RangeValidator ID="RangeValidator5" runat="server" ControlToValidate="RateCode5Decimals" Type="Integer"
                        MinimumValue="0" MaximumValue="9" Display="Dynamic" Text="*" /></td>
            </tr>
            <tr id="RateCode6Row" runat="server">
                <td><asp:Label ID="RateCodeLabel6" runat="server" AssociatedControlID="RateCode6List" /></td>
                <td><asp:DropDownList ID="RateCode6List" runat="server" /></td>
                <td><asp:TextBox ID="RateCode6Decimals" runat="server" Columns="2" MaxLength="2" />
                    <asp:RangeValidator ID="RangeValidator6" runat="server" ControlToValidate="RateCode6Decimals" Type="Integer"
                        MinimumValue="0" MaximumValue="9" Display="Dynamic" Text="*" /></td>
            </tr>
            <tr id="RateCode7Row" runat="server">
                <td><asp:Label ID="RateCodeLabel7" runat="server" AssociatedControlID="RateCode7List" /></td>
                <td><asp:DropDownList ID="RateCode7List" runat="server" /></td>
                <td><asp:TextBox ID="RateCode7Decimals" runat="server" Columns="2" MaxLength="2" />
                    <asp:RangeValidator ID="RangeValidator7" runat="server" ControlToValidate="RateCode7Decimals" Type="Integer"
                        MinimumValue="0" MaximumValue="9" Display="Dynamic" Text="*" /></td>
            </tr>
            <tr id="RateCode8Row" runat="server">
                <td><asp:Label ID="RateCodeLabel8" runat="server" AssociatedControlID="RateCode8List" /></td>
                <td><asp:DropDownList ID="RateCode8List" runat="server" /></td>
                <td><asp:TextBox ID="RateCode8Decimals" runat="server" Columns="2" MaxLength="2" />
                    <asp:RangeValidator ID="RangeValidator8" runat="server" ControlToValidate="RateCode8Decimals" Type="Integer"
                        MinimumValue="0" MaximumValue="9" Display="Dynamic" Text="*" /></td>
            </tr>
        </table>
        <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="RateCode1List" Operator="NotEqual"
            ValueToCompare="__" Type="String" Display="None" />
        <asp:CustomValidator ID="CustomValidator" runat="server" Display="None" OnServerValidate="CustomValidator_ServerValidate" />
        <p>
            <asp:Button ID="SubmitButton" runat="server" OnClick="SubmitButton_Click" />
            <asp:Button ID="DeleteButton" runat="server" OnClick="DeleteButton_Click" CausesValidation="false" Visible="false" />
            <asp:Button ID="CancelButton" runat="server" OnClick="CancelButton_Click" CausesValidation="false" />
        </p>
    </asp:Panel>
    <asp:Panel ID="updatedPanel" runat="server" Visible="false">
        <asp:Button ID="RunButton" runat="server" OnClick="RunButton_Click" CausesValidation="false" />
        <asp:Button ID="continueButton" runat="server" OnClick="ContinueButton_Click" CausesValidation="false" />
    </asp:Panel>
    <asp:Panel ID="deletedPanel" runat="server" Visible="false">
        <a href="<%= ResolveUrl("~/CreateReport.aspx") + "?type=" + ReportType %>"><%= IBM.TUAM.Messages.WebLabels.OK %></a>
    </asp:Panel>
</asp:Content>
