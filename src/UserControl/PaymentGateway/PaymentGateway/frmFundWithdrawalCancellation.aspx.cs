/*
 * Lists the logged-in client's fund withdrawal requests in a paged grid and lets the client cancel
 * pending ones or export the list to Excel. BindFundWithdrawalRequests feeds the grid for the
 * submit, paging, export and post-cancel paths, and dgfunds_RowDataBound decides per row whether
 * the cancel link is active. On first load, ValidateTime's result is kept in ViewState and read on
 * every later bind. A cancel packs the row's fields into the link's command argument, and
 * dgfunds_RowCommand splits it apart. Depending on the product code, it either queues a reversal
 * to the manager first (SendToManager) and then marks the request cancelled, or marks it cancelled
 * first and then mirrors that status to the manager database.
 */
#region USING DIRECTIVES

using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.IO;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using FTWebControl;
using FT;
using FT.PaymentGateway;
using FT.GenericBL;
using FT.TradingBL;
using eBuzzBL;
using PGRMS;
using FT.PG.OMSDepositStruct;
using GenericDBManipulation;

#endregion
public partial class PaymentGateway_frmFundWithdrawalCancellation : BasePage, IRequiresSessionState
{
   #region VARIABLE DECLARATIONS
    # region CSS Path
    /// <summary>
    /// Stylesheet markup returned by FT.Utility.IncludeCSS, rebuilt on every request in Page_Load.
    /// </summary>
    protected string strCSS = string.Empty;
    #endregion
    /// <summary>
    /// Page name passed to LogWriter so that logged errors can be traced to this page.
    /// </summary>
    string strPageName = "frmFundWithdrawalCancellation";
    #endregion

    /// <summary>
    /// Device flags set on every Page_Load from FT.Utility.
    /// </summary>
    protected bool IsMobileRequest;
    protected bool IsTabletRequest;
   #region PROPERTIES
    /// <summary>
    /// Every connection string, id and manager setting below is read from the logged-in user held
    /// in session, so each access reflects the current session user.
    /// </summary>
    private User objUser
    {
        get { return SessionManager.GetLoggedinUser; }
    }

    private string PGConnectionString
    {
        get { return objUser.UserInfo.PGWDBConString; }
    }

    private string ClientId
    {
        get { return objUser.UserId; }
    }

    private string GroupId
    {
        get { return objUser.GroupId; }
    }

    /// <summary>
    /// Status filter passed to the request query.
    /// </summary>
    private string Status
    {
        get { return ddlStatus.SelectedValue; }
    }

    private string ManagerConnectionString
    {
        get { return objUser.UserInfo.OMConString; }
    }

    private string ManagerIP
    {
        get { return objUser.UserInfo.PGOMIP; }
    }

    private string ManagerVersion
    {
        get { return objUser.ManagerVersion; }
    }

    private string ManagerMSMQPath
    {
        get { return objUser.UserInfo.PGMsmqpath; }
    }
   /// <summary>
   /// Configured cutoff window as "HH:mm-HH:mm"; ValidateTime parses it and the PG02 message shows
   /// it to the user.
   /// </summary>
   private string CancelExpiryTime
    {
        get { return PGConfigManager.FUNDS_WITHDRAWAL_CANCELLATION_EXPIRYTIME; }
    }
    #endregion


