/*
 * Checks that a token's header and payload, read by JwtSecurityTokenHandler and serialized back to
 * JSON, come out of Format with two-space indentation, and with values, member order and nesting
 * as in the source JSON.
 */
using System;
using System.IdentityModel.Tokens.Jwt;
using System.Text;
using JwtTools.Helpers;
using Xunit;

namespace JwtTools.Tests
{
    public class DecodeTests
    {
        /// <summary>
        /// Encodes JSON as base64url, the form of a token segment: the padding is dropped and + and
        /// / become - and _.
        /// </summary>
        static string Base64Url(string json) =>
            Convert.ToBase64String(Encoding.UTF8.GetBytes(json)).TrimEnd('=').Replace('+', '-').Replace('/', '_');

        [Fact]
        public void DecodedHeaderAndPayloadAreIndentedByTwoSpacesWithValuesUnchanged()
        {
            var header = "{\"alg\":\"HS256\",\"typ\":\"JWT\"}";
            // The ISO date string, the fraction, the nested object and the array are values that
            // date parsing or reordering would change.
            var payload = "{\"sub\":\"1234567890\",\"iat\":1516239022,\"updated\":\"2018-01-18T01:30:22Z\","
                + "\"ratio\":0.5,\"address\":{\"street\":\"Main St\",\"zip\":12345},\"amr\":[\"pwd\",\"mfa\"],"
                + "\"picture\":\"https://example.com/me.png\"}";
            var token = new JwtSecurityTokenHandler().ReadJwtToken(Base64Url(header) + "." + Base64Url(payload) + ".c2lnbmF0dXJl");

            // Line endings are normalised to \n because the writer emits the platform newline.
            Assert.Equal("{\n  \"alg\": \"HS256\",\n  \"typ\": \"JWT\"\n}",
                token.Header.SerializeToJson().Format(Indentation.TwoSpaces).Replace("\r\n", "\n"));
            Assert.Equal(string.Join("\n",
                "{",
                "  \"sub\": \"1234567890\",",
                "  \"iat\": 1516239022,",
                "  \"updated\": \"2018-01-18T01:30:22Z\",",
                "  \"ratio\": 0.5,",
                "  \"address\": {",
                "    \"street\": \"Main St\",",
                "    \"zip\": 12345",
                "  },",
                "  \"amr\": [",
                "    \"pwd\",",
                "    \"mfa\"",
                "  ],",
                "  \"picture\": \"https://example.com/me.png\"",
                "}"), token.Payload.SerializeToJson().Format(Indentation.TwoSpaces).Replace("\r\n", "\n"));
        }
    }
}
