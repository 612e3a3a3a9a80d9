using System;

namespace Ixberex
{
	/// <summary>
	/// Hierarchy path ("A/B/Name") of the GameObject an auto-created singleton lives on.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class TMonoSingletonAttribute : Attribute
	{
		public string path { get; private set; }

		public TMonoSingletonAttribute(string path)
		{
			this.path = path;
		}
	}
}
