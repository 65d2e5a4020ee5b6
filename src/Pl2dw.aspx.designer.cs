public partial class adminZ_WebOter_Pl2dw {
    
    protected global::adminZ_MWebOter_WebSetup_Pl_MenuToolsBar WebSetup_Pl_MenuToolsBar;
    
    protected global::System.Web.UI.WebControls.Label LabNowDate;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell Labtmwindate;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell Labtmwinno;
    
    protected global::System.Web.UI.WebControls.Label LabCaption;
    
    protected global::System.Web.UI.HtmlControls.HtmlAnchor page1;
    
    protected global::System.Web.UI.HtmlControls.HtmlAnchor page2;
    
    protected global::System.Web.UI.HtmlControls.HtmlAnchor page3;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputText WagerTxt;
    
    protected global::System.Web.UI.HtmlControls.HtmlTable TSetupPl;
    
    protected global::System.Web.UI.HtmlControls.HtmlTable glist_table;
}
