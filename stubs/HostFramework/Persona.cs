// Stand-in for the host framework's resource manager and product identifiers: see the README.
using System.IO;
using System.Reflection;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Serif.Interop.Persona
{
	/// <summary>
	/// Reads images from the manifest resources of one assembly.
	/// </summary>
	public class ResourceManager
	{
		private readonly Assembly m_assembly;

		public ResourceManager(Assembly assembly)
		{
			m_assembly = assembly;
		}

		/// <summary>
		/// Decodes the manifest resource of the given name as an image.
		/// </summary>
		public ImageSource GetIconSource(string name)
		{
			using (Stream stream = m_assembly.GetManifestResourceStream(name))
			{
				return BitmapFrame.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
			}
		}
	}

	public enum ProductID
	{
		Designer
	}
}
