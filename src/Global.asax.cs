using System;
using System.Configuration;

public class Global : System.Web.HttpApplication
{
    /// <summary>
    /// Copies the settings that the pages read from Application[...] out of web.config.
    /// </summary>
    protected void Application_Start(object sender, EventArgs e)
    {
        foreach (string name in new[] { "MySqlConn", "TimeZone", "ManageLogoutUrl" })
        {
            Application[name] = ConfigurationManager.AppSettings[name];
        }
    }
}
