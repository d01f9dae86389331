/*
 * COM-visible class with an auto-dual interface, holding the three float effect values Sa, Si and
 * Sg.
 */
using System;
using System.Runtime.InteropServices;
using Lorvenex.Data.Annotations;

namespace Lorvenex.Data
{
	[Guid("A84B0D2F-06EC-4210-914C-DD921A06874E")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class MiniEFXEffectValues
	{
		public float Sa { get; set; }
		public float Si { get; set; }
		public float Sg { get; set; }
	}
}
