using Brarebex.EvdaDor.UI.Errors;

namespace Brarebex.EvdaDor.UI.ViewModels
{
    /// <summary>
    /// A view model that can be registered as sub view model: its errors are mirrored into the parent
    /// and its busy state is passed up to it.
    /// </summary>
    public interface IMailGatewayViewModelBase
    {
        AllExceptionsCollectionViewModel Errors { get; }

        MailGatewayViewModelBase ParentViewModel { get; set; }
    }
}
