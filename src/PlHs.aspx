<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PlHs.aspx.cs" Inherits="adminZ_WebOter_PlHs" %>
<%@ Register Src="WebSetup_Pl_MenuToolsBar.ascx" TagName="WebSetup_Pl_MenuToolsBar" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>和数赔率</title>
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
    <tr>
        <td>10</td><td id="TS10" runat="server"></td><td><asp:HyperLink ID="HL10" runat="server" /></td>
        <td>11</td><td id="TS11" runat="server"></td><td><asp:HyperLink ID="HL11" runat="server" /></td>
        <td>12</td><td id="TS12" runat="server"></td><td><asp:HyperLink ID="HL12" runat="server" /></td>
        <td>13</td><td id="TS13" runat="server"></td><td><asp:HyperLink ID="HL13" runat="server" /></td>
        <td>14</td><td id="TS14" runat="server"></td><td><asp:HyperLink ID="HL14" runat="server" /></td>
    </tr>
    <tr>
        <td>15</td><td id="TS15" runat="server"></td><td><asp:HyperLink ID="HL15" runat="server" /></td>
        <td>16</td><td id="TS16" runat="server"></td><td><asp:HyperLink ID="HL16" runat="server" /></td>
        <td>17</td><td id="TS17" runat="server"></td><td><asp:HyperLink ID="HL17" runat="server" /></td>
        <td>18</td><td id="TS18" runat="server"></td><td><asp:HyperLink ID="HL18" runat="server" /></td>
        <td>19</td><td id="TS19" runat="server"></td><td><asp:HyperLink ID="HL19" runat="server" /></td>
    </tr>
    <tr>
        <td>20</td><td id="TS20" runat="server"></td><td><asp:HyperLink ID="HL20" runat="server" /></td>
        <td>21</td><td id="TS21" runat="server"></td><td><asp:HyperLink ID="HL21" runat="server" /></td>
        <td>22</td><td id="TS22" runat="server"></td><td><asp:HyperLink ID="HL22" runat="server" /></td>
        <td>23</td><td id="TS23" runat="server"></td><td><asp:HyperLink ID="HL23" runat="server" /></td>
        <td>24</td><td id="TS24" runat="server"></td><td><asp:HyperLink ID="HL24" runat="server" /></td>
    </tr>
    <tr>
        <td>25</td><td id="TS25" runat="server"></td><td><asp:HyperLink ID="HL25" runat="server" /></td>
        <td>26</td><td id="TS26" runat="server"></td><td><asp:HyperLink ID="HL26" runat="server" /></td>
        <td>27</td><td id="TS27" runat="server"></td><td><asp:HyperLink ID="HL27" runat="server" /></td>
    </tr>
</table>
</form>
</body>
</html>
