namespace JALRERIX.CF
{
    /// <summary>
    /// RequestMethod枚举
    /// </summary>
    public enum RequestMethod
    {
        /// <summary>
        /// Numbering starts at 1, so default(RequestMethod) is 0 and matches no method.
        /// </summary>
        POST=1,
        PUT=2,
        GET=3,
        DELETE=4
    }


}
