namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// How looking for a HAL at an address (HostList.Find) ended
    /// </summary>
    public enum ManualAddResult
    {
        /// <summary>
        /// A HAL answered and was added to the list
        /// </summary>
        Success = 0,
        /// <summary>
        /// Nothing answered at the address
        /// </summary>
        IPNoResponseError,
        /// <summary>
        /// A device answered that this program does not work with
        /// </summary>
        UnsupportedModel,
        /// <summary>
        /// The HAL at the address is in the list already
        /// </summary>
        Duplicate,
        /// <summary>
        /// The connection to the ElsalixLink service was lost before an answer came
        /// </summary>
        ServiceUnavailable
    }
}
