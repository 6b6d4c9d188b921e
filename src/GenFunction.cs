using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Web;
using System.Web.UI;

namespace Cylaza.Mediware.CAS.Domain
{
    /// <summary>
    /// Functions shared by the prints.
    /// </summary>
    public class GenFunction
    {
        /// <summary>
        /// Registers the script to run in the browser when the page has loaded.
        /// </summary>
        public void RunScript(Page page, string script, bool addScriptTags)
        {
            page.ClientScript.RegisterStartupScript(page.GetType(), script, script, addScriptTags);
        }

        /// <summary>
        /// Puts the hospital's name and address, HTML-encoded, in place of [HospitalName] and
        /// [HospitalAddress]. The callers pass "" as option, and no option is read.
        /// </summary>
        public void HospitalInformation(ref string html, string option)
        {
            DataRow hospital = new HospitalBLL().GetHospitalInformation().Rows[0];
            html = html.Replace("[HospitalName]", HttpUtility.HtmlEncode(hospital["HOSPITAL_NAME"].ToString()));
            html = html.Replace("[HospitalAddress]", HttpUtility.HtmlEncode(hospital["HOSPITAL_ADDRESS"].ToString()));
        }

        public string GetDateString(DateTime date, string format)
        {
            return date.ToString(format, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Appends a dated entry with the message and the exception's stack trace to
        /// App_Data/ErrorLog.txt under the web root. The callers pass "" for the last two, and
        /// neither is read.
        /// </summary>
        public void AddToLogFile(string message, Exception ex, string source, string user)
        {
            string folder = Path.Combine(HttpRuntime.AppDomainAppPath, "App_Data");
            Directory.CreateDirectory(folder);
            File.AppendAllText(Path.Combine(folder, "ErrorLog.txt"),
                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + " " + message + Environment.NewLine + ex.StackTrace + Environment.NewLine + Environment.NewLine);
        }
    }
}
