// Stand-in for Office 365 (its sign-in service and Exchange Online), which can't be reached here: an HttpListener
// program on https://localhost:PORT/ that answers
//  - the sign-in endpoints MSAL calls for the device code flow: /<tenant>/oauth2/v2.0/devicecode and
//    /<tenant>/oauth2/v2.0/token (device_code and refresh_token grants), with /devicelogin where a code is approved
//    for a user name (or every code is approved at once for --approve-as USER);
//  - /EWS/Exchange.asmx: the EWS operations the program's client sends (FindFolder, GetFolder, CreateFolder,
//    CreateItem), keeping each mailbox under --data DIR as folders of files: messages .eml, appointments from
//    iCalendar .ics, items sent as fields .xml.
// Usage: mono Office365Server.exe --port PORT --data DIR [--client-id ID] [--approve-as USER]
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using System.Xml;

namespace Office365Server
{
    class Program
    {
        const string Types = "http://schemas.microsoft.com/exchange/services/2006/types";
        const string Messages = "http://schemas.microsoft.com/exchange/services/2006/messages";
        const string Tenant = "9188040d-6c67-4c5b-b112-36a304b66dad";

        static readonly Dictionary<string, string> WellKnown = new Dictionary<string, string>
        {
            { "inbox", "Inbox" }, { "sentitems", "Sent Items" }, { "deleteditems", "Deleted Items" }, { "drafts", "Drafts" },
            { "outbox", "Outbox" }, { "junkemail", "Junk Email" }, { "calendar", "Calendar" }, { "contacts", "Contacts" },
            { "tasks", "Tasks" }, { "notes", "Notes" }, { "journal", "Journal" }
        };

        class DeviceCode
        {
            public string UserCode;
            public string User;
            public bool Denied;
        }

        static readonly ConcurrentDictionary<string, DeviceCode> deviceCodes = new ConcurrentDictionary<string, DeviceCode>();
        static readonly ConcurrentDictionary<string, string> accessTokens = new ConcurrentDictionary<string, string>();
        static readonly ConcurrentDictionary<string, string> refreshTokens = new ConcurrentDictionary<string, string>();
        static string data, clientId, approveAs, baseUrl;

        static void Main(string[] args)
        {
            var options = new Dictionary<string, string>();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                options[args[i].TrimStart('-')] = args[i + 1];
            }
            int port = int.Parse(options.ContainsKey("port") ? options["port"] : "10443");
            data = Path.GetFullPath(options.ContainsKey("data") ? options["data"] : "o365-data");
            options.TryGetValue("client-id", out clientId);
            options.TryGetValue("approve-as", out approveAs);
            baseUrl = "https://localhost:" + port + "/";
            Directory.CreateDirectory(data);
            var listener = new HttpListener();
            listener.Prefixes.Add(baseUrl);
            listener.Start();
            Console.WriteLine("Office 365 stand-in on " + baseUrl + ", data in " + data);
            while (true)
            {
                var context = listener.GetContext();
                Task.Run(() => Handle(context));
            }
        }

