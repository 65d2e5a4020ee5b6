<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="WebSetup_Pl_MenuToolsBar.ascx.cs" Inherits="adminZ_MWebOter_WebSetup_Pl_MenuToolsBar" %>
<table class="menu_bar" cellspacing="0" cellpadding="3">
    <tr>
        <td><asp:Label ID="LabGameCaption" runat="server" /></td>
        <td><asp:HyperLink ID="LinkGameD3" runat="server" Text="福彩" /> <asp:HyperLink ID="LinkGameP3" runat="server" Text="體彩" /></td>
        <td>
            <asp:HyperLink ID="LinkZ1" runat="server" Text="一字" />
            <asp:HyperLink ID="LinkZ1d" runat="server" Text="一字定位" />
            <asp:HyperLink ID="LinkZ2" runat="server" Text="二字" />
            <asp:HyperLink ID="LinkZ2d" runat="server" Text="二字定位" />
            <asp:HyperLink ID="LinkZ3" runat="server" Text="三字" />
            <asp:HyperLink ID="LinkZ3d" runat="server" Text="三字定位" />
            <asp:HyperLink ID="LinkZdx" runat="server" Text="单双" />
            <asp:HyperLink ID="LinkZhs" runat="server" Text="和数" />
            <asp:HyperLink ID="LinkHews" runat="server" Text="和尾数" />
            <asp:HyperLink ID="LinkZkd" runat="server" Text="跨度" />
            <asp:HyperLink ID="LinkZ36" runat="server" Text="组三组六" />
        </td>
    </tr>
</table>
