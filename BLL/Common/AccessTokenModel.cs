namespace BLL.Common
{
    /// <summary>
    /// The answer of the sign-on service's token request.
    /// </summary>
    public class AccessTokenModel
    {
        public string token_type { get; set; }

        public string scope { get; set; }

        public int expires_in { get; set; }

        public string access_token { get; set; }

        public string id_token { get; set; }

        public string refresh_token { get; set; }
    }
}
