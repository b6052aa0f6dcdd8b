/*
 * Carries the Category an event reports; only this assembly can set it.
 */
using System;

namespace Brarebex.EvdaDor.Diagnostics
{
	public class CategoryEventArgs : EventArgs
	{
		public Category Category { get; internal set; }
	}
}