    #region Page Events
    protected void Page_Load(object sender, EventArgs e)
    {
       
        try
        {
            // Device detection, CSS and the error title are set on every request, postbacks
            // included.
            IsMobileRequest = FT.Utility.IsMobileDevice();
            IsTabletRequest = FT.Utility.IsTabletDevice();
            strCSS = FT.Utility.IncludeCSS("Grid");
            hidErrMsgTitle.Value = ErrorMessageTitle;
            if (!Page.IsPostBack)
            {
                // Current date in dd-MM-yyyy form, the same layout BindFundWithdrawalRequests
                // later parses from the date text boxes.
                hdDateTime.Value = System.DateTime.Now.ToString("dd-MM-yyyy");
                imgbtnPrint.Attributes.Add("OnClick", "javascript:return Toprint();");
                btnSubmit.Attributes.Add("OnClick", "javascript:return submitview();");
                // The cutoff check runs only on the first load, and its result is kept in
                // ViewState for RowDataBound. A page left open keeps the value from when it was
                // first served.
                this.ViewState.Add("IsCutOffTime", ValidateTime());
                // The message has its {0} placeholder replaced by the configured window. It stays
                // hidden until a bind returns rows.
                lblMsg.Text = MsgManager.GetMsgCodeValue("PG02").Replace("{0}", CancelExpiryTime);
                lblMsg.Visible = false;

                // The bank id and bank account checkboxes appear only when dynamic bank selection
                // is switched on. Their checked state then controls columns 8 and 9 of the grid.
                if (PGConfigManager.PG_DynamicBankSelectionKeyForFundWithdrawal == "ON")
                {
                    chkBankId.Visible = true;
                    chkBankAccountNo.Visible = true;
                }                

            }
            // The radio click handlers are re-added on every request, not only the first.
            rdoSearch_0.Attributes.Add("OnClick", "javascript:return rdoSelectionChanged();");
            rdoSearch_1.Attributes.Add("OnClick", "javascript:return rdoSelectionChanged();");
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog(strPageName, "Page_Load", ex.ToString());
        }

    }


    protected void btnSubmit_Click(Object sender, EventArgs e)
    {
        // A fresh search always starts at the first page, so an old page index can't point past
        // the new result.
        dgfunds.PageIndex = 0;
        BindFundWithdrawalRequests();
    }

    protected void imgbtnExcel_Click(Object sender, ImageClickEventArgs e)
    {
        try
        {
            // Paging is turned off so that the bind renders every row into the export, not just
            // the current page. Column 7 holds the cancel link and is left out of the file.
            dgfunds.AllowPaging = false;
            dgfunds.Columns[7].Visible = false;
            if (!chkBankId.Checked)
            {
                dgfunds.Columns[8].Visible = false;
            }
            if (!chkBankAccountNo.Checked)
            {
                dgfunds.Columns[9].Visible = false;
            }
            BindFundWithdrawalRequests();

            // The file name carries the current date in ddMMMyyyy form.
            string attachment = "FundsWithdrawalCancellationReport"+DateTime.Now.ToString("ddMMMyyyy")+".xls";
            // The mso-number-format style is written ahead of the grid HTML, so Excel can treat
            // cells marked with the text class as text.
            string styletext = "<style> .text { mso-number-format:\\@; } </style>";

            Response.ClearContent();
            Response.AddHeader("content-disposition", "attachment; filename=" + attachment);
            Response.ContentType = "application/excel";
            StringWriter strw = new StringWriter();
            HtmlTextWriter htw = new HtmlTextWriter(strw);
            // The grid is rendered outside the form's normal render pass. The
            // VerifyRenderingInServerForm override below makes this allowed.
            dgfunds.RenderControl(htw);
            Response.Write(styletext);
            Response.Write(strw.ToString());
            // Response.End stops the page here, so only the style and the grid HTML reach the
            // client.
            Response.End();
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog(strPageName, "imgbtnExcel_Click", ex.ToString());
        }
    }

    /// <summary>
    /// An empty override that lets dgfunds.RenderControl run in imgbtnExcel_Click without the
    /// server-form check.
    /// </summary>
    public override void VerifyRenderingInServerForm(Control control)
    {
        return;
    }
 #endregion
    #region Fund GridView Events


    protected void dgfunds_PageIndexChanging(Object sender, GridViewPageEventArgs e)
    {
        // The bind must run again after the page index changes, because the data source is not
        // kept between requests.
        dgfunds.PageIndex = e.NewPageIndex;
        BindFundWithdrawalRequests();
    }

