using Solrifen.Fns.Protocol.Interface;
using Solrifen.Log;
using Newtonsoft.Json;

namespace Solrifen.Fns.Protocol.Request
{
    /// <summary>
    /// Maps an incoming address to its request type; unknown addresses return null.
    /// </summary>
    public static class FnsRequestParser
    {
        public static IFnsRequest Parse(string url, string json)
        {
            Util.log.Info("url = {0}", url);
            IFnsRequest result = null;
            switch (url)
            {
                case "auth":
                    result = JsonConvert.DeserializeObject<FnsAuthRequest>(json);
                    break;
                // Both token variants share the "token" address, so the signature form is tried
                // first and the password form second.
                case "token":
                    // Parse errors are swallowed so that the second form can still be attempted.
                    try
                    {
                        result = JsonConvert.DeserializeObject<FnsTokenRequest>(json);

                    }
                    catch
                    {
                        // ignored
                    }

                    // Unknown JSON members are ignored by default, so the first form usually
                    // succeeds and the non-resident branch is rarely reached.
                    if (result != null)
                        break;
                    try
                    {
                        result = JsonConvert.DeserializeObject<FnsTokenNonResidentRequest>(json);
                    }
                    catch
                    {
                        // ignored
                    }
                    break;
                case "registration/user_resident":
                    result = JsonConvert.DeserializeObject<FnsRegistrationUserRequest>(json);
                    break;
                case "registration/user_nonresident":
                    result = JsonConvert.DeserializeObject<FnsRegistrationUserNonResidentRequest>(json);
                    break;
               
                case "documents/send":
                    result = JsonConvert.DeserializeObject<FnsSendDocumentRequest>(json);
                    break;
                case "rights/create_group":
                    result = JsonConvert.DeserializeObject<FnsRightsCreateGroupRequest>(json);
                    break;
                case "auth/logout":
                    result = JsonConvert.DeserializeObject<FnsLogoutRequest>(json);
                    break;
                case "rights/about":
                    result = JsonConvert.DeserializeObject<FnsRightsAboutRequest>(json);
                    break;
                // Matches only the literal text "rights/{0}"; an address with a real group id
                // falls through and returns null.
                case "rights/{0}":
                    result = JsonConvert.DeserializeObject<FnsRightsUpdateRequest>(json);
                    break;
            }

            return result;
        }
    }
}
