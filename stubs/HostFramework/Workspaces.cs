// Stand-in for the host framework's workspaces: see the README.
using Serif.Interop.Persona.Workspaces;
using System.Collections.Generic;

namespace Serif.Interop.Persona.Workspaces
{
	public abstract class Workspace
	{
		/// <summary>
		/// Specifies whether this workspace allows artboards. The stand-in answers with the value it is asked with.
		/// </summary>
		public bool AllowsArtboards(bool defaultValue) => defaultValue;
	}

	public interface IWorkspaceProviderService
	{
		IReadOnlyList<Workspace> Workspaces { get; }
	}

	public class WorkspaceProviderService : IWorkspaceProviderService
	{
		public WorkspaceProviderService(List<Workspace> workspaces)
		{
			Workspaces = workspaces;
		}

		public IReadOnlyList<Workspace> Workspaces { get; }
	}

	public interface IWorkspaceOwnerService
	{
		Workspace CurrentWorkspace { get; set; }
	}

	public class WorkspaceOwnerService : IWorkspaceOwnerService
	{
		public Workspace CurrentWorkspace { get; set; }
	}
}

namespace Serif.Affinity.Workspaces
{
	public class VectorWorkspace : Workspace
	{
	}

	public class PixelWorkspace : Workspace
	{
	}

	public class ExportWorkspace : Workspace
	{
	}
}
