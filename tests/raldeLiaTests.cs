using System;
using Xunit;

namespace Aldeto.Tests
{
    public sealed class GatewayFixture : IDisposable
    {
        private readonly Gateway.Gateway gateway = new Gateway.Gateway("USER", "PASS");

        public GatewayFixture()
        {
            gateway.Start();
        }

        public void Dispose()
        {
            gateway.Stop();
        }
    }

    public class raldeLiaTests : IClassFixture<GatewayFixture>
    {
        /// <summary>
        /// URL indicator 2 plus the fixture's credentials; each test appends its transaction tags
        /// to this.
        /// </summary>
        private const string Login = "<URL>2</URL><PWUSER>USER</PWUSER><PWPASS>PASS</PWPASS>";

        [Fact]
        public void XmlSaleSucceedsWithEscapedValues()
        {
            string answer = raldeLia.raldeLia.SendTransaction(Login + "<TRANSTYPE>SALE</TRANSTYPE><AMOUNT>12.50</AMOUNT><INVOICE>INV1</INVOICE>");
            Assert.Contains("<RESULT>SUCCESS</RESULT>", answer);
            Assert.Contains("<PWSALEAMOUNT>12.50</PWSALEAMOUNT>", answer);
            Assert.Contains("<PWINVOICENUMBER>INV1</PWINVOICENUMBER>", answer);

            answer = raldeLia.raldeLia.SendTransaction(Login + "<TRANSTYPE>SALE</TRANSTYPE><AMOUNT>1.00</AMOUNT><INVOICE>A&B<C</INVOICE><NAME>Smith & <Co></NAME>");
            Assert.Contains("<RESULT>SUCCESS</RESULT>", answer);
            Assert.Contains("<PWINVOICENUMBER>A&amp;B&lt;C</PWINVOICENUMBER>", answer);
        }

        [Fact]
        public void EpicSaleSendsPairsAndChecksCredentials()
        {
            string answer = raldeLia.raldeLia.SendTransaction(Login + "<PWTYPE>EPIC</PWTYPE><TRANSTYPE>SALE</TRANSTYPE><AMOUNT>5.00</AMOUNT><INVOICE>O&1</INVOICE><e_zip>12345</e_zip>");
            Assert.Equal("e_status=success\ne_transactiontype=sale\ne_amount=5.00\ne_ordernumber=O&1\ne_zip=12345\n", answer);

            answer = raldeLia.raldeLia.SendTransaction("<URL>2</URL><PWUSER>USER</PWUSER><PWPASS>WRONG</PWPASS><PWTYPE>EPIC</PWTYPE><TRANSTYPE>SALE</TRANSTYPE><AMOUNT>5.00</AMOUNT>");
            Assert.StartsWith("e_status=error\ne_message=", answer);
        }

        [Fact]
        public void UnknownXmlTransactionTypeIsInvalidRequest()
        {
            Assert.Equal("<PAYMENTRESPONSE><RESULT>ERROR</RESULT><RESTEXT>Invalid Request</RESTEXT></PAYMENTRESPONSE>",
                raldeLia.raldeLia.SendTransaction(Login + "<TRANSTYPE>REFUND</TRANSTYPE><AMOUNT>1.00</AMOUNT>"));
        }

        [Fact]
        public void UserAuthChecksCredentials()
        {
            Assert.True(raldeLia.raldeLia.SendUserAuth("2", "USER", "PASS"));
            Assert.False(raldeLia.raldeLia.SendUserAuth("2", "USER", "WRONG"));
            Assert.False(raldeLia.raldeLia.SendUserAuth("2", "", "PASS"));
        }
    }
}
