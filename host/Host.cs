// The web server's part for Mono's System.Web (Debian's xsp4 does not start under its Mono 6.8):
// an HttpListener on the given loopback address, handing each request to HttpRuntime.
// Usage: mono src/bin/Host.exe src http://127.0.0.1:8080/
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

/// <summary>
/// Deriving from MarshalByRefObject lets CreateApplicationHost return a proxy to the instance built
/// in the new app domain, so Main's call to Listen is carried out there.
/// </summary>
public class Host : MarshalByRefObject
{
    public static void Main(string[] args)
    {
        // args[0] is the web root and args[1] the listener prefix, which HttpListener requires to
        // end in a slash; too few arguments throw before anything starts.
        string webRoot = Path.GetFullPath(args[0]);
        // The new domain is based on webRoot, so it must find Host's assembly in webRoot's bin
        // folder.
        Host host = (Host)ApplicationHost.CreateApplicationHost(typeof(Host), "/", webRoot);
        // Listen never returns.
        host.Listen(args[1]);
    }

    /// <summary>
    /// A null lease keeps the remoted Host alive as long as its domain, so the proxy held in Main
    /// never goes stale.
    /// </summary>
    public override object InitializeLifetimeService()
    {
        return null;
    }

    /// <summary>
    /// Runs inside the ASP.NET app domain, since an HttpListenerContext can't cross app domains.
    /// </summary>
    public void Listen(string prefix)
    {
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(prefix);
        listener.Start();
        Console.WriteLine("Listening on " + prefix);
        while (true)
        {
            // GetContext blocks until the next request, and the thread pool runs the page so the
            // loop can accept more meanwhile. context is declared inside the loop, so each work
            // item captures its own.
            HttpListenerContext context = listener.GetContext();
            ThreadPool.QueueUserWorkItem(state => HttpRuntime.ProcessRequest(new ListenerWorkerRequest(context)));
        }
    }
}

/// <summary>
/// Passes on the method, the request headers and body, and the status, headers and body of the
/// answer.
/// </summary>
public class ListenerWorkerRequest : SimpleWorkerRequest
{
    private readonly HttpListenerContext context;
    private readonly byte[] body;
    /// <summary>
    /// Holds the whole answer until EndOfRequest, which needs its length for Content-Length.
    /// </summary>
    private readonly MemoryStream output = new MemoryStream();

    /// <summary>
    /// The base gets the path without its leading slash and the query without '?': /Pl1z.aspx?gt=d3
    /// gives "Pl1z.aspx" and "gt=d3". Its TextWriter is never written, since the send methods below
    /// all go to output.
    /// </summary>
    public ListenerWorkerRequest(HttpListenerContext context)
        : base(context.Request.Url.AbsolutePath.TrimStart('/'), context.Request.Url.Query.TrimStart('?'), TextWriter.Null)
    {
        this.context = context;
        // The whole body is read here; since IsEntireEntityBodyIsPreloaded is true and
        // ReadEntityBody gives 0, the runtime takes posted data only from this array, which is
        // empty when nothing was posted.
        MemoryStream input = new MemoryStream();
        context.Request.InputStream.CopyTo(input);
        body = input.ToArray();
    }

    // The base class takes a page's first folder for the page itself, so a file in a folder
    // (images/1.gif) is given by its whole path.
    public override string GetUriPath() { return context.Request.Url.AbsolutePath; }

    public override string GetFilePath() { return context.Request.Url.AbsolutePath; }

    /// <summary>
    /// With no path info, the whole path names the file, so nothing after a page name is split off.
    /// </summary>
    public override string GetPathInfo() { return ""; }

    public override string GetFilePathTranslated()
    {
        // The slash is trimmed because Path.Combine returns a rooted second part unchanged:
        // /images/1.gif becomes the app path plus images/1.gif.
        return Path.Combine(HttpRuntime.AppDomainAppPath, context.Request.Url.AbsolutePath.TrimStart('/'));
    }

    public override string GetHttpVerbName() { return context.Request.HttpMethod; }

    public override string GetHttpVersion() { return "HTTP/" + context.Request.ProtocolVersion; }

    public override string GetRemoteAddress() { return context.Request.RemoteEndPoint.Address.ToString(); }

    public override int GetRemotePort() { return context.Request.RemoteEndPoint.Port; }

    public override string GetLocalAddress() { return context.Request.LocalEndPoint.Address.ToString(); }

    public override int GetLocalPort() { return context.Request.LocalEndPoint.Port; }

    public override string GetKnownRequestHeader(int index)
    {
        // The runtime's index is turned into its header name; an absent header comes back null.
        return context.Request.Headers[GetKnownRequestHeaderName(index)];
    }

    public override string GetUnknownRequestHeader(string name)
    {
        return context.Request.Headers[name];
    }

    public override string[][] GetUnknownRequestHeaders()
    {
        List<string[]> headers = new List<string[]>();
        foreach (string name in context.Request.Headers.AllKeys)
        {
            // Headers that have a known index are left out, since the runtime asks for those by
            // index.
            if (GetKnownRequestHeaderIndex(name) < 0)
                headers.Add(new[] { name, context.Request.Headers[name] });
        }
        return headers.ToArray();
    }

    public override byte[] GetPreloadedEntityBody() { return body; }

    public override bool IsEntireEntityBodyIsPreloaded() { return true; }

    public override int ReadEntityBody(byte[] buffer, int size) { return 0; }

    public override void SendStatus(int statusCode, string statusDescription)
    {
        context.Response.StatusCode = statusCode;
        context.Response.StatusDescription = statusDescription;
    }

    public override void SendKnownResponseHeader(int index, string value)
    {
        SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value);
    }

    public override void SendUnknownResponseHeader(string name, string value)
    {
        switch (name.ToLowerInvariant())
        {
            // These are dropped: EndOfRequest sets the length from the buffered body, and the
            // listener manages its own connection headers.
            case "content-length":
            case "transfer-encoding":
            case "keep-alive":
            case "connection":
                break;
            case "content-type":
                context.Response.ContentType = value;
                break;
            case "location":
                context.Response.RedirectLocation = value;
                break;
            default:
                context.Response.Headers.Add(name, value);
                break;
        }
    }

    public override void SendResponseFromMemory(byte[] data, int length)
    {
        output.Write(data, 0, length);
    }

    public override void SendResponseFromFile(string filename, long offset, long length)
    {
        using (FileStream file = File.OpenRead(filename))
        {
            // A negative length means up to the end: a 1000-byte file with offset 200 gives 800
            // bytes.
            if (length < 0)
                length = file.Length - offset;
            byte[] data = new byte[length];
            file.Seek(offset, SeekOrigin.Begin);
            int read = file.Read(data, 0, data.Length);
            output.Write(data, 0, read);
        }
    }

    /// <summary>
    /// Nothing is sent early; the answer waits in output until EndOfRequest.
    /// </summary>
    public override void FlushResponse(bool finalFlush) { }

    public override void EndOfRequest()
    {
        // Every byte is buffered by now, so the length is exact before the body is written; Close
        // then ends the response.
        context.Response.ContentLength64 = output.Length;
        output.WriteTo(context.Response.OutputStream);
        context.Response.Close();
    }
}