        static void Handle(HttpListenerContext context)
        {
            try
            {
                string path = context.Request.Url.AbsolutePath;
                string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                if (path.EndsWith("/oauth2/v2.0/devicecode"))
                {
                    DeviceCodeRequest(context, HttpUtility.ParseQueryString(body));
                }
                else if (path.EndsWith("/oauth2/v2.0/token"))
                {
                    TokenRequest(context, HttpUtility.ParseQueryString(body));
                }
                else if (path == "/devicelogin")
                {
                    DeviceLogin(context);
                }
                else if (path.Equals("/EWS/Exchange.asmx", StringComparison.OrdinalIgnoreCase))
                {
                    Ews(context, body);
                }
                else
                {
                    Reply(context, 404, "text/plain", "not found");
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                try
                {
                    Reply(context, 500, "text/plain", ex.Message);
                }
                catch
                {
                }
            }
        }

        static void Reply(HttpListenerContext context, int status, string type, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            context.Response.StatusCode = status;
            context.Response.ContentType = type + "; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        static string Json(params object[] pairs)
        {
            var json = new StringBuilder("{");
            for (int i = 0; i < pairs.Length; i += 2)
            {
                json.Append(i == 0 ? "" : ",").Append('"').Append(pairs[i]).Append("\":");
                json.Append(pairs[i + 1] is int ? pairs[i + 1].ToString() : "\"" + HttpUtility.JavaScriptStringEncode(pairs[i + 1].ToString()) + "\"");
            }
            return json.Append('}').ToString();
        }

        static void OAuthError(HttpListenerContext context, string error, string description)
        {
            Reply(context, 400, "application/json", Json("error", error, "error_description", description));
        }

        static void DeviceCodeRequest(HttpListenerContext context, System.Collections.Specialized.NameValueCollection form)
        {
            if (!string.IsNullOrEmpty(clientId) && form["client_id"] != clientId)
            {
                OAuthError(context, "unauthorized_client", "AADSTS700016: Application with identifier '" + form["client_id"] + "' was not found.");
                return;
            }
            string device = Guid.NewGuid().ToString("N");
            var code = new DeviceCode { UserCode = new Random().Next(10000000, 99999999).ToString(), User = approveAs };
            deviceCodes[device] = code;
            string verification = baseUrl + "devicelogin";
            Reply(context, 200, "application/json", Json("device_code", device, "user_code", code.UserCode, "verification_uri", verification,
                "expires_in", 900, "interval", 1, "message", "To sign in, open " + verification + " and enter the code " + code.UserCode + " to authenticate."));
        }

        static void DeviceLogin(HttpListenerContext context)
        {
            var query = context.Request.QueryString;
            var code = deviceCodes.Values.FirstOrDefault(c => c.UserCode == query["user_code"]);
            if (code == null || string.IsNullOrEmpty(query["username"]))
            {
                Reply(context, 200, "text/html", "<html><body><form method='get'>Code <input name='user_code'> User name <input name='username'>"
                    + " <label><input type='checkbox' name='deny' value='1'>refuse</label> <input type='submit' value='Sign in'></form></body></html>");
                return;
            }
            code.User = query["username"];
            code.Denied = query["deny"] == "1";
            Reply(context, 200, "text/html", "<html><body>" + HttpUtility.HtmlEncode(code.User) + (code.Denied ? " refused." : " is signed in; go back to the program.") + "</body></html>");
        }

        static void TokenRequest(HttpListenerContext context, System.Collections.Specialized.NameValueCollection form)
        {
            string user;
            if (form["grant_type"] == "refresh_token")
            {
                if (!refreshTokens.TryGetValue(form["refresh_token"] ?? "", out user))
                {
                    OAuthError(context, "invalid_grant", "AADSTS70000: The refresh token is not valid.");
                    return;
                }
            }
            else
            {
                DeviceCode code;
                if (!deviceCodes.TryGetValue(form["device_code"] ?? form["code"] ?? "", out code))
                {
                    OAuthError(context, "expired_token", "AADSTS70019: The device code has expired.");
                    return;
                }
                if (code.Denied)
                {
                    OAuthError(context, "access_denied", "AADSTS70000: The user refused the sign-in.");
                    return;
                }
                if (code.User == null)
                {
                    OAuthError(context, "authorization_pending", "AADSTS70016: The user has not signed in yet.");
                    return;
                }
                user = code.User;
                deviceCodes.TryRemove(form["device_code"], out code);
            }
            string access = Guid.NewGuid().ToString("N") + Guid.NewGuid().ToString("N");
            string refresh = Guid.NewGuid().ToString("N");
            accessTokens[access] = user;
            refreshTokens[refresh] = user;
            string oid = UserId(user);
            long now = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
            string idToken = Base64Url("{\"alg\":\"none\",\"typ\":\"JWT\"}") + "." + Base64Url(Json("aud", form["client_id"] ?? "", "iss", baseUrl + Tenant + "/v2.0",
                "iat", (int)now, "exp", (int)(now + 3600), "name", user, "oid", oid, "sub", oid, "tid", Tenant, "preferred_username", user, "ver", "2.0")) + ".";
            Reply(context, 200, "application/json", Json("token_type", "Bearer", "scope", form["scope"] ?? "", "expires_in", 3600, "ext_expires_in", 3600,
                "access_token", access, "refresh_token", refresh, "id_token", idToken, "client_info", Base64Url(Json("uid", oid, "utid", Tenant))));
        }

        static string UserId(string user)
        {
            using (var md5 = MD5.Create())
            {
                return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(user.ToLowerInvariant()))).ToString();
            }
        }

        static string Base64Url(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }

        static readonly object storeLock = new object();

