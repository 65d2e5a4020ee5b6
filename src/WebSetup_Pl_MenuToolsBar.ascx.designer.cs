public partial class adminZ_MWebOter_WebSetup_Pl_MenuToolsBar {
    
    protected global::System.Web.UI.WebControls.Label LabGameCaption;
    
    protected global::System.Web.UI.WebControls.HyperLink LinkGameD3;
    
    protected global::System.Web.UI.WebControls.HyperLink LinkGameP3;
}
