// Stand-in for the host framework's application base class: see the README. It holds only what
// Designer's application class calls or overrides, and what it takes to start it.
using Serif.Interop.Persona;
using Serif.Interop.Persona.Services;
using Serif.Interop.Persona.Workspaces;
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Windows;
using System.Windows.Media;

namespace Serif.Affinity
{
	/// <summary>
	/// The base of an application that runs on the host framework.
	/// </summary>
	public abstract class Application : System.Windows.Application
	{
		/// <summary>
		/// The program's own settings, read from its appSettings.
		/// </summary>
		protected readonly ApplicationConfig m_config = new ApplicationConfig();

		private ServiceManager m_services;

		/// <summary>
		/// Extensions of the files that a registered load procedure can import.
		/// </summary>
		private readonly List<string> m_importExtensions = new List<string>();

		protected Application()
		{
		}

		/// <summary>
		/// Starts the application unless another instance of it runs already, and returns when its
		/// main window is closed.
		/// </summary>
		public void RunSingleInstance()
		{
			using (Mutex instanceMutex = new Mutex(true, ApplicationId, out bool isFirstInstance))
			{
				if (!isFirstInstance)
				{
					return;
				}

				m_services = new ServiceManager();
				InitialiseServices(m_services);
				SetDefaultSettings(GetService<ISettingsService>());
				GetService<IWorkspaceOwnerService>().CurrentWorkspace = GetService<IWorkspaceProviderService>().Workspaces[0];
				Run(new Window { Icon = Icon });
			}
		}

		/// <summary>
		/// Gets the service of the given type, or null if none is registered.
		/// </summary>
		public T GetService<T>() => m_services.GetService<T>();

		/// <summary>
		/// Registers the services that every application has.
		/// </summary>
		/// <param name="services">managers service container</param>
		protected virtual void InitialiseServices(ServiceManager services)
		{
			services.AddService<IImageService>(new ImageService());
			services.AddService<ISettingsService>(new SettingsService());
			services.AddService<IWorkspaceOwnerService>(new WorkspaceOwnerService());
		}

		/// <summary>
		/// Sets the base default settings.
		/// </summary>
		/// <param name="settingsService">The settings to modify</param>
		protected virtual void SetDefaultSettings(ISettingsService settingsService)
		{
			// The stand-in has no settings of its own, so there is no base default to set.
		}

		/// <summary>
		/// The DWG licence check. The stand-in has no licence server, so it always refuses.
		/// </summary>
		protected bool HasDWGLicense() => false;

		/// <summary>
		/// Registers the load procedure that imports DWG files.
		/// </summary>
		protected void RegisterDwgImportLoadProc() => m_importExtensions.Add(".dwg");

		protected bool IsPublicBeta => IsFlagSet(nameof(IsPublicBeta));

		protected bool IsCustomerBeta => IsFlagSet(nameof(IsCustomerBeta));

		private bool IsFlagSet(string key) => bool.TryParse(m_config.GetString(key, null), out bool isSet) && isSet;

		/// <summary>
		/// The relative path to the splash image, or null for the default image.
		/// </summary>
		public virtual string GetSplashImagePath() => null;

		/// <summary>
		/// Specifies whether DWG files can be imported.
		/// </summary>
		public virtual bool AllowDwgImport => HasDWGLicense();

		public abstract bool AllowsAdvancedHistory { get; }
		public abstract bool AllowsArtboards { get; }
		public abstract bool AllowsMultipleSpreads { get; }
		public abstract bool AllowsMultiPageSpreads { get; }
		public abstract bool AllowsLinkedImages { get; }
		public abstract bool SupportsResourceManager { get; }
		public abstract bool AllowsBleed { get; }
		public abstract bool AllowsGridPlanes { get; }
		public abstract bool AllowsVectoralExport { get; }
		public abstract bool HasAdjustmentLayerPresets { get; }
		public abstract bool AllowsVectorInStock { get; }
		public abstract bool LoadRAWAsLinear { get; }
		public abstract bool ExposeHistorySnapshots { get; }
		public abstract bool PreferPixelSelections { get; }
		public abstract bool PreferToAvoidEmptySelections { get; }
		public abstract bool PreferNoLineStyles { get; }
		public abstract bool PreferMultipleSpreads { get; }
		public abstract bool SupportsPreflight { get; }
		public abstract bool SupportsPSDSmartObjects { get; }
		public abstract bool PreferChildAdjustments { get; }
		public abstract string ApplicationExtension { get; }
		public abstract string ApplicationId { get; }
		public abstract string BaseHelpDirectoryName { get; }
		public abstract bool CanCreatePathText { get; }
		public abstract bool CanSaveOverPSD { get; }
		public abstract bool PreferEMFPaste { get; }
		public abstract bool CanEditInPhoto { get; }
		public abstract bool CanEditInDesigner { get; }
		public abstract bool CanEditInPublisher { get; }
		protected abstract string PurchaseUrlDefault { get; }
		protected abstract string BetaPurchaseUrlDefault { get; }
		protected abstract string VersionUrlProductName { get; }
		protected abstract string DownloadUrlDefault { get; }
		public abstract string TutorialsUrl { get; }
		public abstract ImageSource Icon { get; }
		public abstract bool ImportsImagesAsRaster { get; }
		public abstract string Version { get; }
		public abstract string FullVersion { get; }
		public abstract string FullPath { get; }
		public abstract bool ShouldGenerateHistograms { get; }
		public abstract bool SupportsRetrospectivePageSetup { get; }
		public abstract bool SupportsPhotoshopPlugins { get; }
		public abstract bool SupportsUserLensProfiles { get; }
		public abstract bool SupportsLiveFilters { get; }
		public abstract ProductID GetProductID();
	}

	/// <summary>
	/// The program's settings from the appSettings of its configuration file.
	/// </summary>
	public class ApplicationConfig
	{
		/// <summary>
		/// Gets the setting of the given key, or the default value if the key is absent.
		/// </summary>
		public string GetString(string key, string defaultValue) => ConfigurationManager.AppSettings[key] ?? defaultValue;
	}
}
