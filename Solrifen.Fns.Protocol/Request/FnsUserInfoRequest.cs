/*
 * UserId only shapes the path, and a null UserId gives users/; ToJson returns an empty string
 * instead of JSON.
 */
namespace Solrifen.Fns.Protocol.Request
{
    /// <summary>
    /// данные о пользователе
    /// </summary>
    public class FnsUserInfoRequest : FnsBasicRequest
    {
        public override string Url => "users/" + UserId;

        public override string ToJson()
        {
            return "";
        }

        public string UserId { get; set; }
    }
}
