/*
 * End-to-end checks of the fund withdrawal cancellation page. Rows are seeded straight into the PG
 * and Manager databases with DataFetcher. Each test then drives the page over HTTP and inspects
 * the returned HTML, the database rows, the local MSMQ deposit queue and the file where
 * ServiceListener records SMS and fund-intimation calls. Open starts a fresh cookie session signed
 * in by query string, and Post replays the hidden ASP.NET fields of the last response so postbacks
 * carry their view state. Each test uses its own client ids, which keeps its rows apart from the
 * others'.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Messaging;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using FT.PG.OMSDepositStruct;
using GenericDBManipulation;
using Xunit;

//The page through the running site (bash run.sh test starts it), as a browser uses it
public class PageTests
{
    /// <summary>
    /// The site must already be listening at this address before any test runs.
    /// </summary>
    const string strUrl = "http://127.0.0.1:8080/PaymentGateway/frmFundWithdrawalCancellation.aspx";
    /// <summary>
    /// The PG and Manager databases, reached directly to seed rows and check what the page wrote.
    /// </summary>
    const string strPGDB = "Server=127.0.0.1;User ID=pguser;Password=pguser;Database=pgdb";
    const string strManagerDB = "Server=127.0.0.1;User ID=pguser;Password=pguser;Database=omdb";
    /// <summary>
    /// Per-test state: Open replaces the client, and each Post overwrites strHtml with the latest
    /// response, from which the next Post takes its hidden fields.
    /// </summary>
    HttpClient objClient;
    string strHtml;

    #region Helpers
    static string Query(string strConnection, string strQuery)
    {
        int intError = 0;
        string strError = string.Empty;
        DataFetcher objDataFetcher = new DataFetcher(strConnection);
        // Returns the first column of the first row of the first table as a string; a statement
        // without a result set leaves FirstOrDefault null, which Convert.ToString turns into an
        // empty string, and a failed query throws here because ExecuteDataSet returns null.
        string strResult = Convert.ToString(objDataFetcher.ExecuteDataSet(strQuery, ref intError, ref strError).Tables.Cast<System.Data.DataTable>().Select(t => t.Rows[0][0]).FirstOrDefault());
        objDataFetcher.CloseConnection();
        return strResult;
    }

    //A withdrawal request made intDaysAgo days ago, with status P, A, R or C
    static void AddRequest(string strConnection, string strTxnRefNo, string strClientId, int intProduct, string strStatus, int intDaysAgo)
    {
        // Values are spliced into the SQL text, so callers pass backslashes already escaped:
        // @"A\\1" puts A\\1 in the literal, which MariaDB stores as A\1. Group G1, amount 1500 and
        // the bank fields are fixed; the request time is NOW() minus intDaysAgo days.
        Query(strConnection, "INSERT INTO tblFundWithdrawalRequest VALUES ('" + strTxnRefNo + "', '" + strClientId + "', 'G1', " + intProduct + ", 1500, '" + strStatus + "', NOW() - INTERVAL " + intDaysAgo + " DAY, 'HDFC', '111')");
    }

    //Opens the page in a new browser session, signed in by the query
    void Open(string strQuery)
    {
        // A new cookie container means a new ASP.NET session, so SignInModule signs the user named
        // in the query in again.
        objClient = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
        // The argument follows UserId=, so extra parameters ride along, as in "R2&Inactive=1";
        // GroupId is always G1.
        strHtml = objClient.GetStringAsync(strUrl + "?GroupId=G1&UserId=" + strQuery).Result;
    }

    HttpResponseMessage Post(params string[] arrFields)
    {
        // Collects the hidden double-underscore fields, view state among them, from the last page
        // so the server accepts the postback; the pattern expects name, id and value in that
        // order.
        Dictionary<string, string> objFields = Regex.Matches(strHtml, "name=\"(__\\w+)\" id=\"\\w+\" value=\"([^\"]*)\"").Cast<Match>().ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
        // arrFields holds name and value pairs; a later pair overrides a hidden field of the same
        // name, e.g. __EVENTTARGET.
        for (int i = 0; i < arrFields.Length; i += 2)
        {
            objFields[arrFields[i]] = arrFields[i + 1];
        }
        HttpResponseMessage objResponse = objClient.PostAsync(strUrl, new FormUrlEncodedContent(objFields)).Result;
        strHtml = objResponse.Content.ReadAsStringAsync().Result;
        return objResponse;
    }

    void SearchAll(string strClientId)
    {
        Open(strClientId);
        // Date option 0 with an empty status is the search without date or status filters.
        Post("rdoSearch", "rdoSearch_0", "ddlStatus", "", "btnSubmit", "Submit");
    }

    void CancelFirstRow()
    {
        // ctl02 is the grid's first data row, after the header's ctl01, so this raises that row's
        // cancel link as a postback.
        Post("rdoSearch", "rdoSearch_0", "ddlStatus", "", "__EVENTTARGET", "dgfunds$ctl02$lnkbtnCancel");
    }
    #endregion

    [Fact]
    public void OpenShowsSearchFormAndBankCheckboxes()
    {
        Open("O1");
        Assert.Contains("id=\"rdoSearch_1\"", strHtml);
        Assert.Contains("id=\"chkBankId\"", strHtml);
        Assert.Contains("id=\"chkBankAccountNo\"", strHtml);
    }

    [Fact]
    public void PrintButtonPrintsThePage()
    {
        Open("O1");
        Assert.Contains("id=\"imgbtnPrint\" OnClick=\"javascript:return Toprint();\"", strHtml);
        // The print button only runs the page's Toprint script, which calls window.print.
        Assert.Matches(@"function Toprint\(\)\s*\{\s*window.print\(\);", strHtml);
    }

    [Fact]
    public void SearchAllShowsOwnRequestsOnlyWithPG02()
    {
        AddRequest(strPGDB, "A1-1", "A1", 1, "P", 0);
        AddRequest(strPGDB, "A1-2", "A1", 2, "A", 3);
        AddRequest(strPGDB, "A2-1", "A2", 1, "P", 0);
        SearchAll("A1");
        // A1 sees both of its rows, whatever their status or age, but none of A2's; the page also
        // shows its time-window notice, here 00:00-00:00.
        Assert.Contains("<td>A1-1</td>", strHtml);
        Assert.Contains("<td>A1-2</td>", strHtml);
        Assert.DoesNotContain("A2-1", strHtml);
        Assert.Contains("except between 00:00-00:00 hrs.", strHtml);
        // A\1 must match literally: read as a LIKE pattern, the backslash would escape 1 and A1's
        // rows would show too.
        AddRequest(strPGDB, "A3-1", @"A\\1", 1, "P", 0);
        SearchAll("A%5C1");
        Assert.Contains("<td>A3-1</td>", strHtml);
        Assert.DoesNotContain("A1-1", strHtml);
    }

    [Fact]
    public void DateRangeWithStatusShowsMatchingRowsOnly()
    {
        AddRequest(strPGDB, "D1-1", "D1", 1, "P", 1);
        AddRequest(strPGDB, "D1-2", "D1", 1, "P", 5);
        AddRequest(strPGDB, "D1-3", "D1", 1, "C", 1);
        Open("D1");
        // Yesterday in the page's dd-MM-yyyy format; D1-2 is five days old and D1-3 has status C,
        // so only D1-1 fits both range and status P.
        string strDate = DateTime.Now.AddDays(-1).ToString("dd-MM-yyyy");
        Post("rdoSearch", "rdoSearch_1", "txtFromDate", strDate, "txtToDate", strDate, "ddlStatus", "P", "btnSubmit", "Submit");
        Assert.Contains("<td>D1-1</td>", strHtml);
        Assert.DoesNotContain("D1-2", strHtml);
        Assert.DoesNotContain("D1-3", strHtml);
    }

    [Fact]
    public void PageTwoHoldsTheRest()
    {
        // Twelve rows, P1-10 to P1-21; with ten per page, the second page holds only P1-20 and
        // P1-21.
        for (int i = 10; i < 22; i++)
        {
            AddRequest(strPGDB, "P1-" + i, "P1", 1, "P", 0);
        }
        SearchAll("P1");
        Assert.DoesNotContain("P1-20", strHtml);
        // Paging is a postback targeted at the grid with the argument Page$2.
        Post("rdoSearch", "rdoSearch_0", "ddlStatus", "", "__EVENTTARGET", "dgfunds", "__EVENTARGUMENT", "Page$2");
        Assert.Contains("<td>P1-20</td>", strHtml);
        Assert.Contains("<td>P1-21</td>", strHtml);
        Assert.DoesNotContain("P1-19", strHtml);
    }

    [Fact]
    public void ExcelExportHoldsAllRowsWithoutCancel()
    {
        // Eleven rows, more than one page, so the export shows that it ignores paging.
        for (int i = 10; i < 21; i++)
        {
            AddRequest(strPGDB, "E1-" + i, "E1", 1, "P", 0);
        }
        SearchAll("E1");
        // An image button posts its click coordinates as name.x and name.y, which is how the
        // server sees the Excel click.
        HttpResponseMessage objResponse = Post("rdoSearch", "rdoSearch_0", "ddlStatus", "", "imgbtnExcel.x", "4", "imgbtnExcel.y", "4");
        Assert.StartsWith("attachment; filename=FundsWithdrawalCancellationReport", objResponse.Content.Headers.ContentDisposition.ToString());
        //Mono now and then loses Response.End's abort in the page's catch, and the page follows the grid
        Assert.StartsWith("<style>", strHtml);
        // Only the exported grid is checked, up to its first table end: all 11 rows, no cancel
        // links and no bank columns.
        string strGrid = strHtml.Substring(0, strHtml.IndexOf("</table>"));
        Assert.Equal(11, Regex.Matches(strGrid, "<td>E1-").Count);
        Assert.DoesNotContain("lnkbtnCancel", strGrid);
        Assert.DoesNotContain("Bank Id", strGrid);
    }

    [Fact]
    public void NoRowsHidesTheExcelRow()
    {
        // N1 has no requests, so the grid is empty and the Excel row is not rendered.
        SearchAll("N1");
        Assert.DoesNotContain("imgbtnExcel", strHtml);
    }

    [Fact]
    public void EmptyDateIsLoggedAndThePageAnswers()
    {
        Open("M1");
        // The date search with an empty from-date must still answer 200 while logging an
        // ArgumentOutOfRangeException under BindFundWithdrawalRequests.
        HttpResponseMessage objResponse = Post("rdoSearch", "rdoSearch_1", "txtFromDate", "", "txtToDate", "10-12-2026", "ddlStatus", "", "btnSubmit", "Submit");
        Assert.Equal(HttpStatusCode.OK, objResponse.StatusCode);
        // Climbs from the test binaries' folder back to the site's App_Data log.
        Assert.Contains("BindFundWithdrawalRequests System.ArgumentOutOfRangeException", File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../src/UserControl/PaymentGateway/App_Data/PaymentGateway.log")));
    }

    [Fact]
    public void CancelOfAnotherProductGoesToTheManager()
    {
        AddRequest(strPGDB, "X1-1", "X1", 1, "P", 0);
        SearchAll("X1");
        // A pending same-day row offers a cancel link with a confirm prompt; once cancelled, it
        // shows CANCELLED and no prompt.
        Assert.Contains("confirm(", strHtml);
        CancelFirstRow();
        Assert.Contains("<td>CANCELLED</td>", strHtml);
        Assert.DoesNotContain("confirm(", strHtml);
        // After the cancel, PG has status C, two periodicity mappings with amount -1500, two
        // allocation requests with amount 150000, and the Manager database two mappings.
        Assert.Equal("C", Query(strPGDB, "SELECT cStatus FROM tblFundWithdrawalRequest WHERE sTxnRefNo = 'X1-1'"));
        Assert.Equal("2", Query(strPGDB, "SELECT COUNT(*) FROM tblFundPeriodicityMapping WHERE sTxnRefNo = 'X1-1' AND nAmount = -1500"));
        Assert.Equal("2", Query(strPGDB, "SELECT COUNT(*) FROM tblFundAllocationRequest WHERE sTxnRefNo = 'X1-1' AND nAmount = 150000"));
        Assert.Equal("2", Query(strManagerDB, "SELECT COUNT(*) FROM tblFundPeriodicityMapping WHERE sTxnRefNo = 'X1-1'"));
        List<tagDepositStruct> lstDeposits = new List<tagDepositStruct>();
        // Drains the local private queue until a two-second receive times out, which ends the loop
        // through MessageQueueException; every message must carry label 1.
        using (MessageQueue objQueue = new MessageQueue(@".\private$\pgdeposit"))
        {
            // The formatter must know tagDepositStruct to deserialise the bodies.
            objQueue.Formatter = new XmlMessageFormatter(new Type[] { typeof(tagDepositStruct) });
            try
            {
                while (true)
                {
                    Message objMessage = objQueue.Receive(TimeSpan.FromSeconds(2));
                    Assert.Equal("1", objMessage.Label);
                    lstDeposits.Add((tagDepositStruct)objMessage.Body);
                }
            }
            catch (MessageQueueException)
            {
            }
        }
        // Other tests may leave messages in the queue, so only X1-1's are kept; there must be
        // exactly one for periodicity 1 and one for 2, each a -1500 withdrawal flagged C for X1 in
        // G1.
        tagDepositStruct[] arrDeposits = lstDeposits.Where(d => d.TransactionId == "X1-1").OrderBy(d => d.Periodicity).ToArray();
        Assert.Equal(new long[] { 1, 2 }, arrDeposits.Select(d => d.Periodicity));
        Assert.All(arrDeposits, d => Assert.Equal("X1 G1 -1500 C 127.0.0.1 9.0", string.Join(" ", d.DealerId, d.GroupId, d.CashCollateral, d.RequestStatusFlag, d.ManagerId, d.ManagerVersion)));
        // ServiceListener's record of calls: the SMS must name the request, the amount 1500.00 and
        // the status Cancelled, and a fund intimation must go out for X1.
        string strServices = File.ReadAllText("/tmp/pgsite/services.txt");
        Assert.Contains("/ebuzz/sms ClientId=X1&GroupId=G1&Message=Your+fund+withdrawal+request+X1-1+of+1500.00+from+NSE+Cash+is+Cancelled", strServices);
        Assert.Contains("/odin/fundintimation ProductName=NSE+Cash&ClientId=X1", strServices);
        AddRequest(strPGDB, "X2-1", "X2", 1, "P", 0);
        SearchAll("X2");
        // The status changes to A after the grid was shown; cancelling then must send no
        // intimation for X2-1.
        Query(strPGDB, "UPDATE tblFundWithdrawalRequest SET cStatus = 'A' WHERE sTxnRefNo = 'X2-1'");
        CancelFirstRow();
        Assert.DoesNotContain("TransactionRefNo=X2-1", File.ReadAllText("/tmp/pgsite/services.txt"));
        // Cancelling must also find a client id that contains a backslash.
        AddRequest(strPGDB, "X3-1", @"X\\3", 1, "P", 0);
        SearchAll("X%5C3");
        CancelFirstRow();
        Assert.Equal("C", Query(strPGDB, "SELECT cStatus FROM tblFundWithdrawalRequest WHERE sTxnRefNo = 'X3-1'"));
    }

    [Fact]
    public void CancelOfProduct7UpdatesBothDatabases()
    {
        // Product 7 rows exist in both databases; cancelling sets C in both, creates no allocation
        // request and still sends the intimation.
        AddRequest(strPGDB, "S1-1", "S1", 7, "P", 0);
        AddRequest(strManagerDB, "S1-1", "S1", 7, "P", 0);
        SearchAll("S1");
        CancelFirstRow();
        Assert.Equal("C", Query(strPGDB, "SELECT cStatus FROM tblFundWithdrawalRequest WHERE sTxnRefNo = 'S1-1'"));
        Assert.Equal("C", Query(strManagerDB, "SELECT cStatus FROM tblFundWithdrawalRequest WHERE sTxnRefNo = 'S1-1'"));
        Assert.Equal("0", Query(strPGDB, "SELECT COUNT(*) FROM tblFundAllocationRequest WHERE sTxnRefNo = 'S1-1'"));
        Assert.Contains("TransactionRefNo=S1-1", File.ReadAllText("/tmp/pgsite/services.txt"));
    }

    [Fact]
    public void CancelIsDisabledForNonPendingEarlierDayAndInactiveUser()
    {
        // Neither an approved same-day row nor a pending row from yesterday offers cancel, though
        // R1-2 is listed.
        AddRequest(strPGDB, "R1-1", "R1", 1, "A", 0);
        AddRequest(strPGDB, "R1-2", "R1", 1, "P", 1);
        SearchAll("R1");
        Assert.Contains("<td>R1-2</td>", strHtml);
        Assert.DoesNotContain("confirm(", strHtml);
        AddRequest(strPGDB, "R2-1", "R2", 1, "P", 0);
        // Inactive=1 signs in an inactive user, for whom even a pending same-day row has no cancel
        // prompt.
        SearchAll("R2&Inactive=1");
        Assert.Contains("<td>R2-1</td>", strHtml);
        Assert.DoesNotContain("confirm(", strHtml);
    }
}
