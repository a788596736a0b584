using System;
using System.IO;
using Xunit;

namespace DorreRen.Tests
{
    /// <summary>
    /// The Office 365 stand-in on the port the tests' settings name, started for the tests of a class and stopped
    /// after them; it signs every device code in as User, for the client id ClientId only.
    /// </summary>
    public sealed class Office365Server : IDisposable
    {
        public const string User = "admin@contoso.test";
        public const string ClientId = "dorreren-tests";
        public readonly string Data = Path.Combine(Path.GetTempPath(), "dorreren-o365-" + Guid.NewGuid().ToString("N").Substring(0, 8));

        public Office365Server()
        {
            TestEnvironment.RunScript("Office365Server", "start.sh", "10444 " + Data + " --approve-as " + User + " --client-id " + ClientId);
        }

        public void Dispose()
        {
            TestEnvironment.RunScript("Office365Server", "stop.sh", Data);
        }
    }

    /// <summary>
    /// The Office 365 sign-in against the stand-in.
    /// </summary>
    public class AccessParametersTests : IClassFixture<Office365Server>
    {
        public AccessParametersTests(Office365Server server)
        {
        }

        [Fact]
        public void SignInThenRenewGivesTokenUserAndExpiry()
        {
            var access = new AccessParameters { ClientId = Office365Server.ClientId };
            var first = access.GetAccessToken(access).Result;
            Assert.False(string.IsNullOrEmpty(first.AccessToken));
            Assert.Equal(Office365Server.User, access.currentmailbox);
            Assert.Equal(Office365Server.User, access.authResult.Account.Username);
            Assert.True(access.session_expire_time > DateTimeOffset.Now.AddMinutes(10));

            var renewed = access.RefreshAccessToken(null, access).Result;
            Assert.NotEqual(first.AccessToken, renewed.AccessToken);
            Assert.Same(renewed, access.authResult);
        }

        [Fact]
        public void ARefusedSignInThrows()
        {
            var access = new AccessParameters { ClientId = "not-registered" };
            var error = Assert.Throws<AggregateException>(() => access.RefreshAccessToken(null, access).Result);
            Assert.IsAssignableFrom<Microsoft.Identity.Client.MsalException>(error.InnerException);
        }
    }
}
