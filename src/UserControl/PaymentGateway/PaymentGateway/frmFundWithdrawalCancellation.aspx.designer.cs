public partial class PaymentGateway_frmFundWithdrawalCancellation
{
    protected global::System.Web.UI.WebControls.HiddenField hidErrMsgTitle;
    protected global::System.Web.UI.WebControls.HiddenField hdDateTime;
    protected global::System.Web.UI.WebControls.RadioButton rdoSearch_0;
    protected global::System.Web.UI.WebControls.RadioButton rdoSearch_1;
    protected global::System.Web.UI.WebControls.TextBox txtFromDate;
    protected global::System.Web.UI.WebControls.TextBox txtToDate;
    protected global::System.Web.UI.WebControls.DropDownList ddlStatus;
    protected global::System.Web.UI.WebControls.CheckBox chkBankId;
    protected global::System.Web.UI.WebControls.CheckBox chkBankAccountNo;
    protected global::System.Web.UI.WebControls.Button btnSubmit;
    protected global::System.Web.UI.WebControls.ImageButton imgbtnPrint;
    protected global::System.Web.UI.HtmlControls.HtmlTableRow trExcel;
    protected global::System.Web.UI.WebControls.ImageButton imgbtnExcel;
    protected global::System.Web.UI.WebControls.Label lblMsg;
    protected global::System.Web.UI.WebControls.GridView dgfunds;
}
