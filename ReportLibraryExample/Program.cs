/*
 * Prints, for one year, period and account code, the period's start and end dates, the billing
 * period text, the account's display name, an invoice drilldown URL and the report font. The
 * account name comes from the client list of user "admin", and the drilldown levels come from the
 * STANDARD account code structure.
 */
using System;
using System.Collections.Generic;
using System.Data;
using IBM.TUAM;
using IBM.TUAM.Data;

/// <summary>
/// Calls IBM.TUAM.ReportLibrary as a report's expressions do, on the TUAM database that the registry names:
/// ReportLibraryExample.exe YEAR PERIOD ACCOUNTCODE
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length != 3)
        {
            Console.Error.WriteLine("usage: ReportLibraryExample.exe YEAR PERIOD ACCOUNTCODE");
            // Exit code 2 means the wrong number of arguments; 0 means success.
            return 2;
        }
        string year = args[0], period = args[1], accountCode = args[2];

        // Both dates become yyyy-MM-dd strings, which BillingPeriod and DrilldownURLforInvoice
        // then receive.
        string start = ReportLibrary.GetPeriodStart(period, year).ToString("yyyy-MM-dd");
        string end = ReportLibrary.GetPeriodEnd(period, year).ToString("yyyy-MM-dd");
        Console.WriteLine("Accounting period {0}/{1}: {2} to {3}", year, period, start, end);
        Console.WriteLine(ReportLibrary.BillingPeriod(start, end));

        string accountName = null;
        foreach (DataRow row in DataCollection.GetClientListForUser("admin").Rows)
        {
            // The trimmed code must match exactly, with case counting; the last matching row wins,
            // and accountName stays null when no row matches.
            if (row["AccountCode"].ToString().Trim().Equals(accountCode))
            {
                accountName = row["AccountName"].ToString();
            }
        }
        Console.WriteLine(ReportLibrary.DisplayAccountName(accountCode, accountName, 1, accountCode.Length));

        List<string> levels = new List<string>();
        foreach (DataRow row in DataCollection.SelectAccountCodeStructure("STANDARD", "admin").Rows)
        {
            // The lengths are joined in row order, so rows of 2, 4 and 6 give "2,4,6".
            levels.Add(row["AccountLength"].ToString());
        }
        Console.WriteLine(ReportLibrary.DrilldownURLforInvoice("R001.rdl", "http://127.0.0.1:8080/", string.Join(",", levels),
            "1", accountCode, "2", start, end));
        Console.WriteLine("Report font: {0}", ReportLibrary.Font);
        return 0;
    }
}
