using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.Common
{
    /// <summary>
    /// The Name_VM.NameValidationStatus values the callers test
    /// </summary>
    public static class VALIDATION_STATUS
    {
        /// <summary>
        /// An alias of OK, so callers can test NameValidationStatus == VALID.
        /// </summary>
        public const NAME_VALIDATION_STATUS VALID = NAME_VALIDATION_STATUS.OK;
    }
}
