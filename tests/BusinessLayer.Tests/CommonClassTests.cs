/*
 * Checks the token helper, server file saving and client-address lookup, with every test class
 * extending HostContext. ForwardedRequestTests passes its base constructor a custom worker request
 * that carries a forwarding header. Token tests pair GenerateToken with IsTokenValidGenerateToken,
 * and file tests read the written bytes back from disk.
 */
using System;
using System.IO;
using System.Text;
using System.Web.Hosting;
using BusinessLayer.CommonClass;
using Xunit;

namespace BusinessLayer.Tests
{
    public class TokenTests : HostContext
    {
        [Fact]
        public void GeneratedTokenIsValid()
        {
            // The Guid makes the user name new on every run, so validity can only come from this
            // call's token.
            string token = Token.GenerateToken("user" + Guid.NewGuid(), "secret", "C01");

            Assert.NotEqual("", token);
            Assert.True(Token.IsTokenValidGenerateToken(token));
        }

        [Fact]
        public void TokenNeverCreatedIsNotValid()
        {
            Assert.False(Token.IsTokenValidGenerateToken("never-created-" + Guid.NewGuid()));
        }

        [Fact]
        public void GeneratedTokenCarriesNoBase64OfTheCredentials()
        {
            string user = "user" + Guid.NewGuid();
            string credentials = user + "secret" + "C01";
            // Whole 3-byte groups encode the same at the start of any longer text.
            string encoded = Convert.ToBase64String(Encoding.UTF8.GetBytes(credentials.Substring(0, credentials.Length / 3 * 3)));

            string token = Token.GenerateToken(user, "secret", "C01");

            Assert.NotEqual("", token);
            Assert.DoesNotContain(encoded, token);
        }
    }

    public class CommonMethodsTests : HostContext
    {
        [Fact]
        public void SaveFileAtServerWritesTheDecodedBytes()
        {
            string saved = new CommonMethods().SaveFileAtServer("Docs", Convert.ToBase64String(new byte[] { 1, 2, 3 }), "bin", "http://school");

            Assert.StartsWith("Docs/", saved);
            Assert.EndsWith(".bin", saved);
            string path = Path.GetFullPath("C:/HostingSpaces/testingwebsites/school/wwwroot/" + saved);
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(path));
        }

        [Fact]
        public void SaveFileAtServerAnswersOneForTextThatIsNotBase64()
        {
            Assert.Equal("1", new CommonMethods().SaveFileAtServer("Docs", "not base64!", "bin", "http://school"));
        }

        [Fact]
        public void SaveFileAtServerAnswersOneForAFolderOutsideTheSite()
        {
            // "../../other" climbs above the site root, and the expected answer is "1" rather than
            // a saved path.
            Assert.Equal("1", new CommonMethods().SaveFileAtServer("../../other", Convert.ToBase64String(new byte[] { 1 }), "bin", "http://school"));
        }

        [Fact]
        public void GetIPAddressGivesTheRemoteAddress()
        {
            // With no forwarding header, the default request's remote address is loopback.
            Assert.Equal("127.0.0.1", CommonMethods.GetIPAddress());
        }
    }

    public class ForwardedRequestTests : HostContext
    {
        private class ForwardedRequest : SimpleWorkerRequest
        {
            public ForwardedRequest() : base("/", Directory.GetCurrentDirectory(), "", "", new StringWriter()) { }

            public override string GetUnknownRequestHeader(string name)
            {
                // Only X-Forwarded-For is answered here; every other name falls through to
                // SimpleWorkerRequest.
                return name == "X-Forwarded-For" ? "client.example, proxy.example" : base.GetUnknownRequestHeader(name);
            }

            /// <summary>
            /// The header is also returned in the enumerated set, so it is found whether it is read
            /// by name or through the header collection.
            /// </summary>
            public override string[][] GetUnknownRequestHeaders()
            {
                return new[] { new[] { "X-Forwarded-For", "client.example, proxy.example" } };
            }
        }

        public ForwardedRequestTests() : base(new ForwardedRequest()) { }

        [Fact]
        public void GetIPAddressGivesTheFirstForwardedEntry()
        {
            // The header holds a client, then a proxy; only the first comma-separated entry is
            // expected back.
            Assert.Equal("client.example", CommonMethods.GetIPAddress());
        }
    }
}
