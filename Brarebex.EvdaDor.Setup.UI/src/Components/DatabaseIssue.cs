using System.Collections.Generic;
using System.Linq;
using Brarebex.EvdaDor.Setup.UI.Database;
using Brarebex.EvdaDor.Setup.UI.DatabaseUser;
using Brarebex.EvdaDor.Setup.UI.Installer;
using Brarebex.EvdaDor.UI.Commands;

namespace Brarebex.EvdaDor.Setup.UI.Components
{
    /// <summary>
    /// One affected database on a server and the reason its update is blocked.
    /// </summary>
    public record DatabaseIssue(string Database, string Server, UpdateBlockType BlockType);


    /// <summary>
    /// One blocked server shown once, covering every component whose database is on it.
    /// </summary>
    public class DatabaseServerIssue
    {
        /// <summary>
        /// Contains the same issues grouped per component. The first item is the "primary model" used to switch to the currently valid database.
        /// </summary>
        private readonly IReadOnlyList<DatabaseIssueViewModel> _ViewModels;

        /// <summary>
        /// Needs at least one view model; an empty list throws here.
        /// </summary>
        public DatabaseIssueViewModel ViewModel => _ViewModels[0];

        public string Server { get; }

        public UpdateBlockType BlockType { get; }

        public System.Windows.Input.ICommand ChangeCredential { get; }

        public DatabaseServerIssue(string server, UpdateBlockType blockType, IEnumerable<DatabaseIssueViewModel> viewModels)
        {
            Server = server;
            BlockType = blockType;
            _ViewModels = viewModels.ToList();

            ChangeCredential = new DelegateCommand(OnChangeCredential);
        }

        /// <summary>
        /// The other components receive the admin user only after the primary command's Execute
        /// returns.
        /// </summary>
        private void OnChangeCredential()
        {
            // Let the "primary" view model do the job: Select the credentials
            ViewModel.ModifyCommand.Execute(null);

            // Update the other view models with the chosen credentials
            for (int i = 1; i < _ViewModels.Count; i++)
            {
                _ViewModels[i].DatabaseConfiguration.Credentials.AdminUser.UpdateFrom(ViewModel.DatabaseConfiguration.Credentials.AdminUser);
            }
        }

        /// <summary>
        /// Lets callers write var (server, blockType) = issue.
        /// </summary>
        public void Deconstruct(out string server, out UpdateBlockType blockType)
        {
            server = Server;
            blockType = BlockType;
        }
    }
}
