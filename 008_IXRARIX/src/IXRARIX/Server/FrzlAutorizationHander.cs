using System;
using System.Collections.Generic;
using System.Net.Http;

using IXRARIX.Entities;
using Newtonsoft.Json.Linq;
using RaldaVia.Common;

namespace IXRARIX.Server
{
    /// <summary>
    /// Gets the bearer token for the FRZL service from FrzlTokenUrl of the company settings
    /// (client id and secret with the user's name and password, or the refresh token while it is
    /// valid) and keeps it until it expires. Without FrzlTokenUrl there is no token, and the
    /// caller sends the static FrzlToken instead.
    /// </summary>
    internal class FrzlAutorizationHander : BaseHandler
    {
        private static readonly object locker = new object();
        private static FrzlToken? token;

        public static string GetFrzlAccessToken(int accessExpirationMinutes, int refreshTokenExpirationSeconds)
        {
            var cs = CompanySettingsHolder.CurrentHolder.GetValues()[0];
            if (string.IsNullOrEmpty(cs.FrzlTokenUrl.Value))
                return null;
            lock (locker)
            {
                if (token.HasValue && token.Value.AccessTokenExpiredDate > DateTime.Now)
                    return token.Value.AccessToken;
                var form = new Dictionary<string, string>
                {
                    ["client_id"] = cs.FrzlClientID.Value,
                    ["client_secret"] = cs.FrzlClientSecret.Value
                };
                if (token.HasValue && token.Value.RefreshTokenExpiredDate > DateTime.Now)
                {
                    form["grant_type"] = "refresh_token";
                    form["refresh_token"] = token.Value.RefreshToken;
                }
                else
                {
                    form["grant_type"] = "password";
                    form["username"] = cs.FrzlUserName.Value;
                    form["password"] = cs.FrzlPassword.Value;
                }
                using (var client = new HttpClient())
                {
                    var response = client.PostAsync(cs.FrzlTokenUrl.Value, new FormUrlEncodedContent(form)).Result;
                    response.EnsureSuccessStatusCode();
                    var answer = JObject.Parse(response.Content.ReadAsStringAsync().Result);
                    token = new FrzlToken((string)answer["access_token"], (string)answer["refresh_token"],
                        accessExpirationMinutes * 60, refreshTokenExpirationSeconds);
                }
                return token.Value.AccessToken;
            }
        }
    }
}
