public partial class Store_StorePrint
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spTitle;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl PrintAreaDiv;
}
