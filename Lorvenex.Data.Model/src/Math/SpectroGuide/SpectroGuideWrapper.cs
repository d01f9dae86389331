/*
 * Declares the native entry points twice: once against the 32-bit library file and once against
 * the 64-bit file, with the same entry names, signatures and Cdecl convention. Methods chooses
 * between the two classes at run time. Because DllImport resolves a library only at its first
 * call, only the file for the running bitness gets loaded.
 */
using System;
using System.Runtime.InteropServices;

namespace Lorvenex.Data.Math.SpectroGuide
{
	partial class SpectroGuideWrapper
	{
		internal partial class Methods
		{
			internal class Methods32
			{
				public const string DLL = "Lorvenex.Data.Math.dll";
				/// <summary>
				/// The managed name GetVersion binds to the native export GetMathVersion.
				/// </summary>
				[DllImport(DLL, EntryPoint = "GetMathVersion", CallingConvention = CallingConvention.Cdecl)]
				public static extern int GetVersion([In, Out] ref TVersion version);

				[DllImport(DLL, EntryPoint = "CalcSpectroGuide", CallingConvention = CallingConvention.Cdecl)]
				public static extern int CalcSpectroGuide([In] ref SpectroGuideCalcParameter parameter, [In, Out] ref TSpectroGuideCalc result);

				[DllImport(DLL, EntryPoint = "CalcSpectroGuide2", CallingConvention = CallingConvention.Cdecl)]
				public static extern int CalcSpectroGuide2([In] ref SpectroGuideCalcParameter2 parameter, [In, Out] ref TSpectroGuideCalc result);

				/// <summary>
				/// Each struct is passed by ref, preceded by its int size, in the order result,
				/// parameter, second parameter.
				/// </summary>
				[DllImport(DLL, EntryPoint = "CheckSpectroGuideEnvironment", CallingConvention = CallingConvention.Cdecl)]
				public static extern int CheckSpectroGuideEnvironment(
					int size, [In, Out] ref TSpectroGuideCalc calc,
					int size2, [In, Out] ref SpectroGuideCalcParameter calc1,
					int size3, [In, Out] ref SpectroGuideCalcParameter2 calc2
					);
			}

			internal class Methods64
			{
				/// <summary>
				/// Only the file name differs from Methods32, so every declaration here must stay
				/// identical to its counterpart there.
				/// </summary>
				public const string DLL = "Lorvenex.Data.Math64.dll";
				[DllImport(DLL, EntryPoint = "GetMathVersion", CallingConvention = CallingConvention.Cdecl)]
				public static extern int GetVersion([In, Out] ref TVersion version);

				[DllImport(DLL, EntryPoint = "CalcSpectroGuide", CallingConvention = CallingConvention.Cdecl)]
				public static extern int CalcSpectroGuide([In] ref SpectroGuideCalcParameter parameter, [In, Out] ref TSpectroGuideCalc result);

				[DllImport(DLL, EntryPoint = "CalcSpectroGuide2", CallingConvention = CallingConvention.Cdecl)]
				public static extern int CalcSpectroGuide2([In] ref SpectroGuideCalcParameter2 parameter, [In, Out] ref TSpectroGuideCalc result);

				[DllImport(DLL, EntryPoint = "CheckSpectroGuideEnvironment", CallingConvention = CallingConvention.Cdecl)]
				public static extern int CheckSpectroGuideEnvironment(
					int size, [In, Out] ref TSpectroGuideCalc calc,
					int size2, [In, Out] ref SpectroGuideCalcParameter calc1,
					int size3, [In, Out] ref SpectroGuideCalcParameter2 calc2
					);
			}
		}
	}
}
