public partial class Login {
    
    protected global::System.Web.UI.WebControls.TextBox TxtName;
    
    protected global::System.Web.UI.WebControls.TextBox TxtPass;
    
    protected global::System.Web.UI.WebControls.Label LabMsg;
}
