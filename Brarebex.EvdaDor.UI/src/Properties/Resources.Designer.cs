//------------------------------------------------------------------------------
// The strongly typed accessor of Resources.resx, in the form the resource designer writes.
//------------------------------------------------------------------------------

using System.Globalization;
using System.Resources;

namespace Brarebex.EvdaDor.UI.Properties
{
    internal class Resources
    {
        private static ResourceManager _ResourceManager;

        public static ResourceManager ResourceManager => _ResourceManager ??= new ResourceManager("Brarebex.EvdaDor.UI.Properties.Resources", typeof(Resources).Assembly);

        public static CultureInfo Culture { get; set; }

        public static string AbsoluteUriViewModel_AbsoluteUriViewModel_UriIsInvalidMessage => ResourceManager.GetString(nameof(AbsoluteUriViewModel_AbsoluteUriViewModel_UriIsInvalidMessage), Culture);
        public static string AbsoluteUriViewModel_IsUriValid_EmptyAddressHeadline => ResourceManager.GetString(nameof(AbsoluteUriViewModel_IsUriValid_EmptyAddressHeadline), Culture);
        public static string AbsoluteUriViewModel_IsUriValid_EmptyAddressMessage => ResourceManager.GetString(nameof(AbsoluteUriViewModel_IsUriValid_EmptyAddressMessage), Culture);
        public static string AbsoluteUriViewModel_IsUriValid_InvalidAddressHeadline => ResourceManager.GetString(nameof(AbsoluteUriViewModel_IsUriValid_InvalidAddressHeadline), Culture);
        public static string AbsoluteUriViewModel_IsUriValid_InvalidAddressMessage => ResourceManager.GetString(nameof(AbsoluteUriViewModel_IsUriValid_InvalidAddressMessage), Culture);
        public static string AbsoluteUriViewModel_IsUriValid_InvalidSchemeMessageConcatText => ResourceManager.GetString(nameof(AbsoluteUriViewModel_IsUriValid_InvalidSchemeMessageConcatText), Culture);
        public static string AbsoluteUriViewModel_IsUriValid_InvalidSchemeMessageText => ResourceManager.GetString(nameof(AbsoluteUriViewModel_IsUriValid_InvalidSchemeMessageText), Culture);
        public static string ConfirmPasswordViewModel_ValidatePassword_EmptyPasswordHeadline => ResourceManager.GetString(nameof(ConfirmPasswordViewModel_ValidatePassword_EmptyPasswordHeadline), Culture);
        public static string ConfirmPasswordViewModel_ValidatePassword_EmptyPasswordMessage => ResourceManager.GetString(nameof(ConfirmPasswordViewModel_ValidatePassword_EmptyPasswordMessage), Culture);
        public static string ConfirmPasswordViewModel_ValidatePassword_PasswordMismatchHeadline => ResourceManager.GetString(nameof(ConfirmPasswordViewModel_ValidatePassword_PasswordMismatchHeadline), Culture);
        public static string ConfirmPasswordViewModel_ValidatePassword_PasswordMismatchMessage => ResourceManager.GetString(nameof(ConfirmPasswordViewModel_ValidatePassword_PasswordMismatchMessage), Culture);
        public static string DialogControl_AsyncOperationBannerStandardText => ResourceManager.GetString(nameof(DialogControl_AsyncOperationBannerStandardText), Culture);
        public static string DialogControl_CopyToClipboardText => ResourceManager.GetString(nameof(DialogControl_CopyToClipboardText), Culture);
        public static string Exception_FormatException_AdditionalData_Text => ResourceManager.GetString(nameof(Exception_FormatException_AdditionalData_Text), Culture);
        public static string Exception_FormatException_ErrorCode_Text => ResourceManager.GetString(nameof(Exception_FormatException_ErrorCode_Text), Culture);
        public static string Exception_FormatException_ErrorDetails_Text => ResourceManager.GetString(nameof(Exception_FormatException_ErrorDetails_Text), Culture);
        public static string Exception_FormatException_ErrorMessage_Text => ResourceManager.GetString(nameof(Exception_FormatException_ErrorMessage_Text), Culture);
        public static string Exception_FormatException_ErrorType_Text => ResourceManager.GetString(nameof(Exception_FormatException_ErrorType_Text), Culture);
        public static string Exception_FormatException_FormattedException_Text => ResourceManager.GetString(nameof(Exception_FormatException_FormattedException_Text), Culture);
        public static string Exception_FormatException_InnerException_Text => ResourceManager.GetString(nameof(Exception_FormatException_InnerException_Text), Culture);
        public static string Exception_FormatException_Message_Text => ResourceManager.GetString(nameof(Exception_FormatException_Message_Text), Culture);
        public static string Exception_FormatException_ProgramLocation_Text => ResourceManager.GetString(nameof(Exception_FormatException_ProgramLocation_Text), Culture);
        public static string ExceptionDescriptionViewModel_ExceptionDescriptionViewModel_Type => ResourceManager.GetString(nameof(ExceptionDescriptionViewModel_ExceptionDescriptionViewModel_Type), Culture);
        public static string MailGatewayViewModelBase_CopyToClipboard_CopyToClipboardFailedHeadline => ResourceManager.GetString(nameof(MailGatewayViewModelBase_CopyToClipboard_CopyToClipboardFailedHeadline), Culture);
        public static string MailGatewayViewModelBase_CopyToClipboard_CopyToClipboardFailedMessage => ResourceManager.GetString(nameof(MailGatewayViewModelBase_CopyToClipboard_CopyToClipboardFailedMessage), Culture);
        public static string MailGatewayViewModelBase_RegisterStringLengthValidation_TheFieldExceedsItsMaximumLengt_Message => ResourceManager.GetString(nameof(MailGatewayViewModelBase_RegisterStringLengthValidation_TheFieldExceedsItsMaximumLengt_Message), Culture);
        public static string MaxLengthValidationViewModel_MaxLengthValidationViewModel_TheLengthIsExceeded_ValidationMessage => ResourceManager.GetString(nameof(MaxLengthValidationViewModel_MaxLengthValidationViewModel_TheLengthIsExceeded_ValidationMessage), Culture);
        public static string NumberViewModel_NumberViewModel_PleaseEnterAValidNumberMessage => ResourceManager.GetString(nameof(NumberViewModel_NumberViewModel_PleaseEnterAValidNumberMessage), Culture);
        public static string PathValidationViewModel_PathValidationViewModel_PleaseEnterAValidPathMessage => ResourceManager.GetString(nameof(PathValidationViewModel_PathValidationViewModel_PleaseEnterAValidPathMessage), Culture);
        public static string SelectableCollectionViewModelBase_ItemsSummaryText_more => ResourceManager.GetString(nameof(SelectableCollectionViewModelBase_ItemsSummaryText_more), Culture);
        public static string ShowValidationErrors_InputInvalidHeadline => ResourceManager.GetString(nameof(ShowValidationErrors_InputInvalidHeadline), Culture);
        public static string TimeSpanConverter_Day => ResourceManager.GetString(nameof(TimeSpanConverter_Day), Culture);
        public static string TimeSpanConverter_Days => ResourceManager.GetString(nameof(TimeSpanConverter_Days), Culture);
        public static string TimeSpanConverter_Hour => ResourceManager.GetString(nameof(TimeSpanConverter_Hour), Culture);
        public static string TimeSpanConverter_Hours => ResourceManager.GetString(nameof(TimeSpanConverter_Hours), Culture);
        public static string TimeSpanConverter_Infinite => ResourceManager.GetString(nameof(TimeSpanConverter_Infinite), Culture);
        public static string TimeSpanConverter_Minute => ResourceManager.GetString(nameof(TimeSpanConverter_Minute), Culture);
        public static string TimeSpanConverter_Minutes => ResourceManager.GetString(nameof(TimeSpanConverter_Minutes), Culture);
        public static string TimeSpanConverter_Month => ResourceManager.GetString(nameof(TimeSpanConverter_Month), Culture);
        public static string TimeSpanConverter_Months => ResourceManager.GetString(nameof(TimeSpanConverter_Months), Culture);
        public static string TimeSpanConverter_Second => ResourceManager.GetString(nameof(TimeSpanConverter_Second), Culture);
        public static string TimeSpanConverter_Seconds => ResourceManager.GetString(nameof(TimeSpanConverter_Seconds), Culture);
        public static string TimeSpanConverter_Year => ResourceManager.GetString(nameof(TimeSpanConverter_Year), Culture);
        public static string TimeSpanConverter_Years => ResourceManager.GetString(nameof(TimeSpanConverter_Years), Culture);
    }
}
