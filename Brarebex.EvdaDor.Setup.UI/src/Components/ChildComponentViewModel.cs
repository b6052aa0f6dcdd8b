/*
 * A child component reports its parent's selection until its own selection is set; after that it
 * reports its own value, and each completed package detection makes it follow the parent again.
 */
using Brarebex.EvdaDor.Setup.UI.Installer;
using Brarebex.EvdaDor.Setup.UI.Settings;
using WixToolset.BootstrapperApplicationApi;

namespace Brarebex.EvdaDor.Setup.UI.Components
{
	public class ChildComponentViewModel : ComponentViewModel
	{
		/// <summary>
		/// True once the setter has run; cleared after package detection so that the parent's state
		/// applies again.
		/// </summary>
		private bool _WasExplicitlySelected;
		private readonly ComponentViewModelBase _ParentComponent;

		public ChildComponentViewModel(SetupPackageIdentifier setupPackageId, CoreServiceFeatureId? legacyFeatureName,
			ComponentViewModelBase parentComponent, IBootstrapper bootstrapper, ILogger logger)
			: base(setupPackageId, legacyFeatureName, bootstrapper, logger)
		{
			_ParentComponent = parentComponent;
		}

		protected override void BootstrapperOnDetectPackageComplete(object sender, DetectPackageCompleteEventArgs e)
		{
			base.BootstrapperOnDetectPackageComplete(sender, e);
			_WasExplicitlySelected = false;
		}

		public override bool IsSelected
		{
			get
			{
				if (_WasExplicitlySelected)
				{
					return base.IsSelected;
				}
				else
				{
					return _ParentComponent.IsSelected;
				}
			}
			set
			{
				base.IsSelected = value;
				_WasExplicitlySelected = true;
			}
		}
	}
}
