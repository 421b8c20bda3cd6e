/*
 * Data holders for a login request with username and password, and for the reply carrying a token,
 * user id and display name.
 */
using UnityEngine;

namespace uPromise.Example.Http
{
    public class Auth
    {
        public string Username { get; set; }

        public string Password { get; set; }
    }

    public class AuthResponse
    {
        public string Token { get; set; }

        public int UserId { get; set; }

        public string DisplayName { get; set; }
    }
}
