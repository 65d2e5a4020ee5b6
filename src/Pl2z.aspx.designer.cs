public partial class adminZ_WebOter_Pl2z {
    
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    
    protected global::System.Web.UI.HtmlControls.HtmlSelect ltype;
    
    protected global::System.Web.UI.HtmlControls.HtmlSelect pct;
    
    protected global::System.Web.UI.WebControls.Label LabReftime;
    
    protected global::System.Web.UI.HtmlControls.HtmlSelect retime;
    
    protected global::adminZ_MWebOter_WebSetup_Pl_MenuToolsBar WebSetup_Pl_MenuToolsBar;
    
    protected global::System.Web.UI.WebControls.Label LabNowDate;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell Labtmwindate;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell Labtmwinno;
    
    protected global::System.Web.UI.WebControls.Label Lab0;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS0;
    
    protected global::System.Web.UI.WebControls.HyperLink HL0;

    protected global::System.Web.UI.WebControls.Label Lab1;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS1;
    
    protected global::System.Web.UI.WebControls.HyperLink HL1;

    protected global::System.Web.UI.WebControls.Label Lab2;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS2;
    
    protected global::System.Web.UI.WebControls.HyperLink HL2;

    protected global::System.Web.UI.WebControls.Label Lab3;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS3;
    
    protected global::System.Web.UI.WebControls.HyperLink HL3;

    protected global::System.Web.UI.WebControls.Label Lab4;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS4;
    
    protected global::System.Web.UI.WebControls.HyperLink HL4;

    protected global::System.Web.UI.WebControls.Label Lab5;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS5;
    
    protected global::System.Web.UI.WebControls.HyperLink HL5;

    protected global::System.Web.UI.WebControls.Label Lab6;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS6;
    
    protected global::System.Web.UI.WebControls.HyperLink HL6;

    protected global::System.Web.UI.WebControls.Label Lab7;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS7;
    
    protected global::System.Web.UI.WebControls.HyperLink HL7;

    protected global::System.Web.UI.WebControls.Label Lab8;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS8;
    
    protected global::System.Web.UI.WebControls.HyperLink HL8;

    protected global::System.Web.UI.WebControls.Label Lab9;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS9;
    
    protected global::System.Web.UI.WebControls.HyperLink HL9;

    protected global::System.Web.UI.WebControls.Label Lab10;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS10;
    
    protected global::System.Web.UI.WebControls.HyperLink HL10;

    protected global::System.Web.UI.WebControls.Label Lab11;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS11;
    
    protected global::System.Web.UI.WebControls.HyperLink HL11;

    protected global::System.Web.UI.WebControls.Label Lab12;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS12;
    
    protected global::System.Web.UI.WebControls.HyperLink HL12;

    protected global::System.Web.UI.WebControls.Label Lab13;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS13;
    
    protected global::System.Web.UI.WebControls.HyperLink HL13;

    protected global::System.Web.UI.WebControls.Label Lab14;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS14;
    
    protected global::System.Web.UI.WebControls.HyperLink HL14;

    protected global::System.Web.UI.WebControls.Label Lab15;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS15;
    
    protected global::System.Web.UI.WebControls.HyperLink HL15;

    protected global::System.Web.UI.WebControls.Label Lab16;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS16;
    
    protected global::System.Web.UI.WebControls.HyperLink HL16;

    protected global::System.Web.UI.WebControls.Label Lab17;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS17;
    
    protected global::System.Web.UI.WebControls.HyperLink HL17;

    protected global::System.Web.UI.WebControls.Label Lab18;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS18;
    
    protected global::System.Web.UI.WebControls.HyperLink HL18;

    protected global::System.Web.UI.WebControls.Label Lab19;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS19;
    
    protected global::System.Web.UI.WebControls.HyperLink HL19;

    protected global::System.Web.UI.WebControls.Label Lab20;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS20;
    
    protected global::System.Web.UI.WebControls.HyperLink HL20;

    protected global::System.Web.UI.WebControls.Label Lab21;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS21;
    
    protected global::System.Web.UI.WebControls.HyperLink HL21;

    protected global::System.Web.UI.WebControls.Label Lab22;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS22;
    
    protected global::System.Web.UI.WebControls.HyperLink HL22;

    protected global::System.Web.UI.WebControls.Label Lab23;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS23;
    
    protected global::System.Web.UI.WebControls.HyperLink HL23;

    protected global::System.Web.UI.WebControls.Label Lab24;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS24;
    
    protected global::System.Web.UI.WebControls.HyperLink HL24;

    protected global::System.Web.UI.WebControls.Label Lab25;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS25;
    
    protected global::System.Web.UI.WebControls.HyperLink HL25;

    protected global::System.Web.UI.WebControls.Label Lab26;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS26;
    
    protected global::System.Web.UI.WebControls.HyperLink HL26;

    protected global::System.Web.UI.WebControls.Label Lab27;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS27;
    
    protected global::System.Web.UI.WebControls.HyperLink HL27;

    protected global::System.Web.UI.WebControls.Label Lab28;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS28;
    
    protected global::System.Web.UI.WebControls.HyperLink HL28;

    protected global::System.Web.UI.WebControls.Label Lab29;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS29;
    
    protected global::System.Web.UI.WebControls.HyperLink HL29;

    protected global::System.Web.UI.WebControls.Label Lab30;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS30;
    
    protected global::System.Web.UI.WebControls.HyperLink HL30;

    protected global::System.Web.UI.WebControls.Label Lab31;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS31;
    
    protected global::System.Web.UI.WebControls.HyperLink HL31;

    protected global::System.Web.UI.WebControls.Label Lab32;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS32;
    
    protected global::System.Web.UI.WebControls.HyperLink HL32;

    protected global::System.Web.UI.WebControls.Label Lab33;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS33;
    
    protected global::System.Web.UI.WebControls.HyperLink HL33;

    protected global::System.Web.UI.WebControls.Label Lab34;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS34;
    
    protected global::System.Web.UI.WebControls.HyperLink HL34;

    protected global::System.Web.UI.WebControls.Label Lab35;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS35;
    
    protected global::System.Web.UI.WebControls.HyperLink HL35;

    protected global::System.Web.UI.WebControls.Label Lab36;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS36;
    
    protected global::System.Web.UI.WebControls.HyperLink HL36;

    protected global::System.Web.UI.WebControls.Label Lab37;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS37;
    
    protected global::System.Web.UI.WebControls.HyperLink HL37;

    protected global::System.Web.UI.WebControls.Label Lab38;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS38;
    
    protected global::System.Web.UI.WebControls.HyperLink HL38;

    protected global::System.Web.UI.WebControls.Label Lab39;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS39;
    
    protected global::System.Web.UI.WebControls.HyperLink HL39;

    protected global::System.Web.UI.WebControls.Label Lab40;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS40;
    
    protected global::System.Web.UI.WebControls.HyperLink HL40;

    protected global::System.Web.UI.WebControls.Label Lab41;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS41;
    
    protected global::System.Web.UI.WebControls.HyperLink HL41;

    protected global::System.Web.UI.WebControls.Label Lab42;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS42;
    
    protected global::System.Web.UI.WebControls.HyperLink HL42;

    protected global::System.Web.UI.WebControls.Label Lab43;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS43;
    
    protected global::System.Web.UI.WebControls.HyperLink HL43;

    protected global::System.Web.UI.WebControls.Label Lab44;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS44;
    
    protected global::System.Web.UI.WebControls.HyperLink HL44;

    protected global::System.Web.UI.WebControls.Label Lab45;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS45;
    
    protected global::System.Web.UI.WebControls.HyperLink HL45;

    protected global::System.Web.UI.WebControls.Label Lab46;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS46;
    
    protected global::System.Web.UI.WebControls.HyperLink HL46;

    protected global::System.Web.UI.WebControls.Label Lab47;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS47;
    
    protected global::System.Web.UI.WebControls.HyperLink HL47;

    protected global::System.Web.UI.WebControls.Label Lab48;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS48;
    
    protected global::System.Web.UI.WebControls.HyperLink HL48;

    protected global::System.Web.UI.WebControls.Label Lab49;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS49;
    
    protected global::System.Web.UI.WebControls.HyperLink HL49;

    protected global::System.Web.UI.WebControls.Label Lab50;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS50;
    
    protected global::System.Web.UI.WebControls.HyperLink HL50;

    protected global::System.Web.UI.WebControls.Label Lab51;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS51;
    
    protected global::System.Web.UI.WebControls.HyperLink HL51;

    protected global::System.Web.UI.WebControls.Label Lab52;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS52;
    
    protected global::System.Web.UI.WebControls.HyperLink HL52;

    protected global::System.Web.UI.WebControls.Label Lab53;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS53;
    
    protected global::System.Web.UI.WebControls.HyperLink HL53;

    protected global::System.Web.UI.WebControls.Label Lab54;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TS54;
    
    protected global::System.Web.UI.WebControls.HyperLink HL54;

    protected global::System.Web.UI.HtmlControls.HtmlInputText WagerTxt;

    protected global::System.Web.UI.HtmlControls.HtmlInputSubmit SubTmpl;

    protected global::System.Web.UI.HtmlControls.HtmlInputText TmPlValue;
    
    protected global::System.Web.UI.WebControls.HyperLink HL011;
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TmNoSetup;
    
    protected global::System.Web.UI.HtmlControls.HtmlTable TSetupPl;
    
    protected global::System.Web.UI.HtmlControls.HtmlTable glist_table;

    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
