namespace Solrifen.ZPL.Protocol.Enums
{
    /// <summary>
    /// Values are rotation angles in degrees, so an angle casts directly to a member; Undefined
    /// lies outside that range.
    /// </summary>
    public enum Orientation
    {
        /// <summary>
        /// Не определённое ориентирование
        /// </summary>
        Undefined = -1,
        /// <summary>
        /// Normal
        /// </summary>
        N = 0,
        /// <summary>
        /// Rotated
        /// </summary>
        R = 90,
        /// <summary>
        /// Inverted
        /// </summary>
        I = 180,
        /// <summary>
        /// Bottom-up
        /// </summary>
        B = 270
    };
}
