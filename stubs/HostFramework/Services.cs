// Stand-in for the host framework's services and settings: see the README.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Serif.Interop.Persona.Services
{
	/// <summary>
	/// Holds one service for each service type.
	/// </summary>
	public class ServiceManager
	{
		private readonly Dictionary<Type, object> m_services = new Dictionary<Type, object>();

		public void AddService<T>(T service) => m_services[typeof(T)] = service;

		public T GetService<T>() => m_services.TryGetValue(typeof(T), out object service) ? (T)service : default(T);
	}

	public interface IImageService
	{
		/// <summary>
		/// Registers an assembly whose images the application uses.
		/// </summary>
		void RegisterAssembly(Assembly assembly);
	}

	public class ImageService : IImageService
	{
		private readonly List<Assembly> m_assemblies = new List<Assembly>();

		public void RegisterAssembly(Assembly assembly) => m_assemblies.Add(assembly);
	}

	public interface ISettingsService
	{
		/// <summary>
		/// Gets the settings of the given type.
		/// </summary>
		T GetSettings<T>() where T : new();
	}

	public class SettingsService : ISettingsService
	{
		private readonly Dictionary<Type, object> m_settings = new Dictionary<Type, object>();

		public T GetSettings<T>() where T : new()
		{
			if (!m_settings.TryGetValue(typeof(T), out object settings))
			{
				settings = new T();
				m_settings[typeof(T)] = settings;
			}
			return (T)settings;
		}
	}
}

namespace Serif.Interop.Persona.Settings
{
	public class UserInterfaceSettings
	{
		/// <summary>
		/// Whether the settings were read from a file. The stand-in reads no settings file.
		/// </summary>
		public bool IsLoaded { get; }

		public bool AutoCommitFilters { get; set; }
	}
}
