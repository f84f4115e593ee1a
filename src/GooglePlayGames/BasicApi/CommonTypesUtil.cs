namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Utility functions for Common Types.
    /// </summary>
    public class CommonTypesUtil
    {
        /// <summary>
        /// Returns true iff the status code indicates a successful outcome.
        /// </summary>
        public static bool StatusIsSuccess(ResponseStatus status)
        {
            // The status is considered successful if it is > 0
            return (int) status > 0;
        }
    }
}