    protected void dgfunds_RowDataBound(Object sender, GridViewRowEventArgs e)
    {
        // If ViewState has no cutoff flag, the code assumes it is outside the window and
        // cancelling is allowed.
        bool isCutOffTime = false;
        if (this.ViewState["IsCutOffTime"] != null)
        {
            isCutOffTime = Convert.ToBoolean(this.ViewState["IsCutOffTime"]);
        }

        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            DataRowView dv = (DataRowView)e.Row.DataItem;

            LinkButton lnkbtnCancel = ((LinkButton)e.Row.Cells[7].FindControl("lnkbtnCancel"));
            // Eight values are joined with '|' in a fixed order that dgfunds_RowCommand reads by
            // index: reference 0, product code 1, amount 2, bank id 3, account 4, client 5, group
            // 6, product name 7.
            lnkbtnCancel.CommandArgument = dv["sTxnRefNo"] + "|" + dv["ProductCode"] + "|" + dv["nAmount"] + "|" + dv["sBankId"]+"|"+dv["sBankAccountNo"]+"|"+dv["sClientId"]+"|"+dv["sGroupId"]+"|"+dv["Product"];

            // The link stays enabled only for a PENDING row whose Expired column is "1", and only
            // when the cutoff flag is false. Every other row gets a disabled link.
            if (Convert.ToString(dv["Status"]) == "PENDING")
            {
                if (Convert.ToString(dv["Expired"]) == "1")
                {
                    lnkbtnCancel.Enabled = !isCutOffTime;
                }
                else
                {
                    lnkbtnCancel.Enabled = false;
                }
            }
            else
            {
                lnkbtnCancel.Enabled = false;
            }

            if (!chkBankId.Checked)
            {
                // Unchecked bank columns are hidden with display:none rather than removed, so cell
                // positions 8 and 9 stay the same for the header and data rows.
                e.Row.Cells[8].Style.Add("display", "none");
            }
            if (!chkBankAccountNo.Checked)
            {
                e.Row.Cells[9].Style.Add("display", "none");
            }

            // Inactive users can never cancel, whatever the row's status.
            if (IsInactiveUser)
            {
                lnkbtnCancel.Enabled = false;
            }

            if (lnkbtnCancel.Enabled)
            {
                // A confirm prompt is added only to enabled links, so declining it stops the
                // postback.
                lnkbtnCancel.Attributes.Add("onclick", "javascript:return confirm('Are you sure you want to cancel the withdrawal request?');");
            }
        }
        if (e.Row.RowType == DataControlRowType.Header)
        {
            for (int i = 0; i < e.Row.Cells.Count; i++)
            {
                // Each header cell's text is swapped for its culture-specific name before the bank
                // columns are hidden.
                String strResourcesName = ResourceManager.GetCultureSpecificNames(e.Row.Cells[i].Text);
                e.Row.Cells[i].Text = strResourcesName;
            }
            if (!chkBankId.Checked)
            {
                e.Row.Cells[8].Style.Add("display", "none");
            }
            if (!chkBankAccountNo.Checked)
            {
                e.Row.Cells[9].Style.Add("display", "none");
            }
        }
    }

    protected void dgfunds_RowCommand(object sender, GridViewCommandEventArgs e)
    {

        if (e.CommandName == "CancelRequest")
        {
            string strArgument = Convert.ToString(e.CommandArgument);

            string[] strTempArr = strArgument.Split('|');
            bool isCancelled = false;
            // With one field or fewer nothing is cancelled, yet the grid is still rebound below.
            if (strTempArr.Length > 1)
            {
                // Products other than 7 and 8 go to the manager first, and the local status
                // becomes "C" only if SendToManager returns true. If the send fails, the request
                // stays unchanged.
                if (strTempArr[1] != "7" && strTempArr[1] != "8")
                {
                    if (SendToManager(strTempArr[0]))
                    {
                        isCancelled = UpdateWithdrawalRequestStatus(strTempArr[0], "C", strTempArr[2], strTempArr[1]);
                    }
                }
                else if (strTempArr[1] == "7" || strTempArr[1] == "8")
                {
                    // For products 7 and 8 the local status is updated first. The manager database
                    // is updated only after the local update succeeds, and its outcome is not
                    // checked.
                    if (UpdateWithdrawalRequestStatus(strTempArr[0], "C", strTempArr[2], strTempArr[1]))
                    {
                        isCancelled = true;
                        UpdateWithdrawalRequestStatusInManager(strTempArr[0], "C");
                    }
                }
            }
            // A fund intimation is posted only after a successful cancel and when the intimation
            // switch is ON. A failure here is logged and does not undo the cancel.
            if (isCancelled && PGConfigManager.PG_ODIN_FUNDINTIMATION_ALLOWED == "ON")
            {
                try
                {
                    // The time of the cancel, in dd/MM/yyyy HH:mm:ss form, is sent as the
                    // intimation's DateTime.
                    string strApprovedOn = System.DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
                    Dictionary<string, string> objFundIntimation = new Dictionary<string, string>();
                    // The fields are taken by position from the command argument laid out in
                    // dgfunds_RowDataBound. Status is always SUCCESS and the two reserved fields
                    // are empty.
                    objFundIntimation.Add("ProductName", strTempArr[7]);
                    objFundIntimation.Add("ClientId", strTempArr[5]);
                    objFundIntimation.Add("GroupId", strTempArr[6]);
                    objFundIntimation.Add("DateTime", strApprovedOn);
                    objFundIntimation.Add("Amount", strTempArr[2]);
                    objFundIntimation.Add("TransactionRefNo", strTempArr[0]);
                    objFundIntimation.Add("Status", "SUCCESS");
                    objFundIntimation.Add("FromAccNo", strTempArr[4]);
                    objFundIntimation.Add("RequestType", "FWCancel");
                    objFundIntimation.Add("BankId", strTempArr[3]);
                    objFundIntimation.Add("Reserved1", "");
                    objFundIntimation.Add("Reserved2", "");
                    GenericMethods.PostFundTransferResponse(objFundIntimation, "FWCancel");
                }
                catch (Exception ex)
                {
                    FT.PG.LogWriter.WriteLog("frmFundWithdrawalCancellation.aspx.cs", "dgfunds_RowCommand", "PG_ODIN_FUNDINTIMATION_WithdrawalCancel Error: " + ex.ToString());
                }
            }
            // The grid is rebound after every CancelRequest command, so a cancelled row shows its
            // new status and a disabled link.
            BindFundWithdrawalRequests();
        }

    }

    #endregion

    #region User Defined Methods
   
    /// <summary>
    /// The query always uses the session client and group and the status dropdown. The options
    /// differ only in the date range.
    /// </summary>
    private void BindFundWithdrawalRequests()
    {
        clsPGFundAllocation clsFundAllocation = new clsPGFundAllocation();
        DataTable dtblRequestStatus = new DataTable();

        try
        {
            if (rdoSearch_0.Checked)
            {

                // With the first radio option, both dates are passed as 0.
                dtblRequestStatus = clsFundAllocation.GetFundWithdrawalRequests(PGConnectionString,
                                                                                ClientId, GroupId,
                                                                                0, 0,
                                                                                Status, 0);

            }
            else
            {
                string fromdate = txtFromDate.Text;
                string todate = txtToDate.Text;
                // The text boxes are assumed to be dd-MM-yyyy: the day sits at positions 0-1, the
                // month at 3-4 and the year at 6-9. Any other layout throws, and the exception is
                // logged by the catch below, so the grid is not rebound.
                int d1 = Convert.ToInt32(fromdate.Substring(0, 2));
                int m1 = Convert.ToInt32(fromdate.Substring(3, 2));
                int y1 = Convert.ToInt32(fromdate.Substring(6, 4));

                int d2 = Convert.ToInt32(todate.Substring(0, 2));
                int m2 = Convert.ToInt32(todate.Substring(3, 2));
                int y2 = Convert.ToInt32(todate.Substring(6, 4));


                // Each date is packed as year*10000 + month*100 + day, an integer whose numeric
                // order matches calendar order.
                long fdate = y1 * 10000 + m1 * 100 + d1;
                long edate = y2 * 10000 + m2 * 100 + d2;

                dtblRequestStatus = clsFundAllocation.GetFundWithdrawalRequests(PGConnectionString,
                                                                                ClientId, GroupId,
                                                                                fdate, edate,
                                                                                Status, 0);

            }

            // The export row and the message are shown only when rows come back. An empty result
            // hides both but still binds, which clears the grid.
            if (dtblRequestStatus.Rows.Count > 0)
            {
                trExcel.Visible = true;
                dgfunds.DataSource = dtblRequestStatus;
                lblMsg.Visible = true;
                // For one configured back-office vendor id, the message and columns 4, 5 and 7 are
                // hidden. Column 7 holds the cancel link, so no cancellation can be made.
                if (GenericConfigManager.BACKOFFICE_VENDOR_ID != null 
                    && GenericConfigManager.BACKOFFICE_VENDOR_ID == "TECHEXCEL")
                {
                    lblMsg.Visible = false;
                    dgfunds.Columns[4].Visible = false;
                    dgfunds.Columns[5].Visible = false;
                    dgfunds.Columns[7].Visible = false;
                }
            }
            else
            {
                trExcel.Visible = false;
                lblMsg.Visible = false;
            }
            dgfunds.DataBind();

        }
        catch (Exception ex)
        {
            LogWriter.WriteLog(strPageName, "BindFundWithdrawalRequests", ex.ToString());
        }
        finally
        {
            clsFundAllocation = null;
        }
    }

    /// <summary>
    /// Writes the new status to the PG database. Only when that succeeds, it sends the client a
    /// withdrawal notification with the product name and amount. The return value tells only
    /// whether the database update succeeded.
    /// </summary>
    private bool UpdateWithdrawalRequestStatus(string strTxnRefNo, string strStatus, string strAmt, string strProductCode)
    {
        clsPGFundAllocation clsFundAllocation = new clsPGFundAllocation();
        
        bool isUpdate = false;
        string smsBody = "";
        try
        {
            isUpdate = clsFundAllocation.UpdateFundWithdrawalStatus(PGConnectionString, ClientId, strTxnRefNo, strStatus, 0);
            if (isUpdate)
            {
                // "A" and "C" map to a word for the message. Any other status sends an empty word.
                if (strStatus == "A")
                {
                    smsBody = "Accepted";
                }
                else if (strStatus == "C")
                {
                    smsBody = "Cancelled";
                }
                string strApprovedOn = System.DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
                string productName = GenericMethods.GetProductName(strProductCode, "");
                Message.SendFundWithdraw(ClientId, GroupId, productName, strAmt, strApprovedOn, smsBody, strTxnRefNo);


            }

        }
        catch (Exception ex)
        {
            // An exception after the update succeeded still returns true, since isUpdate is
            // already set.
            LogWriter.WriteLog(strPageName, "UpdateWithdrawalRequestStatus", ex.ToString());

        }
        return isUpdate;

    }

    /// <summary>
    /// Writes the status to the manager database. Errors are only logged, so callers get no result.
    /// </summary>
    private void UpdateWithdrawalRequestStatusInManager(string strTxnRefNo, string strStatus)
    {
        clsPGFundAllocation clsFundAllocation = new clsPGFundAllocation();
        try
        {
            clsFundAllocation.UpdateFundWithdrawalStatusInManager(ManagerConnectionString, ClientId, strTxnRefNo, strStatus, 0);
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog(strPageName, "UpdateWithdrawalRequestStatusInManager", ex.ToString());

        }
    }

    /// <summary>
    /// Builds and records a reversal for one request for each periodicity mapped to its product. It
    /// returns true once at least one mapping row has been fully processed without an exception.
    /// Query errors reported through intError are logged but do not change the result.
    /// </summary>
    private bool SendToManager(string strTransRefNo)
    {
        int intError = 0;
        string strError = string.Empty;
        bool isSend = false;
        DataSet dsDetails = new DataSet();
        try
        {
            GenericDBManipulation.DataFetcher dataFetcher = new DataFetcher(PGConnectionString);
            GenericDBManipulation.DataFetcher dataFetcherOMS = null;
            string strAmount = string.Empty;
            string sqlqry = "Exec stp_PGGetDetailsForAllocation @p0, @p1";
            // The request's client, group, amount and source product come from the first row of
            // this result. With no rows, nothing is sent and false is returned.
            dsDetails = dataFetcher.ExecuteDataSet(sqlqry, ref intError, ref strError, ClientId, strTransRefNo);
            dataFetcher.CloseConnection();

            if (dsDetails.Tables.Count > 0 && dsDetails.Tables[0].Rows.Count > 0)
            {
                string productId = Convert.ToString(dsDetails.Tables[0].Rows[0]["nFromProductCode"]);
                string qrymappedperiodicity = "Exec stp_GetMappedPeriodicity @p0, @p1";
                // One reversal is built for each periodicity row returned for the product and
                // manager version. If there are no rows, isSend stays false.
                DataSet dsMappedPeriodicity = dataFetcher.ExecuteDataSet(qrymappedperiodicity, ref intError, ref strError, productId, ManagerVersion);

                if (dsMappedPeriodicity != null)
                {
                    for (int ledgerPeriod = 0; ledgerPeriod < dsMappedPeriodicity.Tables[0].Rows.Count; ledgerPeriod++)
                    {

                        //DEPOSIT REPRESENTS FUNDS WITHDRAWAL
                        PGDeposit objPGDeposit = new PGDeposit(ManagerMSMQPath, Int16.Parse(PGConfigManager.PG_MSG_CODE));
                        tagDepositStruct objPGDepositStruct = new tagDepositStruct();
                        objPGDepositStruct.DealerId = dsDetails.Tables[0].Rows[0]["sClientId"].ToString();
                        objPGDepositStruct.Periodicity = Convert.ToInt64(dsMappedPeriodicity.Tables[0].Rows[ledgerPeriod]["nPGPeriodicityId"].ToString());
                        strAmount = dsDetails.Tables[0].Rows[0]["nAmount"].ToString().Trim();
                        // The amount is negated and truncated toward zero into a long. For
                        // example, "1500.75" becomes -1500.
                        objPGDepositStruct.CashCollateral = (long)(Decimal.Parse(strAmount) * (-1));
                        objPGDepositStruct.GroupId = dsDetails.Tables[0].Rows[0]["sGroupId"].ToString().Trim();

                        objPGDepositStruct.ManagerId = ManagerIP;
                        objPGDepositStruct.TransactionId = strTransRefNo;
                        // Flag "C" marks the queued entry as a cancellation.
                        objPGDepositStruct.RequestStatusFlag = "C";
                        objPGDepositStruct.ManagerVersion = ManagerVersion;

                        objPGDeposit.Add(objPGDepositStruct);

                        // Product, periodicity and the negated amount are written into the query
                        // text. The client, group, reference and manager version are passed as
                        // parameters @p0 to @p3.
                        string strQuery = "Exec stp_PGInsertFundPeriodicityMapping " + productId + ", " + objPGDepositStruct.Periodicity + ", ";
                        strQuery += "@p0, @p1, " + objPGDepositStruct.CashCollateral + ", @p2, 'Y', @p0, @p3";
                        object[] arrParams = { objPGDepositStruct.DealerId, objPGDepositStruct.GroupId, strTransRefNo, ManagerVersion };

                        intError = 0;
                        strError = "";
                        dataFetcher.ExecuteQuery(strQuery, ref intError, ref strError, arrParams);
                        dataFetcher.CloseConnection();

                        if (intError != 0)
                        {
                            LogWriter.WriteLog(strPageName, "SendToManager", strError);
                        }

                        // For users flagged OdinUser, the same mapping is also written to the
                        // manager database.
                        if (objUser.OdinUser)
                        {
                            intError = 0;
                            strError = "";
                            dataFetcherOMS = new DataFetcher(ManagerConnectionString);
                            dataFetcherOMS.ExecuteQuery(strQuery, ref intError, ref strError, arrParams);
                            dataFetcherOMS.CloseConnection();

                            if (intError != 0)
                            {
                                LogWriter.WriteLog(strPageName, "SendToManager", strError);
                            }
                        }

                        // The queued entry is sent only when the disallow setting is missing or
                        // OFF. With ON, nothing goes out through the queue, and the manager side
                        // is updated through the database further down.
                        if (ConfigManager.DISALLOW_WITHDRAWAL_FROM_ODIN == null || ConfigManager.DISALLOW_WITHDRAWAL_FROM_ODIN == "OFF")
                        {
                            objPGDeposit.SendDataToOMS();
                        }

                        string dealerId = dsDetails.Tables[0].Rows[0]["sClientId"].ToString();
                        int intProductId = Convert.ToInt32(productId);
                        // The amount is scaled by 100 and written into the query text as a double.
                        // For example, 1500.75 becomes 150075.
                        double amt = Convert.ToDouble(dsDetails.Tables[0].Rows[0]["nAmount"].ToString()) * 100;

                        strQuery = "Exec stp_PGInsertFundAllocationRequest " + intProductId + ", @p0, ";
                        strQuery += amt + ", @p1, 'PG', ";
                        strQuery += "@p0, @p2, " + objPGDepositStruct.Periodicity;
                        arrParams = new object[] { dealerId, strTransRefNo, GroupId };


                        // The last argument is 1 when the entry was sent to the manager above, and
                        // 0 when sending was disallowed.
                        if (ConfigManager.DISALLOW_WITHDRAWAL_FROM_ODIN == null || ConfigManager.DISALLOW_WITHDRAWAL_FROM_ODIN == "OFF")
                        {
                            strQuery += ", 1";
                        }
                        else
                        {
                            strQuery += ", 0";
                        }

                        intError = 0;
                        strError = "";
                        dataFetcher.ExecuteQuery(strQuery, ref intError, ref strError, arrParams);
                        dataFetcher.CloseConnection();

                        if (intError != 0)
                        {
                            LogWriter.WriteLog(strPageName, "SendToManager", strError);
                        }

                        // When sending is disallowed, the allocation request is mirrored to the
                        // manager database for OdinUser users. The status there is then set to "C"
                        // directly.
                        if (ConfigManager.DISALLOW_WITHDRAWAL_FROM_ODIN != null && ConfigManager.DISALLOW_WITHDRAWAL_FROM_ODIN == "ON")
                        {

                            if (objUser.OdinUser)
                            {
                                intError = 0;
                                strError = "";
                                dataFetcherOMS = new DataFetcher(ManagerConnectionString);
                                dataFetcherOMS.ExecuteQuery(strQuery, ref intError, ref strError, arrParams);
                                dataFetcherOMS.CloseConnection();

                                if (intError != 0)
                                {
                                    LogWriter.WriteLog(strPageName, "SendToManager", strError);
                                }

                            }
                            UpdateWithdrawalRequestStatusInManager(strTransRefNo, "C");
                        }



                        isSend = true;
                    }
                }
            }

        }
        catch (Exception ex)
        {
            LogWriter.WriteLog(strPageName, "SendToManager", ex.ToString());
            isSend = false;


        }
        return isSend;
    }

    //Method to restrict fund withdrawal cancellation after cutoff time
    private bool ValidateTime()
    {
        // Returns true only while the current time is strictly inside the configured window. An
        // empty or undashed setting gives false, so cancelling stays allowed.
        bool timevalid = false;
        //CutOffTime will be stored like 12:00-15:15 where 12:00 is cutofftime start and 15:15 is cutofftime end
        string[] cutoffTimeValidationInfo;
        DateTime dtStartTime,dtEndTime;
        TimeSpan currentTimeOfDay, startTimeOfDay, endTimeOfDay;

        // Seconds are dropped, so the comparison works at whole-minute precision.
        currentTimeOfDay = new TimeSpan(System.DateTime.Now.Hour, System.DateTime.Now.Minute, 0);

        //Check CutoffTime
        if (!string.IsNullOrEmpty(CancelExpiryTime))
        {
            cutoffTimeValidationInfo = CancelExpiryTime.Split('-');
            if (cutoffTimeValidationInfo.Length > 1)
            {
                dtStartTime = Convert.ToDateTime(cutoffTimeValidationInfo[0]);
                dtEndTime = Convert.ToDateTime(cutoffTimeValidationInfo[1]);
                startTimeOfDay = new TimeSpan(dtStartTime.Hour, dtStartTime.Minute, 0);
                endTimeOfDay = new TimeSpan(dtEndTime.Hour, dtEndTime.Minute, 0);
                // Both bounds are exclusive. With "12:00-15:15", the result is true at 13:30, but
                // false at exactly 12:00 and at exactly 15:15.
                if (TimeSpan.Compare(currentTimeOfDay, startTimeOfDay) == 1)
                {
                    if (TimeSpan.Compare(currentTimeOfDay, endTimeOfDay) == -1)
                    {
                        timevalid = true;
                    }
                    else
                    {
                        timevalid = false;
                    }
                }
                else
                {
                    timevalid = false;
                }
            }
        }
       
        return timevalid;

    }
    #endregion
}
