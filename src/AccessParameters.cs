using System;
using System.Configuration;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Exchange.WebServices.Data;
using Microsoft.Identity.Client;

namespace DorreRen
{
    /// <summary>
    /// The Office 365 sign-in: the application's ids, the signed-in user's token, its expiry, and the EWS service
    /// that uses it. Sign-in goes through one MSAL public client application with the device code flow; the
    /// authority comes from the "Authority" setting.
    /// </summary>
    public class AccessParameters
    {
        static readonly string[] Scopes = { "https://outlook.office365.com/EWS.AccessAsUser.All" };
        IPublicClientApplication application;

        /// <summary>
        /// The application (client) id registered for the program.
        /// </summary>
        public string ClientId { get; set; }

        /// <summary>
        /// The tenant id; the authority setting names the tenant that signs in.
        /// </summary>
        public string TenantId { get; set; }

        /// <summary>
        /// The kind of tenant the form signs in with ("common").
        /// </summary>
        public string Tenant_type { get; set; }

        /// <summary>
        /// True to sign in afresh instead of renewing the cached sign-in.
        /// </summary>
        public bool _delete_action { get; set; }

        /// <summary>
        /// The EWS service that uses the token.
        /// </summary>
        public ExchangeService exservices { get; set; }

        /// <summary>
        /// The last sign-in result.
        /// </summary>
        public AuthenticationResult authResult { get; set; }

        /// <summary>
        /// The signed-in user.
        /// </summary>
        public string currentmailbox { get; set; }

        /// <summary>
        /// When the token expires.
        /// </summary>
        public DateTimeOffset session_expire_time { get; set; }

        IPublicClientApplication Application
        {
            get
            {
                if (application == null)
                {
                    application = PublicClientApplicationBuilder.Create(ClientId)
                        .WithAuthority(ConfigurationManager.AppSettings["Authority"] ?? "https://login.microsoftonline.com/common/")
                        .WithInstanceDiscovery(false)
                        .Build();
                }
                return application;
            }
        }

        /// <summary>
        /// Signs in afresh: shows the user the code and where to enter it, and waits for the sign-in.
        /// </summary>
        public async Task<AuthenticationResult> GetAccessToken(AccessParameters self)
        {
            Form owner = System.Windows.Forms.Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.IsHandleCreated && !f.IsDisposed);
            Form notice = null;
            try
            {
                var result = await self.Application.AcquireTokenWithDeviceCode(Scopes, code =>
                {
                    Console.WriteLine(code.Message);
                    if (owner != null)
                    {
                        // shown without waiting, so the sign-in goes on while the user reads it
                        owner.BeginInvoke((MethodInvoker)(() =>
                        {
                            notice = new Form { Text = "Office 365 sign-in", Width = 520, Height = 120, StartPosition = FormStartPosition.CenterParent };
                            notice.Controls.Add(new TextBox { Text = code.Message, Multiline = true, ReadOnly = true, Dock = DockStyle.Fill });
                            notice.Show(owner);
                        }));
                    }
                    return System.Threading.Tasks.Task.FromResult(0);
                }).ExecuteAsync().ConfigureAwait(false);
                return self.Keep(result);
            }
            finally
            {
                if (owner != null && owner.IsHandleCreated)
                {
                    owner.BeginInvoke((MethodInvoker)(() => notice?.Close()));
                }
            }
        }

        /// <summary>
        /// Renews the token of the signed-in user without asking, or signs in afresh when that is not possible.
        /// </summary>
        public async Task<AuthenticationResult> RefreshAccessToken(AuthenticationResult previous, AccessParameters self)
        {
            var account = (await self.Application.GetAccountsAsync().ConfigureAwait(false)).FirstOrDefault();
            if (account == null)
            {
                return await GetAccessToken(self).ConfigureAwait(false);
            }
            try
            {
                return self.Keep(await self.Application.AcquireTokenSilent(Scopes, account).WithForceRefresh(true).ExecuteAsync().ConfigureAwait(false));
            }
            catch (MsalUiRequiredException)
            {
                return await GetAccessToken(self).ConfigureAwait(false);
            }
        }

        AuthenticationResult Keep(AuthenticationResult result)
        {
            authResult = result;
            session_expire_time = result.ExpiresOn;
            currentmailbox = result.Account.Username;
            return result;
        }
    }
}
