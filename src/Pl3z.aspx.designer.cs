public partial class adminZ_WebOter_Pl3z {
    
    protected global::adminZ_MWebOter_WebSetup_Pl_MenuToolsBar WebSetup_Pl_MenuToolsBar;
    
    protected global::System.Web.UI.WebControls.Label LabNowDate;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell Labtmwindate;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell Labtmwinno;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputText WagerTxt;
    
    protected global::System.Web.UI.HtmlControls.HtmlTable TSetupPl;
    
    protected global::System.Web.UI.HtmlControls.HtmlTable glist_table;
}
