/*
 * Tests Utilities' form encoding by round trip, and its email address check. The values include
 * reserved characters (+, /, =, &, %, quotes), a non-ASCII letter and a null value.
 */
using System.Collections.Specialized;
using Xunit;

namespace GarneLix.ThinkDKIM.Manager.Tests
{
    public class UtilitiesTests
    {
        [Fact]
        public void FormEncoding_ComesBackUnchanged()
        {
            var values = new NameValueCollection
            {
                { "license", "q+/w=e==" },
                { "organization", "Smith & Sons = 100% \"ok\"?" },
                { "city", "Zürich" },
                { "key", null },
            };

            string body = Utilities.ToNameValueString(values);
            var read = Utilities.ToNameValueCollection(body);

            // No raw space may appear in the body, so spaces in values must be encoded.
            Assert.DoesNotContain(" ", body);
            Assert.Equal(4, read.Count);
            Assert.Equal("q+/w=e==", read["license"]);
            Assert.Equal("Smith & Sons = 100% \"ok\"?", read["organization"]);
            Assert.Equal("Zürich", read["city"]);
            // A null value comes back as an empty string, not null, so the key is still counted
            // among the four.
            Assert.Equal(string.Empty, read["key"]);
        }

        [Fact]
        public void ActivationReply_ReadsErrorMessageOnlyWhenSent()
        {
            // %3D decodes to '=', and a field that is absent from the reply reads as null.
            var accepted = Utilities.ToNameValueCollection("license=AQID&edition=BAU%3D");
            Assert.Null(accepted["errorMessage"]);
            Assert.Equal("BAU=", accepted["edition"]);

            // '+' decodes to a space, as in form encoding.
            var refused = Utilities.ToNameValueCollection("errorMessage=The+key+is+not+valid.");
            Assert.Equal("The key is not valid.", refused["errorMessage"]);
        }

        [Theory]
        [InlineData("ann@example.com", true)]
        [InlineData("ann.smith@mail.example.co.uk", true)]
        [InlineData("", false)]
        [InlineData(null, false)]
        [InlineData("ann.example.com", false)]
        [InlineData("@example.com", false)]
        [InlineData("ann@", false)]
        [InlineData("ann smith@example.com", false)]
        [InlineData("ann@example", false)]
        [InlineData("ann@example.", false)]
        public void IsValidEmailAddress_AcceptsOnlyAFullAddress(string address, bool valid)
        {
            // The rejected cases cover a missing @, an empty local or domain part, a space, and a
            // domain with no dot or ending in one.
            Assert.Equal(valid, Utilities.IsValidEmailAddress(address));
        }
    }
}
