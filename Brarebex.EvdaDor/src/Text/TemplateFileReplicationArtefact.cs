using System;
using System.Collections.Generic;
using System.Linq;

using Brarebex.EvdaDor.Replication;
using static Brarebex.EvdaDor.Replication.ReplicationArtifact;

namespace Brarebex.EvdaDor.Text
{
	/// <summary>
	/// Replicates a template file.
	/// </summary>
	[Serializable]
	[ReplicationArtefactConfiguration(ReplicationTargetRoles.GatewayRole | ReplicationTargetRoles.WebPortal)]
	public class TemplateFileReplicationArtefact : Global
	{
		/// <summary>
		/// Initializes a new instance of <see cref="TemplateFileReplicationArtefact"/>.
		/// </summary>
		public TemplateFileReplicationArtefact(string name, byte[] content, FileReplicationAction action, DateTime? lastModifiedUtc, string[] languages, TemplateName customizableTemplateName)
		{
			// No values are checked here; the factory methods below set which fields go with which
			// action.
			Name = name;
			Content = content;
			Action = action;
			LastModifiedUtc = lastModifiedUtc;
			Languages = languages;
			CustomizableTemplateName = customizableTemplateName;
		}

		/// <summary>
		/// Gets the name of the file including any path components from the templates directory.
		/// </summary>
		public string Name { get; }

		/// <summary>
		/// Gets the binary content of the file.
		/// </summary>
		public byte[] Content { get; }

		/// <summary>
		/// Gets the action for replication.
		/// </summary>
		public FileReplicationAction Action { get; }

		/// <summary>
		/// Gets the write time in UTC.
		/// </summary>
		public DateTime? LastModifiedUtc { get; }

		/// <summary>
		/// Gets the available languages
		/// </summary>
		public string[] Languages { get; }

		/// <summary>
		/// Gets the customizable template name.
		/// </summary>
		public TemplateName CustomizableTemplateName { get; }

		/// <summary>
		/// Creates a <see cref="TemplateFileReplicationArtefact"/> that is appropriate for adding or updating a file.
		/// </summary>
		/// <param name="name">The file name.</param>
		/// <param name="lastModifiedUtc">The last modification time.</param>
		/// <param name="content">The binary content.</param>
		/// <param name="languages">Available languages</param>
		/// <param name="customizableTemplateName">The customizable template name.</param>
		/// <returns>The newly created artefact.</returns>
		public static TemplateFileReplicationArtefact AddOrUpdate(string name, DateTime lastModifiedUtc, byte[] content, IReadOnlyCollection<string> languages, TemplateName customizableTemplateName)
		{
			// The languages are copied into an array, so later changes to the source collection do
			// not affect the artefact; null languages throw.
			return new TemplateFileReplicationArtefact(name, content, FileReplicationAction.AddOrUpdate, lastModifiedUtc, languages.ToArray(), customizableTemplateName);
		}
		
		/// <summary>
		/// Creates a <see cref="TemplateFileReplicationArtefact"/> that is appropriate for removing a file.
		/// </summary>
		/// <param name="name">The file name.</param>
		/// <returns>The newly created artefact.</returns>
		public static TemplateFileReplicationArtefact Remove(string name)
		{
			// A removal carries only the name; content, time and languages are null and the
			// template name is None, so receivers must not read them for this action.
			return new TemplateFileReplicationArtefact(name, null, FileReplicationAction.Remove, null, null, TemplateName.None);
		}
	
	}
}