        static void Ews(HttpListenerContext context, string body)
        {
            string auth = context.Request.Headers["Authorization"] ?? "";
            string user;
            if (!auth.StartsWith("Bearer ") || !accessTokens.TryGetValue(auth.Substring(7), out user))
            {
                Reply(context, 401, "text/plain", "The request failed: the access token is missing, not valid or expired.");
                return;
            }
            var xml = new XmlDocument();
            xml.LoadXml(body);
            var ns = new XmlNamespaceManager(xml.NameTable);
            ns.AddNamespace("t", Types);
            ns.AddNamespace("m", Messages);
            ns.AddNamespace("s", "http://schemas.xmlsoap.org/soap/envelope/");
            string mailbox = (xml.SelectSingleNode("//t:ExchangeImpersonation/t:ConnectingSID/t:SmtpAddress", ns)?.InnerText ?? user).ToLowerInvariant();
            var operation = (XmlElement)xml.SelectSingleNode("/s:Envelope/s:Body/*", ns);
            string response;
            lock (storeLock)
            {
                switch (operation.LocalName)
                {
                    case "FindFolder":
                        response = FindFolder(operation, ns, mailbox);
                        break;
                    case "GetFolder":
                        response = GetFolder(operation, ns, mailbox);
                        break;
                    case "CreateFolder":
                        response = CreateFolder(operation, ns, mailbox);
                        break;
                    case "CreateItem":
                        response = CreateItem(operation, ns, mailbox);
                        break;
                    default:
                        response = Error(operation.LocalName, "ErrorInvalidRequest", "The request is not supported: " + operation.LocalName);
                        break;
                }
            }
            Reply(context, 200, "text/xml", "<?xml version=\"1.0\" encoding=\"utf-8\"?><s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>"
                + response + "</s:Body></s:Envelope>");
        }

        static string Response(string operation, string content)
        {
            return "<m:" + operation + "Response xmlns:m=\"" + Messages + "\" xmlns:t=\"" + Types + "\"><m:ResponseMessages>" + content + "</m:ResponseMessages></m:" + operation + "Response>";
        }

        static string Success(string operation, string content)
        {
            return Response(operation, "<m:" + operation + "ResponseMessage ResponseClass=\"Success\"><m:ResponseCode>NoError</m:ResponseCode>" + content + "</m:" + operation + "ResponseMessage>");
        }

        static string Error(string operation, string code, string text)
        {
            return Response(operation, "<m:" + operation + "ResponseMessage ResponseClass=\"Error\"><m:MessageText>" + SecurityEscape(text) + "</m:MessageText><m:ResponseCode>"
                + code + "</m:ResponseCode></m:" + operation + "ResponseMessage>");
        }

        static string SecurityEscape(string text)
        {
            return System.Security.SecurityElement.Escape(text ?? "");
        }

        /// <summary>
        /// The mailbox's folder named by a DistinguishedFolderId or FolderId element: the mailbox and the folder's
        /// path below its root ("" for the root). The mailbox's folders are made on first use.
        /// </summary>
        static Tuple<string, string> Resolve(XmlElement id, XmlNamespaceManager ns, string mailbox)
        {
            if (id.LocalName == "FolderId")
            {
                try
                {
                    string[] parts = Encoding.UTF8.GetString(Convert.FromBase64String(id.GetAttribute("Id"))).Split(new[] { '|' }, 2);
                    return Tuple.Create(parts[0], parts[1]);
                }
                catch (Exception)
                {
                    return Tuple.Create(mailbox, (string)null);
                }
            }
            string owner = (id.SelectSingleNode("t:Mailbox/t:EmailAddress", ns)?.InnerText ?? mailbox).ToLowerInvariant();
            foreach (string name in WellKnown.Values)
            {
                Directory.CreateDirectory(Path.Combine(data, owner, name));
            }
            string key = id.GetAttribute("Id").ToLowerInvariant();
            return Tuple.Create(owner, key == "msgfolderroot" || key == "root" ? "" : WellKnown.ContainsKey(key) ? WellKnown[key] : null);
        }

        static string Folder(string owner, string path)
        {
            string directory = Path.Combine(data, owner, path);
            return "<t:Folder><t:FolderId Id=\"" + Convert.ToBase64String(Encoding.UTF8.GetBytes(owner + "|" + path)) + "\" ChangeKey=\"AQAAAA==\"/><t:DisplayName>"
                + SecurityEscape(path.Length == 0 ? "Top of Information Store" : Path.GetFileName(path)) + "</t:DisplayName><t:TotalCount>"
                + Directory.GetFiles(directory).Length + "</t:TotalCount><t:ChildFolderCount>" + Directory.GetDirectories(directory).Length + "</t:ChildFolderCount></t:Folder>";
        }

