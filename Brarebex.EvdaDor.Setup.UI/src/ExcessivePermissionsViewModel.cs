/*
 * A read-only view model that holds a username and its list of excessive permissions for display;
 * it stores both as given and has nothing to save.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using EvdaDor.Common.Data;

using Brarebex.EvdaDor.UI.ViewModels;

namespace Brarebex.EvdaDor.Setup.UI
{
    public class ExcessivePermissionsViewModel : MailGatewayViewModelBase
    {
        public IReadOnlyList<ExcessivePermission> ExcessivePermissions { get; }
        public string Username { get; }


        public ExcessivePermissionsViewModel(
            string username,
            IReadOnlyList<ExcessivePermission> excessivePermissions)
        {
            this.ExcessivePermissions = excessivePermissions;
            this.Username = username;
        }

        /// <summary>
        /// There is no editable state, so saving completes at once and reports success.
        /// </summary>
        public override Task<bool> SaveDataAsync()
        {
            return Task.FromResult(true);
        }
    }
}
