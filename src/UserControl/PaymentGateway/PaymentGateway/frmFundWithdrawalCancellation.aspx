<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="frmFundWithdrawalCancellation.aspx.cs" Inherits="PaymentGateway_frmFundWithdrawalCancellation" %>
<!DOCTYPE html>
<html>
<head>
    <title>Fund Withdrawal Cancellation</title>
    <%= strCSS %>
    <script type="text/javascript">
        function Toprint()
        {
            window.print();
            return false;
        }

        function rdoSelectionChanged()
        {
            var isAll = document.getElementById('rdoSearch_0').checked;
            document.getElementById('txtFromDate').disabled = isAll;
            document.getElementById('txtToDate').disabled = isAll;
            return true;
        }

        function submitview()
        {
            if (document.getElementById('rdoSearch_1').checked && (document.getElementById('txtFromDate').value == '' || document.getElementById('txtToDate').value == ''))
            {
                alert(document.getElementById('hidErrMsgTitle').value + ': enter the from and to dates (dd-mm-yyyy).');
                return false;
            }
            return true;
        }
    </script>
</head>
<body onload="rdoSelectionChanged();">
    <form id="form1" runat="server">
        <asp:HiddenField ID="hidErrMsgTitle" runat="server" />
        <asp:HiddenField ID="hdDateTime" runat="server" />
        <h3>Fund Withdrawal Cancellation</h3>
        <asp:RadioButton ID="rdoSearch_0" runat="server" GroupName="rdoSearch" Text="All" Checked="true" />
        <asp:RadioButton ID="rdoSearch_1" runat="server" GroupName="rdoSearch" Text="From" />
        <asp:TextBox ID="txtFromDate" runat="server" MaxLength="10" /> To
        <asp:TextBox ID="txtToDate" runat="server" MaxLength="10" />
        Status
        <asp:DropDownList ID="ddlStatus" runat="server">
            <asp:ListItem Text="All" Value="" />
            <asp:ListItem Text="Pending" Value="P" />
            <asp:ListItem Text="Accepted" Value="A" />
            <asp:ListItem Text="Rejected" Value="R" />
            <asp:ListItem Text="Cancelled" Value="C" />
        </asp:DropDownList>
        <asp:CheckBox ID="chkBankId" runat="server" Text="Bank Id" Visible="false" />
        <asp:CheckBox ID="chkBankAccountNo" runat="server" Text="Bank Account No." Visible="false" />
        <asp:Button ID="btnSubmit" runat="server" Text="Submit" OnClick="btnSubmit_Click" />
        <asp:ImageButton ID="imgbtnPrint" runat="server" ImageUrl="~/Images/print.gif" AlternateText="Print" />
        <table>
            <tr id="trExcel" runat="server" visible="false">
                <td><asp:ImageButton ID="imgbtnExcel" runat="server" ImageUrl="~/Images/excel.gif" AlternateText="Export to Excel" OnClick="imgbtnExcel_Click" /></td>
            </tr>
        </table>
        <asp:Label ID="lblMsg" runat="server" />
        <asp:GridView ID="dgfunds" runat="server" CssClass="Grid" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
            OnPageIndexChanging="dgfunds_PageIndexChanging" OnRowDataBound="dgfunds_RowDataBound" OnRowCommand="dgfunds_RowCommand">
            <Columns>
                <asp:BoundField DataField="RequestDate" HeaderText="RequestDate" />
                <asp:BoundField DataField="sTxnRefNo" HeaderText="TxnRefNo" />
                <asp:BoundField DataField="sClientId" HeaderText="ClientId" />
                <asp:BoundField DataField="Product" HeaderText="Product" />
                <asp:BoundField DataField="Status" HeaderText="Status" />
                <asp:BoundField DataField="sGroupId" HeaderText="GroupId" />
                <asp:BoundField DataField="nAmount" HeaderText="Amount" />
                <asp:TemplateField HeaderText="Cancel">
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkbtnCancel" runat="server" CommandName="CancelRequest" Text="Cancel" />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="sBankId" HeaderText="BankId" />
                <asp:BoundField DataField="sBankAccountNo" HeaderText="BankAccountNo" />
            </Columns>
        </asp:GridView>
    </form>
</body>
</html>
