using System;

namespace Brarebex.EvdaDor.Diagnostics
{
	/// <summary>
	/// Die Ausnahme ist ein Fehler aufgetreten, der sie anzeigt, dass eine im Methodenaufruf angegebene
	/// Kategorie nicht im Kategorienbaum gefunden wurde. 
	/// </summary>
	[Serializable]
	public sealed class CategoryNotFoundException : Exception
	{
		/// <summary>
		/// Initialisiert eine neue Instanz der CategoryNotFoundException-Klasse 
		/// </summary>
		public CategoryNotFoundException() { }

		/// <summary>
		/// Initialisiert eine neue Instanz der CategoryNotFoundException-Klasse.
		/// </summary>
		/// <param name="message">Einen Ausnahmemeldungstext, der den Grund für die Ausnahme angibt.</param>
		public CategoryNotFoundException(string message): base( message ) { }

		/// <summary>
		/// Initialisiert eine neue Instanz der CategoryNotFoundException-Klasse.
		/// </summary>
		/// <param name="message">Einen Ausnahmemeldungstext, der den Grund für die Ausnahme angibt.</param>
		/// <param name="innerException">Die die aktuelle Ausnahme hervorgerufen hat.</param>
		public CategoryNotFoundException(string message, Exception innerException): base( message, innerException ) { }
	}
}
