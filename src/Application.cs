using Serif.Affinity;
using Serif.Affinity.Workspaces;
using Serif.Interop.Persona;
using Serif.Interop.Persona.Services;
using Serif.Interop.Persona.Workspaces;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Media;

namespace Designer
{
	class Application : Serif.Affinity.Application
	{
		[System.STAThread]
		static void Main(string[] args)
		{
			// Only one running instance is allowed. RunSingleInstance starts the WPF message loop,
			// so this call stays on the STA main thread until the app exits.
			new Application().RunSingleInstance();
		}

		/// <summary>
		/// This cast assumes the WPF application object is this class. It throws
		/// InvalidCastException if another Application type is running.
		/// </summary>
		public static Application Current => (Application)System.Windows.Application.Current;

		private Application()
		{
			// AllowDwgImport is a virtual property that resolves to HasDWGLicense(). It is read
			// during construction, before services are set up, so the license check has to work at
			// that point. The DWG load procedure is registered only when the check passes.
			if (AllowDwgImport)
			{
				RegisterDwgImportLoadProc();
			}
		}

		/// <summary>
		/// If implemented, the application supplies the relative path to the splash image (with or without an extension). If not implemented
		/// the default image is used.
		/// </summary>
		public override string GetSplashImagePath() => "resources/images/splash.imageset/afinity_designer_splash_osx.png";

		/// <summary>
		/// Creates services that are unique to this application and adds them to the services
		/// </summary>
		/// <param name="services">managers service container</param>
		protected override void InitialiseServices(ServiceManager services)
		{
			// The base services are registered first. The image service used below is fetched from
			// this same container and would not be found if this call came later.
			base.InitialiseServices(services);

			// Register workspaces specific for this application
			services.AddService<IWorkspaceProviderService>(new WorkspaceProviderService(new List<Workspace>
				{
					new VectorWorkspace(),
					new PixelWorkspace(),
					new ExportWorkspace()
				})
			);

			// Register Designer icons
			services.GetService<IImageService>().RegisterAssembly(Assembly.GetExecutingAssembly());
		}

		/// <summary>
		/// Method where default setting values can be initialised
		/// </summary>
		/// <param name="settingsService">The settings to modify</param>
		protected override void SetDefaultSettings(ISettingsService settingsService)
		{
			base.SetDefaultSettings(settingsService);

			// Note that if the settings were not successfully read from a file, the settings will be in an invalid state.

			Serif.Interop.Persona.Settings.UserInterfaceSettings userInterfaceSettings = settingsService.GetSettings<Serif.Interop.Persona.Settings.UserInterfaceSettings>();
			// Defaults are applied only when the settings were not read from a file. A value the
			// user has saved is never overwritten. When the settings did load, this method leaves
			// the filter auto-commit value as it was read.
			if (!userInterfaceSettings.IsLoaded)
			{ 
				// Default to true for Designer.
				userInterfaceSettings.AutoCommitFilters = true;
			}
		}

		/// <summary>
		/// Specifies whether the advanced history option is available in the application.
		/// </summary>
		public override bool AllowsAdvancedHistory => false;

		/// <summary>
		/// Specifies whether the current workspace allows artboards.
		/// </summary>
		public override bool AllowsArtboards => GetService<IWorkspaceOwnerService>().CurrentWorkspace?.AllowsArtboards(true) ?? false;

		/// <summary>
		/// Specifies whether multiple spreads are allowed in a single document.
		/// </summary>
		public override bool AllowsMultipleSpreads => false;

		/// <summary>
		/// Specifies whether a spread is allowed to have more than one page each.
		/// </summary>
		public override bool AllowsMultiPageSpreads => false;

		/// <summary>
		/// Specifies whether images can be linked to document files rather than embedded. False means that images
		/// are always embedded.
		/// </summary>
		public override bool AllowsLinkedImages => true;

		/// <summary>
		/// Specifies whether this application allows a resource manager
		/// </summary>
		/// <value>
		///   <c>true</c> if [support resource manager]; otherwise, <c>false</c>.
		/// </value>
		public override bool SupportsResourceManager => true;

		/// <summary>
		/// Specifies if the document has a concept of bleed.
		/// </summary>
		public override bool AllowsBleed => true;

		/// <summary>
		/// Specifies if the document allows to render grid planes.
		/// </summary>
		public override bool AllowsGridPlanes => true;

		/// <summary>
		/// Specifies if the application allows vectoral export
		/// </summary>
		public override bool AllowsVectoralExport => true;

		/// <summary>
		/// Specifies whether the application supports adjustment presets.
		/// </summary>
		public override bool HasAdjustmentLayerPresets => false;

		/// <summary>
		/// Specifies whether the Application should allow Vector content to be added to the Stock
		/// </summary>
		public override bool AllowsVectorInStock => true;

		/// <summary>
		/// Gets a value which indicates whether RAW images should be loaded in linear mode
		/// </summary>
		public override bool LoadRAWAsLinear => false;

		/// <summary>
		/// Returns true if the Edit>History submenu should expose history snapshots to the user.
		/// </summary>
		public override bool ExposeHistorySnapshots => false;

		/// <summary>
		/// True if new/unspecified selections are expected to be empty or only contain live vector shapes, and command editing of pixel
		/// data should expect worker commands such as DocumentSelectLayer to not yield stack for an editing change.
		/// </summary>
		public override bool PreferPixelSelections => false;

		/// <summary>
		/// Used when creating new layers and fitted layers to determine whether an empty selection should be
		/// converted to a default layer when adding a new layer or fitted layer.
		/// </summary>
		public override bool PreferToAvoidEmptySelections => true;

