/*
 * Contract for asynchronous validation, given the active wizard page and all pages.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Brarebex.EvdaDor.UI.Dialogs
{
	public interface IValidatableViewModel
	{
		Task<bool> ValidateAsync(WizardPage activePage, IEnumerable<WizardPage> allPages);
	}
}
