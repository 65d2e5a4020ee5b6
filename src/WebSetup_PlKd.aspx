<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WebSetup_PlKd.aspx.cs" Inherits="adminZ_WebOter_WebSetup_PlKd" %>
<%@ Register Src="WebSetup_Pl_MenuToolsBar.ascx" TagName="WebSetup_Pl_MenuToolsBar" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>跨度赔率</title>
    <link href="Pl.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript" src="Pl.js"></script>
    <script type="text/javascript">var mclassid = '<%= mclassid %>';</script>
</head>
<body>
<form id="form1" runat="server">
<uc1:WebSetup_Pl_MenuToolsBar ID="WebSetup_Pl_MenuToolsBar" runat="server" />
<table cellpadding="3">
    <tr>
        <td>赔率级别 <select id="ltype" runat="server" onchange="plReload('ltype', this.value)"><option value="LA">A</option><option value="LB">B</option><option value="LC">C</option><option value="LD">D</option><option value="LE">E</option><option value="LF">F</option><option value="LG">G</option></select></td>
        <td>显示 <select id="pct" runat="server" onchange="plReload('pct', this.value)"><option value="0">注数/金额</option><option value="1">注数</option><option value="2">金额</option></select></td>
        <td>现在 <asp:Label ID="LabNowDate" runat="server" /></td>
        <td>期号</td>
        <td id="Labtmwinno" runat="server"></td>
        <td>截止</td>
        <td id="Labtmwindate" runat="server"></td>
    </tr>
</table>
<table id="TSetupPl" runat="server">
    <tr>
        <td>
            <input type="text" id="WagerTxt" runat="server" style="display: none" />
            <input type="submit" id="SubTmpl" runat="server" value="提交赔率" onserverclick="ButOk_Click" />
        </td>
    </tr>
</table>
<table id="glist_table" runat="server" border="1" cellspacing="0" cellpadding="2">
    <tr>
        <td>0</td><td id="TS0" runat="server"></td><td><asp:HyperLink ID="HL0" runat="server" /></td>
        <td>1</td><td id="TS1" runat="server"></td><td><asp:HyperLink ID="HL1" runat="server" /></td>
        <td>2</td><td id="TS2" runat="server"></td><td><asp:HyperLink ID="HL2" runat="server" /></td>
        <td>3</td><td id="TS3" runat="server"></td><td><asp:HyperLink ID="HL3" runat="server" /></td>
        <td>4</td><td id="TS4" runat="server"></td><td><asp:HyperLink ID="HL4" runat="server" /></td>
    </tr>
    <tr>
        <td>5</td><td id="TS5" runat="server"></td><td><asp:HyperLink ID="HL5" runat="server" /></td>
        <td>6</td><td id="TS6" runat="server"></td><td><asp:HyperLink ID="HL6" runat="server" /></td>
        <td>7</td><td id="TS7" runat="server"></td><td><asp:HyperLink ID="HL7" runat="server" /></td>
        <td>8</td><td id="TS8" runat="server"></td><td><asp:HyperLink ID="HL8" runat="server" /></td>
        <td>9</td><td id="TS9" runat="server"></td><td><asp:HyperLink ID="HL9" runat="server" /></td>
    </tr>
</table>
</form>
</body>
</html>