		/// <summary>
		/// Specifies whether the application should expect line styles to be disabled for shapes by default. This is mainly
		/// used when drawing new shapes.
		/// </summary>
		public override bool PreferNoLineStyles => false;

		/// <summary>
		/// Specifies if the application document prefer to have multiple spreads.
		/// </summary>
		public override bool PreferMultipleSpreads => false;

		/// <summary>
		/// Is Preflight supported
		/// </summary>
		public override bool SupportsPreflight => false;

		/// <summary>
		/// Specifies whether PSD smart objects should be used instead of vector objects
		/// </summary>
		public override bool SupportsPSDSmartObjects => true;

		/// <summary>
		/// Specifies whether to give priority to child adjustments (true) or paint mask sub-layer order (false).
		/// </summary>
		public override bool PreferChildAdjustments => true;

		/// <summary>
		/// The application extension, e.g. pub
		/// </summary>
		/// <value>
		/// The application extension.
		/// </value>
		public override string ApplicationExtension => "afdesign";

		/// <summary>
		/// The application package ID e.g. com.belritor.affinitypublisher when packaged as an app.
		/// </summary>
		public override string ApplicationId => "com.belritor.affinitydesigner";

		/// <summary>
		/// Directory where the customer help HTML can be found on the local system. The actual HTML is expected to reside in a language subdirectory e.g. en-US
		/// </summary>
		/// <value>
		/// The base help directory name.
		/// </value>
		public override string BaseHelpDirectoryName => "DesignerHelp";

		/// <summary>
		/// Specifies whether PathText should be an option presented in the UI menus. 
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance can create path text; otherwise, <c>false</c>.
		/// </value>
		public override bool CanCreatePathText => true;

		/// <summary>
		/// Specifies whether PSD documents can be saved.
		/// </summary>
		public override bool CanSaveOverPSD => true;

		/// <summary>
		/// Specifies whether EMF pasting should take priority over bitmap pasting.
		/// </summary>
		public override bool PreferEMFPaste => true;

		/// <summary>
		/// Specifies whether documents can be handed over for editing in Photo.
		/// </summary>
		public override bool CanEditInPhoto => true;

		/// <summary>
		/// Specifies whether documents can be handed over for editing in Designer.
		/// </summary>
		public override bool CanEditInDesigner => false;

		/// <summary>
		/// Specifies whether documents can be handed over for editing in Publisher.
		/// </summary>
		public override bool CanEditInPublisher => true;

		/// <summary>
		/// This is the purchase address used for release builds. Beta builds use
		/// BetaPurchaseUrlDefault.
		/// </summary>
		protected override string PurchaseUrlDefault => "http://go.belritor.com/affinity-win-designer-trial";

		protected override string BetaPurchaseUrlDefault => "https://store.vendor.example/buy-designer";

		/// <summary>
		/// This is the product name used when building version lookup addresses.
		/// </summary>
		protected override string VersionUrlProductName => "designer";

		protected override string DownloadUrlDefault
		{
			get
			{
				// Public beta is checked before customer beta, so a build flagged as both gets the
				// public beta update address. Any other build falls through to the release
				// address.
				if (IsPublicBeta)
				{
					return "http://go.belritor.com/affinity-win-designer-public-beta-update";
				}
				else if (IsCustomerBeta)
				{
					return "http://go.belritor.com/affinity-win-designer-beta-update";
				}


				return "http://go.belritor.com/affinity-designer-update-1";
			}
		}

		/// <summary>
		/// The URL for the Tutorials button on the start page and Getting Started
		/// </summary>
		/// <value>
		/// The tutorials URL.
		/// </value>
		public override string TutorialsUrl => m_config.GetString("TutorialsUrl", "https://links.vendor.example/DesignerTuts");

		/// <summary>
		/// The Icon to be used in the splash screen etc
		/// </summary>
		/// <value>
		/// The icon.
		/// </value>
		public override ImageSource Icon => localResourceManager.GetIconSource("Designer.ico");

		/// <summary>
		/// Is set to false, meaning that imported images come in as vectors. If it is not set,
		/// rasters will be imported as before (selected grey).
		/// </summary>
		public override bool ImportsImagesAsRaster => false;

		/// <summary>
		/// Version of the application to be used as the title '1' for Designer 1.x
		/// </summary>
		public override string Version { get { return Assembly.GetExecutingAssembly().GetName().Version.Major.ToString(); } }

		/// <summary>
		/// Full version of the application to be used as the more detailed view '1.0.0.1234' for Designer 1.x
		/// </summary>
		public override string FullVersion { get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); } }

		/// <summary>
		/// Full os path to executable
		/// </summary>
		public override string FullPath { get { return Assembly.GetExecutingAssembly().Location; } }

		/// <summary>
		/// This is a static field and is created once per assembly load. The Icon property reads it
		/// lazily, so it is ready before the first read.
		/// </summary>
		private static ResourceManager localResourceManager = new ResourceManager(typeof(Application).Assembly);

		/// <summary>
		/// Specifies whether this app needs to generate Histograms during loading
		/// </summary>
		public override bool ShouldGenerateHistograms => false;

		public override bool SupportsRetrospectivePageSetup => true;

		public override bool SupportsPhotoshopPlugins => false;

		public override bool SupportsUserLensProfiles => false;

		public override bool SupportsLiveFilters => false;

		/// <summary>
		/// This is evaluated on every read, so callers get the license state at the moment of
		/// reading, not a cached value.
		/// </summary>
		public override bool AllowDwgImport => HasDWGLicense();

		public override ProductID GetProductID()
		{
			return ProductID.Designer;
		}
	}
}
