/*
 * Pairs a named enum-style value with a file path. The constructor rejects a null path through
 * Guard before storing it, and the reported type name is "ConfigFileName".
 */
using System;
using System.Runtime.InteropServices;
using Lorvenex.Internal;

#pragma warning disable 1591

namespace Lorvenex.Data
{
	[ComVisible (true)]
	[Guid("CC585F9A-2F38-4421-88CA-65F490720C05")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class ConfigFileName : CustomEnumBase
	{
		[DispId (2)]
		public string Path { get; private set; }

		public ConfigFileName (string name, string path) :
			base (name)
		{
			Guard.ThrowArgumentNullException (path);
			Path = path;
		}

		internal override string TypeName { get { return "ConfigFileName"; } } 
	}
}
