/*
 * Renders two printable store documents into the page's print area, chosen by the Type query value
 * on the first load: a purchase order marking list and a damage entry. Each print method reads an
 * HTML template from the application's html folder and passes it by reference to
 * GenFunction.HospitalInformation. It then replaces bracketed placeholders with supplier or store
 * details, dates and an HTML item table built from rows that PharmacyStoreBLL loads by query
 * values. The finished text goes into PrintAreaDiv, and any exception is logged with the request
 * URL and replaced by a short message. NumberToWords separately spells an amount in the lakh and
 * crore system, using currency names read from the database.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Cylaza.Mediware.CAS.Domain;


public partial class Store_StorePrint : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Printing happens only on the first request, not on postbacks. Any other Type value, or a
    /// missing one, leaves the page without a print.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // The comparison is exact and case-sensitive, so a value such as
            // "purchaseordermarking" matches neither branch.
            if (Request["Type"] == "PurchaseOrderMarking")
                Purchaseseordermarkingprint(Request["sucode"]);
            else if (Request["Type"] == "DamageEntry")
                DamageEntryprint(Request["counter"], Request["slno"], Request["No"], Request["canceld"]);
        }
    }

    /// <summary>
    /// Spells a non-negative amount in words, grouping the whole part into hundreds, thousand, lakh
    /// and crore and treating the two-digit fraction as a coin count. For 12.34 the result is the
    /// words for 12, the currency name, " and ", the words for 34, the coin notation and " Only".
    /// </summary>
    public static string NumberToWords(decimal Num)
    {

        string result = "";

        DataTable dtCurr = new DataTable();

        string strInWord = "";

        StringBuilder display = new StringBuilder();

        // Rounds to two places by formatting without digit grouping and parsing back, so 12.3456
        // becomes 12.35 and Convert.ToDecimal never meets a thousands separator.
        Num = Convert.ToDecimal(Strings.FormatNumber(Num, 2, Microsoft.VisualBasic.TriState.False, Microsoft.VisualBasic.TriState.UseDefault, Microsoft.VisualBasic.TriState.False));
        // Convert.ToInt32 throws OverflowException for a whole part above Int32.MaxValue, so the
        // largest amount that can be spelled is about 214 crore.
        int n = Convert.ToInt32(Math.Floor(Num));

        // The fraction becomes a whole number of hundredths: 12.34 gives n = 12 and Decimals =
        // 34.00.
        decimal Decimals = (Num - n) * 100;

        string[] unitWords = {  "",  "One ",  "Two ",  "Three ",  "Four ",  "Five ",  "Six ",  "Seven ",  "Eight ",  "Nine "};
        string[] teenWords = {   "Ten ",   "Eleven ",   "Twelve ",   "Thirteen ",   "Fourteen ",   "Fifteen ",   "Sixteen ",   "Seventeen ",   "Eighteen ",   "Nineteen "};
        string[] tensWords = { "Twenty ",  "Thirty ",  "Forty ",  "Fifty ",  "Sixty ",  "Seventy ",  "Eighty ",  "Ninety "};
        // Indexed by group position minus one: group 1 is thousands, group 2 lakhs and group 3
        // crores.
        string[] thousands = { "Thousand ",  "Lakh ",  "Crore "};
        int[] NumArray = new int[5];
        int i = 0;

        // Only an amount of nothing at all returns just "Zero". Below one, the whole part reads
        // "Zero" and the currency name and coin part follow.
        if (Num == 0)
        {
            result = "Zero";
        }
        else
        {
            if (n == 0)
                display.Append("Zero ");
            // Splits n into groups. For 12345678: NumArray[0] = 678, n / 1000 = 12345, n / 100000
            // = 123 and n / 10000000 = 1. After the higher groups are subtracted, NumArray[1] = 45
            // thousands, NumArray[2] = 23 lakhs and NumArray[3] = 1 crore. Only the crore group
            // can exceed 99.
            NumArray[0] = n % 1000;
            NumArray[1] = n / 1000;
            NumArray[2] = n / 100000;
            NumArray[1] = NumArray[1] - (100 * NumArray[2]);
            NumArray[3] = n / 10000000;
            // The lakh count is reduced only after the thousands step has used its unreduced
            // value. Swapping the two steps would give 12345 - 2300 = 10045 thousands in the
            // example above.
            NumArray[2] = NumArray[2] - (100 * NumArray[3]);

            // Finds the highest non-zero group, where the spelling starts. When n is 0 every group
            // is zero and i stays 0, so the loop below adds nothing after "Zero ".
            for (int InnerLoop = 3; InnerLoop >= 0; InnerLoop--)
            {
                if (NumArray[InnerLoop] != 0)
                {
                    i = InnerLoop;
                    break;
                }
            }

            for (int j = i; j >= 0; j--)
            {
                if (NumArray[j] == 0)
                    continue;
                // Splits a group of up to three digits. For 678: units = 8, tens = 67 - 60 = 7 and
                // hundreds = 6, which gives "Six Hundred ", " and ", then "Seventy Eight ".
                int units = NumArray[j] % 10;
                int tens = NumArray[j] / 10;
                int hundreds = NumArray[j] / 100;
                tens = tens - (10 * hundreds);
                if (hundreds > 0)
                    display.Append(unitWords[hundreds] + "Hundred ");
                if (units > 0 || tens > 0)
                {
                    if (hundreds > 0)
                        display.Append(" and ");
                    // A tens digit of 0 uses the unit word alone, and 1 picks the teen word by the
                    // unit digit, so 15 gives "Fifteen ". From 2 up, tensWords is offset by two,
                    // so 40 gives tensWords[2], "Forty ".
                    if (tens == 0)
                        display.Append(unitWords[units]);
                    else if (tens == 1)
                        display.Append(teenWords[units]);
                    else
                        display.Append(tensWords[tens - 2] + unitWords[units]);
                }
                // Every non-zero group gets its name, so a crore group of 100 prints "One Hundred
                // Crore ".
                if (j != 0)
                    display.Append(thousands[j - 1]);
            }

            string decimal_word = "";
            // The coin part is spelled by calling this method again on the hundredths. That inner
            // call has no fraction, so it returns the words followed by the currency name.
            if (Decimals > 0)
                decimal_word = NumberToWords(Decimals);

            PharmacyStoreBLL Clspharmacy;
            Clspharmacy = new PharmacyStoreBLL();

            // The currency name and coin notation come from the first row of GetCurrency, and an
            // empty table makes Rows[0] throw. The recursive call reads the table too, so an
            // amount with a fraction reads it twice.
            dtCurr = Clspharmacy.GetCurrency();

            if (decimal_word.Trim().Length > 0)
            {
                // Every occurrence of the currency name is removed from the coin words, so the
                // name appears only once, before " and ".
                if (decimal_word.Contains(Conversions.ToString(dtCurr.Rows[0]["CURRANCY"])))
                    decimal_word = decimal_word.Replace(Conversions.ToString(dtCurr.Rows[0]["CURRANCY"]), "");
                strInWord = display.ToString() + dtCurr.Rows[0]["CURRANCY"] + " and " + decimal_word + dtCurr.Rows[0]["COINNOTATION"] + " Only";
            }
            else
            {
                // Without a coin part the result ends at the currency name, with no " Only".
                strInWord = display.ToString() + dtCurr.Rows[0]["CURRANCY"];
            }


            result = strInWord;
        }

        return result;
    }

    //********************  PurchaseOrderMarking Print  ******************************************************************//

    private void Purchaseseordermarkingprint(string sucode = "")
    {

        // Builds the purchase order marking print. Supplier details from the first loaded row go
        // into [Supplier1], the print time goes into [Date], and an item table grouped under
        // outlet headings goes into [Details].
        string strHtml = "";
        string PreviousOutletCode = "";
        System.IO.StreamReader reader;
        System.Data.DataTable dtPurchase = new System.Data.DataTable();
        int i = 0;
        GenFunction ObjFun;
        string Path;
        System.IO.FileInfo ofile;
        try
        {
            // The title is blanked on the server, and the .TitleDisplay elements are hidden on the
            // client by the script registered below.
            spTitle.InnerText = "";
            // The template is read from the html folder under the application root. A missing file
            // throws, and the exception is logged and told in the print area.
            Path = Server.MapPath("~") + "\\html\\";
            ofile = new System.IO.FileInfo(Path + "purchaseordermarking.htm");
            reader = ofile.OpenText();
            // The template text is HTML-decoded before the placeholders are replaced, so entities
            // in the file become their characters.
            strHtml = Server.HtmlDecode(reader.ReadToEnd());
            reader.Close();
            var objHospital = new HospitalBLL();
            var HtmlOp = default(System.Web.UI.HtmlTextWriter);
            string supD = "", TmpO = "";
            PharmacyStoreBLL ObjStBAL = new PharmacyStoreBLL();
            dtPurchase = new System.Data.DataTable();
            StringBuilder ListDetails = new StringBuilder();
            StringBuilder ItemDetails = new StringBuilder();
            int Tbill = 0;
            string temp1 = "";
            string DateFrom;
            string OutletCode;
            ObjFun = new GenFunction();
            ObjFun.RunScript(this, "$('.TitleDisplay').hide();", true);
            // Rows are loaded by the request's sucode and counter values. With no rows, [Details]
            // is replaced by an empty string, while [Supplier1] and [Date] stay in the page as
            // written.
            dtPurchase = ObjStBAL.LoadpurchaseforPrint(Request["sucode"], Request["counter"]);
            if (dtPurchase.Rows.Count > 0)
            {
                // Called only when rows exist and before any placeholder here is replaced, so
                // whatever it writes into the template is in place first.
                ObjFun.HospitalInformation(ref strHtml, "");
                ListDetails = new StringBuilder();
                ListDetails.AppendLine("<table style='width:100%;'>");
                // Each supplier line is written only when its column is not DBNull. All of them
                // come from the first row, so only that row's supplier is printed.
                if (!Information.IsDBNull(dtPurchase.Rows[0]["SUC_NAME"]))
                {
                    ListDetails.AppendLine("<tr>");
                    // An ampersand is spaced out before proper-casing ("a&b" becomes "a & b"), and
                    // the text is HTML-encoded last, so the ampersand reaches the page as &amp;.
                    ListDetails.AppendLine("<td> Supplier Name:</td><td><b>" + HttpUtility.HtmlEncode(Strings.StrConv(dtPurchase.Rows[0]["SUC_NAME"].ToString().Replace("&", " & "), Microsoft.VisualBasic.VbStrConv.ProperCase, 0)) + "</b></td></tr>");
                }
                if (! Information.IsDBNull(dtPurchase.Rows[0]["address1"]))
                {
                    ListDetails.AppendLine("<tr>");
                    ListDetails.AppendLine("<td>Address:</td><td><b>" + HttpUtility.HtmlEncode(Strings.StrConv(dtPurchase.Rows[0]["address1"].ToString().Replace("&", " & "), Microsoft.VisualBasic.VbStrConv.ProperCase, 0)) + "</b></td></tr>");
                }
                if (!Information.IsDBNull(dtPurchase.Rows[0]["address2"]))
                {
                    ListDetails.AppendLine("<tr>");
                    ListDetails.AppendLine("<td></td><td><b>" + HttpUtility.HtmlEncode(Strings.StrConv(dtPurchase.Rows[0]["address2"].ToString().Replace("&", " & "), Microsoft.VisualBasic.VbStrConv.ProperCase, 0)) + "</b></td></tr>");
                }
                if (!Information.IsDBNull(dtPurchase.Rows[0]["contact"]))
                {
                    ListDetails.AppendLine("<tr>");
                    ListDetails.AppendLine("<td>Contact:</td><td><b>" + HttpUtility.HtmlEncode(Strings.StrConv(Conversions.ToString(dtPurchase.Rows[0]["contact"]), Microsoft.VisualBasic.VbStrConv.ProperCase, 0)) + "</b></td></tr>");
                }
                ListDetails.AppendLine("</table>");
                strHtml = strHtml.Replace("[Supplier1]", ListDetails.ToString());
                // The print time is the server clock in 12-hour form with AM/PM. It uses the
                // invariant culture so the separators do not follow the server's culture settings.
                DateFrom = DateTime.Now.ToString("dd/MM/yyyy hh:mm:ss tt", System.Globalization.CultureInfo.InvariantCulture);
                strHtml = strHtml.Replace("[Date]", DateFrom);
                ItemDetails = new StringBuilder();
                ItemDetails.AppendLine("<h1 style='text-align:center;'>Purchase Order Marking</h1>");
                ItemDetails.AppendLine("<div style='height:150px;overflow:auto;'>");
                ItemDetails.AppendLine("<table class='TableData' style='width:100%;border: 1px solid gray;overflow:scroll;'>");
                ItemDetails.AppendLine("<tr style='border-bottom: 1px solid gray;'>");
                ItemDetails.AppendLine("<th class='TableHead' align='left' style='font-weight:bold;font-size:14px; height:30px;'>Item Description</th>");
                ItemDetails.AppendLine("<th class='TableHead' align='left' style='width:15%;font-weight:bold;font-size:14px;height:30px; width:80px;'>Store Stock</th>");
                ItemDetails.AppendLine("<th class='TableHead' align='left' style='font-weight:bold;font-size:14px;height:30px;width:100px;' >Outlet Stock</th>");
                ItemDetails.AppendLine("<th class='TableHead' align='left' style='font-weight:bold;font-size:14px;height:30px;width:60px;' >Quantity</th>");
                ItemDetails.AppendLine("<th class='TableHead' align='left' style='font-weight:bold;font-size:14px;height:30px;width:60px;' >Free</th>");
                ItemDetails.AppendLine("<th class='TableHead' align='left' style='font-weight:bold;font-size:14px;height:30px;width:60px;'>Rate</th>");
                ItemDetails.AppendLine("</tr>");
                int loopTo = dtPurchase.Rows.Count - 1;
                for (i = 0; i <= loopTo; i++)
                {
                    OutletCode = Conversions.ToString(dtPurchase.Rows[i]["OU_CODE"]);
                    // An outlet heading row is written each time OU_CODE differs from the previous
                    // row's code. The rows must therefore arrive ordered by outlet, or the same
                    // outlet heading repeats. PreviousOutletCode starts empty, so the first row gets a heading
                    // whenever its code is non-empty.
                    if ((PreviousOutletCode ?? "") != (OutletCode ?? ""))
                    {
                        // The outlet heading spans all six columns, and the first item of that
                        // outlet follows it in the same branch.
                        ItemDetails.AppendLine("<tr>");
                        ItemDetails.AppendLine("<td colspan='6' class='TableData' style='font-size:12px;height:20px;'>Outlet:<Span style='font-size:14px; font-weight:bold;'>" + HttpUtility.HtmlEncode(Strings.StrConv(dtPurchase.Rows[i]["OUC_DESC"].ToString(), Microsoft.VisualBasic.VbStrConv.ProperCase, 0)) + "</span></td>");
                        ItemDetails.AppendLine("</tr>");
                        ItemDetails.AppendLine("<tr>");
                        ItemDetails.AppendLine("<td class='TableData' style='height:20px;'>" + HttpUtility.HtmlEncode(dtPurchase.Rows[i]["ITC_DESC"].ToString().Replace("&", " & ")) + "</td>");
                        // The "##.00" format always shows two decimals but no leading zero below
                        // one: 12.5 prints "12.50" and 0.5 prints ".50".
                        ItemDetails.AppendLine("<td class='TableData' style='height:20px;text-align:right'>" + Strings.Format(dtPurchase.Rows[i]["ORN_QOH"], "##.00") + "</td>");
                        ItemDetails.AppendLine("<td class='TableData' style='height:20px;text-align:right'>" + Strings.Format(dtPurchase.Rows[i]["orn_phqoh"], "##.00") + "</td>");
                        ItemDetails.AppendLine("<td class='TableData' style='height:20px;text-align:right'>" + Strings.Format(dtPurchase.Rows[i]["ORN_MANUAL"], "##.00") + "</td>");
                        ItemDetails.AppendLine("<td class='TableData' style='height:20px;text-align:right'>" + Strings.Format(dtPurchase.Rows[i]["ORN_Free"], "##.00") + "</td>");
                        ItemDetails.AppendLine("<td class='TableData' style='height:20px;text-align:right'>" + Strings.Format(dtPurchase.Rows[i]["PDN_RATE"], "##.00") + "</td>");
                    }
                    else
                    {
                        ItemDetails.AppendLine("<tr>");
                        ItemDetails.AppendLine("<td class='TableData' style='height:20px;'>" + HttpUtility.HtmlEncode(dtPurchase.Rows[i]["ITC_DESC"].ToString().Replace("&", " & ")) + "</td>");
                        ItemDetails.AppendLine("<td class='TableData' style='height:20px;text-align:right'>" + Strings.Format(dtPurchase.Rows[i]["ORN_QOH"], "##.00") + "</td>");
                        ItemDetails.AppendLine("<td class='TableData' style='height:20px;text-align:right'>" + Strings.Format(dtPurchase.Rows[i]["orn_phqoh"], "##.00") + "</td>");
                        ItemDetails.AppendLine("<td class='TableData' style='height:20px;text-align:right'>" + Strings.Format(dtPurchase.Rows[i]["ORN_MANUAL"], "##.00") + "</td>");
                        ItemDetails.AppendLine("<td class='TableData' style='height:20px;text-align:right'>" + Strings.Format(dtPurchase.Rows[i]["ORN_Free"], "##.00") + "</td>");
                        ItemDetails.AppendLine("<td class='TableData' style='height:20px;text-align:right'>" + Strings.Format(dtPurchase.Rows[i]["PDN_RATE"], "##.00") + "</td>");
                    }

                    PreviousOutletCode = OutletCode;
                }
                ItemDetails.AppendLine(" </tr>  </table>");
                ItemDetails.AppendLine("</div>");
            }

            var obJ = new System.IO.StringWriter();
            HtmlOp = new System.Web.UI.HtmlTextWriter(obJ);
            strHtml = strHtml.Replace("[Details]", ItemDetails.ToString());
            // The whole page text goes into the div as raw HTML; the database text fields were
            // HTML-encoded as they were written into it.
            PrintAreaDiv.InnerHtml = strHtml;


        }

        catch (Exception objEx)
        {
            GenFunction objErr = new GenFunction();
            // Any failure is written to the log file, and the print area says that the print failed.
            objErr.AddToLogFile("Method : " + System.Reflection.MethodBase.GetCurrentMethod().Name + " , Exception: " + objEx.Message + " Exception Path : " + System.Web.HttpContext.Current.Request.RawUrl, objEx, "", "");
            PrintAreaDiv.InnerHtml = "The print could not be made. The error has been logged.";
        }
    }

    //********************  DamageEntry Print  ******************************************************************//


    private void DamageEntryprint(string counter = "", string slno = "", string No = "", string canceld = "")
    {

        // Builds the damage entry print. The store name, entry number and entry date fill [store],
        // [slno] and [date]. A numbered item table with quantity and amount totals fills
        // [Details], and the user code and print time fill [User] and [Date].
        string strHtml = "";
        string Tmp = "";
        System.IO.StreamReader reader;
        System.Data.DataTable dtDamageEntry = new System.Data.DataTable();
        int i = 0;
        GenFunction ObjFun;
        string Path;
        string CancelledNote = "";
        System.IO.FileInfo ofile;
        try
        {
            spTitle.InnerText = "";
            Path = Server.MapPath("~") + "\\html\\";
            ofile = new System.IO.FileInfo(Path + "DamageEntry.htm");
            reader = ofile.OpenText();
            strHtml = Server.HtmlDecode(reader.ReadToEnd());
            reader.Close();
            var objHospital = new HospitalBLL();
            var HtmlOp = default(System.Web.UI.HtmlTextWriter);
            string temp1 = "";
            PharmacyStoreBLL ObjStBAL = new PharmacyStoreBLL();
            dtDamageEntry = new System.Data.DataTable();
            StringBuilder ListDetails = new StringBuilder();
            StringBuilder ItemDetails = new StringBuilder();
            string QOHPack = "";
            string PackCode = "";
            string Code = "";
            int Tsno = 0;
            ObjFun = new GenFunction();
            double TPrice = 0;
            double TQty = 0;
            ObjFun.RunScript(this, "$('.TitleDisplay').hide();", true);

            // Only the exact value "C" marks the entry as cancelled. The note is then shown in red
            // beside the heading.
            if (Request["canceld"] == "C")
            {
                CancelledNote = "Cancelled";
            }
            // Rows are loaded by the request's slno and counter values. With no rows, only [User],
            // [Date] and [Details] are replaced below.
            dtDamageEntry = ObjStBAL.LoadDamageEntryforPrint(Request["slno"], Request["counter"]);
            if (dtDamageEntry.Rows.Count > 0)
            {
                ObjFun.HospitalInformation(ref strHtml, "");
                
                if (!Information.IsDBNull(dtDamageEntry.Rows[0]["STC_DESC"]))
                {
                    strHtml = strHtml.Replace("[store]", HttpUtility.HtmlEncode(Strings.StrConv(Conversions.ToString(dtDamageEntry.Rows[0]["STC_DESC"]), Microsoft.VisualBasic.VbStrConv.ProperCase, 0)));
                }
                // [slno] comes from the number passed in, not from the rows. A null or empty
                // number leaves the placeholder in place.
                if ((No ?? "") != "")
                {
                    strHtml = strHtml.Replace("[slno]", HttpUtility.HtmlEncode(No));
                }
                if (!Information.IsDBNull(dtDamageEntry.Rows[0]["DMD_DATE"]))
                {
                    // The lower-case [date] is the entry date and is separate from [Date], which
                    // is filled later with the print time, because string Replace is
                    // case-sensitive.
                    strHtml = strHtml.Replace("[date]", ObjFun.GetDateString(Conversions.ToDate(dtDamageEntry.Rows[0]["DMD_DATE"]), "dd/MM/yyyy"));
                }
                ItemDetails = new StringBuilder();
                ItemDetails.AppendLine("<h1 style='text-align:center;'>Damage Item<span style='color:red; font-size:12px;'>&nbsp;&nbsp;" + CancelledNote +"</span></h1>");
                ItemDetails.AppendLine("<hr style='width: 15%;margin-left: 42.5%;' /><br />");
                
                ItemDetails.AppendLine("<div style='height:250px;overflow:auto;'>");
                ItemDetails.AppendLine("<table class='TableData' style='width:100%;border: 1px solid gray;overflow:scroll;'>");
                ItemDetails.AppendLine("<tr style='border-bottom: 1px solid gray;'>");
                ItemDetails.AppendLine("<th class='TableHead' align='left' style='width:15px;font-weight:bold;'>SL#</th>");
                ItemDetails.AppendLine("<th class='TableHead' align='left' style='font-weight:bold;font-size:14px; height:30px; width:20px;'>Category</th>");
                ItemDetails.AppendLine("<th class='TableHead' align='left' style='width:15%;font-weight:bold;font-size:14px;height:30px; width:30px;'>Description</th>");
                ItemDetails.AppendLine("<th class='TableHead' align='left' style='font-weight:bold;font-size:14px;height:30px;width:30px;' >Batch No.</th>");
                ItemDetails.AppendLine("<th class='TableHead' align='left' style='font-weight:bold;font-size:14px;height:30px;width:30px;' >Exp.Date</th>");
                ItemDetails.AppendLine("<th class='TableHead' align='right' style='font-weight:bold;font-size:14px;height:30px;width:30px;' >Quantity</th>");
                ItemDetails.AppendLine("<th class='TableHead' align='right' style='font-weight:bold;font-size:14px;height:30px;width:30px;'>Purchase Rate</th>");
                ItemDetails.AppendLine("<th class='TableHead' align='right' style='font-weight:bold;font-size:14px;height:30px;width:30px;'>Amount</th>");
                ItemDetails.AppendLine("</tr>");
                int loopTo = dtDamageEntry.Rows.Count - 1;
                for (i = 0; i <= loopTo; i++)
                {
                    // Serial numbers count from 1 in row order.
                    Tsno = Tsno + 1;
                    ItemDetails.AppendLine("<tr>");
                    ItemDetails.AppendLine("<td class='TableData'>" + Conversions.ToString(Tsno) + "</td>");
                    ItemDetails.AppendLine("<td class='TableData' style='height:20px;'>" + HttpUtility.HtmlEncode(dtDamageEntry.Rows[i]["MCC_ALIAS"].ToString().Replace("&", " & ")) + "</td>");
                    ItemDetails.AppendLine("<td class='TableData' style='height:20px;'>" + HttpUtility.HtmlEncode(dtDamageEntry.Rows[i]["itc_desc"].ToString().Replace("&", " & ")) + "</td>");
                    ItemDetails.AppendLine("<td class='TableData' style='height:20px;'>" + HttpUtility.HtmlEncode(dtDamageEntry.Rows[i]["ITC_BATCHNO"].ToString()) + "</td>");
                    ItemDetails.AppendLine("<td class='TableData' style='height:20px;'>" + HttpUtility.HtmlEncode(dtDamageEntry.Rows[i]["ITD_EXPDATE"].ToString()) + "</td>");
                    ItemDetails.AppendLine("<td class='TableData' style='height:20px;text-align:right'>" + Strings.Format(dtDamageEntry.Rows[i]["DAN_QTY"], "##.00") + "</td>");
                    // The purchase rate is printed as its plain string rather than through
                    // "##.00", so it keeps whatever decimals the value has.
                    ItemDetails.AppendLine("<td class='TableData' style='height:20px;text-align:right'>" + HttpUtility.HtmlEncode(Conversions.ToString(dtDamageEntry.Rows[i]["ITN_PRATE"])) + "</td>");
                    ItemDetails.AppendLine("<td class='TableData' style='height:20px;text-align:right'>" + Strings.Format(dtDamageEntry.Rows[i]["DAN_AMOUNT"], "##.00") + "</td>");
                    // The totals are the sums of the values, so two amounts of 10.40 print 20.80.
                    // Conversion.Val turns a null or non-numeric value into 0.
                    TPrice = TPrice + Conversion.Val(dtDamageEntry.Rows[i]["DAN_AMOUNT"]);
                    TQty = TQty + Conversion.Val(dtDamageEntry.Rows[i]["DAN_QTY"]); 
                }

                ItemDetails.AppendLine(" </tr>");
                // The total row leaves four cells empty and puts the label in the fifth. The
                // quantity total then falls under Quantity, and the amount total under Amount
                // after an empty Purchase Rate cell.
                ItemDetails.AppendLine("<tr><td></td><td></td><td></td><td></td><td style='font-size:14px;font-weight:bold;text-align:right;'> Total:</td>");
                ItemDetails.AppendLine("<td class='TableData' style='height:20px;text-align:right;font-size:14px;font-weight:bold;'>" + Strings.Format(TQty, "##.00") + "</td><td></td>");
                ItemDetails.AppendLine("<td class='TableData' style='height:20px;text-align:right; font-size:14px; font-weight:bold;'>" + Strings.Format(TPrice, "##.00") + "</td>");
                ItemDetails.AppendLine(" </tr>  </table>");
                ItemDetails.AppendLine("</div>");
            }

            var obJ = new System.IO.StringWriter();
            HtmlOp = new System.Web.UI.HtmlTextWriter(obJ);
            // The user code comes from session state, which the page's IRequiresSessionState
            // marker makes available. These three replacements run even when no rows load.
            strHtml = strHtml.Replace("[User]", HttpUtility.HtmlEncode(Conversions.ToString(Session["UserCode"])));
            strHtml = strHtml.Replace("[Date]", DateTime.Now.ToString("dd/MM/yyyy hh:mm:ss tt", System.Globalization.CultureInfo.InvariantCulture));
            strHtml = strHtml.Replace("[Details]", ItemDetails.ToString());

            PrintAreaDiv.InnerHtml = strHtml;

           
           
        }

        catch (Exception objEx)
        {
            GenFunction objErr = new GenFunction();
            objErr.AddToLogFile("Method : " + System.Reflection.MethodBase.GetCurrentMethod().Name + " , Exception: " + objEx.Message + " Exception Path : " + System.Web.HttpContext.Current.Request.RawUrl, objEx, "", "");
            // The try block covers reading the template too, so a missing DamageEntry.htm ends
            // here with the logged error and this message.
            PrintAreaDiv.InnerHtml = "The print could not be made. The error has been logged.";
        }
    }
}
