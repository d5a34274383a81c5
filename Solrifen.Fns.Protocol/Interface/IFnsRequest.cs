namespace Solrifen.Fns.Protocol.Interface
{
    /// <summary>
    /// запросы формата json
    /// </summary>
    public interface IFnsRequest
    {
        /// <summary>
        /// A route relative to the service, such as one of the FnsRequestList constants.
        /// </summary>
        string Url { get; }

        string ToJson();
    }
}
