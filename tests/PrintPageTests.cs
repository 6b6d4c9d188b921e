/*
 * Runs end-to-end checks against a running web site: the TestRows fixture loads data.sql into the
 * StoreDb database once for the test class, then each test fetches Store_StorePrint.aspx over HTTP
 * and searches the returned HTML for supplier, outlet, damage-entry and hospital text, or reads
 * the site's error log.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Npgsql;
using Xunit;

/// <summary>
/// Loads data.sql, the tests' own rows, into the database that the running site reads.
/// </summary>
public class TestRows
{
    public readonly string HospitalName;

    public TestRows()
    {
        using (NpgsqlConnection connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["StoreDb"].ConnectionString))
        {
            connection.Open();
            // The whole data.sql runs as one command, so the file can hold several statements.
            new NpgsqlCommand(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.sql")), connection).ExecuteNonQuery();
            HospitalName = (string)new NpgsqlCommand("SELECT hospital_name FROM hospital", connection).ExecuteScalar();
        }
    }
}

/// <summary>
/// Fetches the prints from the site that scripts/start.sh serves.
/// </summary>
public class PrintPageTests : IClassFixture<TestRows>
{
    /// <summary>
    /// The port comes from the PORT environment variable and falls back to 8088 when it is unset.
    /// </summary>
    static readonly string Site = "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("PORT") ?? "8088");
    const string Page = "/src/Store_StorePrint.aspx";
    readonly TestRows rows;
    /// <summary>
    /// The cookie container keeps the stub sign-in's cookie through its ReturnUrl redirect; xUnit
    /// builds a new instance per test, so cookies don't carry between tests.
    /// </summary>
    readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });

    public PrintPageTests(TestRows rows)
    {
        this.rows = rows;
    }

    string Get(string path)
    {
        return client.GetStringAsync(Site + path).Result;
    }

    static int Count(string html, string text)
    {
        // Regex.Escape makes the text match literally, so characters such as '.' or '(' carry no
        // pattern meaning.
        return Regex.Matches(html, Regex.Escape(text)).Count;
    }

    [Fact]
    public void Purchase_order_marking_prints_the_supplier_and_its_lines_under_each_outlet_once()
    {
        string html = Get(Page + "?Type=PurchaseOrderMarking&sucode=TSTA&counter=TSTS");

        Assert.Contains("<b>Acme Pharma &amp; Co</b>", html);
        Assert.Contains("<b>12 Mill Road</b>", html);
        Assert.Contains("<b>North Town</b>", html);
        Assert.Contains("<b>Ravi Kumar</b>", html);
        Assert.Contains(rows.HospitalName, html);
        Assert.Contains("$('.TitleDisplay').hide();", html);
        // Each outlet name appearing once shows the lines are grouped under a single heading per
        // outlet.
        Assert.Equal(1, Count(html, ">Casualty</span>"));
        Assert.Equal(1, Count(html, ">Ward Five</span>"));
        // The item positions between the two outlet headings show Paracetamol and Ibuprofen under
        // Casualty and Cetirizine under Ward Five.
        int casualty = html.IndexOf(">Casualty<"), wardFive = html.IndexOf(">Ward Five<");
        Assert.InRange(html.IndexOf(">Paracetamol 500<"), casualty, wardFive);
        Assert.InRange(html.IndexOf(">Ibuprofen 400<"), casualty, wardFive);
        Assert.True(html.IndexOf(">Cetirizine 10<") > wardFive);
        Assert.Contains("text-align:right'>100.00</td>", html);
        Assert.Contains("text-align:right'>3.25</td>", html);
    }

    [Fact]
    public void Supplier_without_lines_prints_no_details()
    {
        string html = Get(Page + "?Type=PurchaseOrderMarking&sucode=TSTN&counter=TSTS");

        // A supplier with no lines leaves the [Supplier1] placeholder unfilled and prints no
        // heading.
        Assert.Contains("[Supplier1]", html);
        Assert.DoesNotContain("Purchase Order Marking", html);
    }

    [Fact]
    public void Cancelled_damage_entry_prints_its_lines_totals_and_the_signed_in_user()
    {
        string print = Page + "?Type=DamageEntry&slno=D1&counter=TSTS&No=7&canceld=C";
        // The stub page signs in as U42 and forwards to the print via ReturnUrl, so the print sees
        // a signed-in user.
        string html = Get("/stubs/SignIn.aspx?UserCode=U42&ReturnUrl=" + Uri.EscapeDataString(print));

        Assert.Contains("Store: <b>Main Store</b>", html);
        Assert.Contains("Entry No: <b>7</b>", html);
        Assert.Contains("Entry Date: <b>07/03/2026</b>", html);
        Assert.Contains(rows.HospitalName, html);
        Assert.Contains("<td class='TableData'>1</td>", html);
        Assert.Contains("<td class='TableData'>2</td>", html);
        Assert.Contains(">05/2027<", html);
        Assert.Contains("font-weight:bold;'>3.50</td>", html);
        Assert.Contains("font-weight:bold;'>20.80</td>", html);
        // canceld=C in the query string brings this note; the next test checks that it is absent
        // without it.
        Assert.Contains("&nbsp;&nbsp;Cancelled</span>", html);
        Assert.Contains("Printed by: U42", html);
    }

    [Fact]
    public void Damage_entry_without_canceld_has_no_Cancelled_note()
    {
        string html = Get(Page + "?Type=DamageEntry&slno=D1&counter=TSTS&No=7");

        Assert.Contains("font-weight:bold;'>20.80</td>", html);
        Assert.DoesNotContain("Cancelled", html);
    }

    [Fact]
    public void Print_that_fails_leaves_an_entry_in_the_error_log()
    {
        string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "App_Data", "ErrorLog.txt");
        // A fresh GUID makes the expected log entry unique to this run, so an older entry cannot
        // pass the check.
        string marker = "NoSlno" + Guid.NewGuid().ToString("N");

        // Leaving out slno makes the damage query fail, and the page logs that failure with the
        // request path.
        Get(Page + "?Type=DamageEntry&counter=" + marker);

        Assert.Contains("Method : DamageEntryprint , Exception: Parameter 'slno' must have its value set Exception Path : " + Page + "?Type=DamageEntry&counter=" + marker, File.ReadAllText(log));
    }
}