        static string FindFolder(XmlElement operation, XmlNamespaceManager ns, string mailbox)
        {
            var parent = Resolve((XmlElement)operation.SelectSingleNode("m:ParentFolderIds/*", ns), ns, mailbox);
            if (parent.Item2 == null || !Directory.Exists(Path.Combine(data, parent.Item1, parent.Item2)))
            {
                return Error("FindFolder", "ErrorFolderNotFound", "The specified folder could not be found in the store.");
            }
            string name = operation.SelectSingleNode("m:Restriction/t:IsEqualTo/t:FieldURIOrConstant/t:Constant/@Value", ns)?.Value;
            var folders = Directory.GetDirectories(Path.Combine(data, parent.Item1, parent.Item2)).Select(Path.GetFileName)
                .Where(f => name == null || string.Equals(f, name, StringComparison.OrdinalIgnoreCase)).OrderBy(f => f).ToList();
            return Success("FindFolder", "<m:RootFolder TotalItemsInView=\"" + folders.Count + "\" IncludesLastItemInRange=\"true\"><t:Folders>"
                + string.Concat(folders.Select(f => Folder(parent.Item1, Path.Combine(parent.Item2, f)))) + "</t:Folders></m:RootFolder>");
        }

        static string GetFolder(XmlElement operation, XmlNamespaceManager ns, string mailbox)
        {
            var folder = Resolve((XmlElement)operation.SelectSingleNode("m:FolderIds/*", ns), ns, mailbox);
            if (folder.Item2 == null || !Directory.Exists(Path.Combine(data, folder.Item1, folder.Item2)))
            {
                return Error("GetFolder", "ErrorFolderNotFound", "The specified folder could not be found in the store.");
            }
            return Success("GetFolder", "<m:Folders>" + Folder(folder.Item1, folder.Item2) + "</m:Folders>");
        }

        static string CreateFolder(XmlElement operation, XmlNamespaceManager ns, string mailbox)
        {
            var parent = Resolve((XmlElement)operation.SelectSingleNode("m:ParentFolderId/*", ns), ns, mailbox);
            string name = operation.SelectSingleNode("m:Folders/*/t:DisplayName", ns)?.InnerText ?? "";
            if (parent.Item2 == null || name.Trim().Length == 0 || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                return Error("CreateFolder", "ErrorInvalidFolderId", "The folder can't be created: '" + name + "'.");
            }
            string path = Path.Combine(parent.Item2, name);
            if (Directory.Exists(Path.Combine(data, parent.Item1, path)))
            {
                return Error("CreateFolder", "ErrorFolderExists", "A folder with the specified name already exists.");
            }
            Directory.CreateDirectory(Path.Combine(data, parent.Item1, path));
            return Success("CreateFolder", "<m:Folders>" + Folder(parent.Item1, path) + "</m:Folders>");
        }

        static string CreateItem(XmlElement operation, XmlNamespaceManager ns, string mailbox)
        {
            var folder = Resolve((XmlElement)operation.SelectSingleNode("m:SavedItemFolderId/*", ns), ns, mailbox);
            string directory = folder.Item2 == null ? null : Path.Combine(data, folder.Item1, folder.Item2);
            if (directory == null || !Directory.Exists(directory))
            {
                return Error("CreateItem", "ErrorFolderNotFound", "The specified folder could not be found in the store.");
            }
            var result = new StringBuilder();
            foreach (XmlElement item in operation.SelectNodes("m:Items/*", ns))
            {
                var mime = item.SelectSingleNode("t:MimeContent", ns);
                string file = Path.Combine(directory, (Directory.GetFiles(directory).Length + 1).ToString("000000"));
                if (mime != null)
                {
                    byte[] content = Convert.FromBase64String(mime.InnerText);
                    string text = Encoding.UTF8.GetString(content);
                    if (item.LocalName == "CalendarItem")
                    {
                        if (!text.Contains("BEGIN:VCALENDAR") || !text.Contains("BEGIN:VEVENT"))
                        {
                            return Error("CreateItem", "ErrorMimeContentConversionFailed", "The MIME content of the calendar item could not be converted.");
                        }
                        File.WriteAllBytes(file + ".ics", content);
                    }
                    else
                    {
                        File.WriteAllBytes(file + ".eml", content);
                    }
                }
                else
                {
                    File.WriteAllText(file + ".xml", item.OuterXml);
                }
                result.Append("<t:" + item.LocalName + "><t:ItemId Id=\"" + Convert.ToBase64String(Encoding.UTF8.GetBytes(file.Substring(data.Length))) + "\" ChangeKey=\"AQAAAA==\"/></t:" + item.LocalName + ">");
            }
            return Success("CreateItem", "<m:Items>" + result + "</m:Items>");
        }
    }
}
