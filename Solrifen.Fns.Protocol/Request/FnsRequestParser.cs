/*
 * Turns an endpoint path and its JSON body into the matching request object by exact path match,
 * with two special forms. The token path tries FnsTokenRequest strictly and falls back to
 * FnsTokenNonResidentRequest. A bare rights/{id} path yields an FnsRightsUpdateRequest whose group
 * id is taken from the path. Any path without a case returns null, and so does a token body that
 * neither form can parse.
 */
using System;
using Solrifen.Fns.Protocol.Interface;
using Solrifen.Log;
using Newtonsoft.Json;

namespace Solrifen.Fns.Protocol.Request
{
    public static class FnsRequestParser
    {
        public static IFnsRequest Parse(string url, string json)
        {
            Util.log.Info("url = {0}", url);
            // result stays null when no case matches.
            IFnsRequest result = null;
            switch (url)
            {
                case "auth":
                    result = JsonConvert.DeserializeObject<FnsAuthRequest>(json);
                    break;
                case "token":
                    try
                    {
                        // Strict mode rejects only members that FnsTokenRequest lacks, not absent
                        // ones, so {"code":"c"} parses here with signature null.
                        result = JsonConvert.DeserializeObject<FnsTokenRequest>(json,
                            new JsonSerializerSettings { MissingMemberHandling = MissingMemberHandling.Error });

                    }
                    catch
                    {
                        // ignored
                    }

                    // Unknown JSON members make the first form fail, so a request carrying
                    // password form members reaches the non-resident branch.
                    if (result != null)
                        break;
                    try
                    {
                        // Default settings ignore unknown members, so
                        // {"code":"c","password":"p","x":1} still parses here with password p; if
                        // this parse also fails, result stays null.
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
                case "registration/accounting_system":
                    result = JsonConvert.DeserializeObject<FnsRegistrationSystemRequest>(json);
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
                case "rights/list":
                    result = JsonConvert.DeserializeObject<FnsRightsListRequest>(json);
                    break;
                // Matches "rights/" followed by a group id alone, which the body does not carry.
                case string groupUrl when groupUrl.StartsWith("rights/", StringComparison.Ordinal) && groupUrl.IndexOf('/', 7) < 0:
                    var update = JsonConvert.DeserializeObject<FnsRightsUpdateRequest>(json);
                    // Substring(7) drops the rights/ prefix, so rights/g42 gives g42 and plain
                    // rights/ gives an empty id; because the slash search starts at index 7,
                    // rights/g42/x is rejected.
                    update.group_id = groupUrl.Substring(7);
                    result = update;
                    break;
            }

            return result;
        }
    }
}
