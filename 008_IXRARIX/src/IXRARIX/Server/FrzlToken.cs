/*
 * Immutable pair of access and refresh token strings whose expiry times are the local clock at
 * construction plus the given lifetimes in seconds.
 */
using System;

namespace IXRARIX.Server
{
    public struct FrzlToken
    {
        public string AccessToken { get; }
        public string RefreshToken { get; }

        public DateTime AccessTokenExpiredDate { get; }
        public DateTime RefreshTokenExpiredDate { get; }

        public FrzlToken(string accessToken, string refreshToken, int accessExpire, int refreshExpire)
        {
            AccessToken = accessToken;
            RefreshToken = refreshToken;

            AccessTokenExpiredDate = DateTime.Now.AddSeconds(accessExpire);
            RefreshTokenExpiredDate = DateTime.Now.AddSeconds(refreshExpire);
        }
    }
}
