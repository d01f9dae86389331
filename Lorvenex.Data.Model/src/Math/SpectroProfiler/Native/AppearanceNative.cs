/*
 * Interop types for the native appearance analyses: the camera image, the per-analysis parameters,
 * the image-rendering switch and the results. Each is laid out sequentially with 8-byte packing to
 * match the native structs. A caller fills NativeCameraData and the result buffers through their
 * Alloc methods, which take unmanaged HGlobal memory. It then passes everything by ref to one
 * Analyze function of MathDllWrapper and reads the output back through GetIndicatrixChart or
 * VisualisationResults.CopyFrom. NativeCameraData and NativeVisualisationResults give their memory
 * back through Free, because the garbage collector does not reclaim HGlobal blocks.
 */
namespace Lorvenex.Data.Math.SpectroProfiler.Native
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Border in pixels that the native analysis leaves out on each side of the image.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=8)]
	public struct Thickness
	{
		public int left;
		public int top;
		public int right;
		public int bottom;

		/// <summary>
		/// Sets all four sides to the same margin; new Thickness(10) leaves a 10-pixel border on
		/// the left, top, right and bottom.
		/// </summary>
		public Thickness(int uniform)
		{
			left = top = right = bottom = uniform;
		}
	}

	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=8)]
	public struct FineParameters
	{
		public Thickness border;

		public FineParameters(Thickness border)
		{
			this.border = border;
		}
	}

	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=8)]
	public struct IndicatrixParameters
	{
		public Thickness border;

		public IndicatrixParameters(Thickness border)
		{
			this.border = border;
		}
	}

	/// <summary>
	/// Whether the native analysis also renders the false-colour images (1) or not (0).
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=8)]
	public struct VisualizationParameters
	{
		/// <summary>
		/// The flag is kept as a 4-byte int holding 1 or 0, so the native side reads a plain
		/// integer.
		/// </summary>
		public int createImages;

		public VisualizationParameters(bool createImages)
		{
			this.createImages = createImages ? 1 : 0;
		}
	}

	/// <summary>
	/// Indicatrix values and the chart the native side writes into the buffer that Alloc
	/// reserves: one point per image column.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=8)]
	public struct IndicatrixResults
	{
		public float meanReflectivity;
		public float reflectivityContrast;
		/// <summary>
		/// The number of FPoint entries in chart; Alloc sets it to the image width.
		/// </summary>
		public int chartLength;
		public IntPtr chart;

		/// <summary>
		/// Reserves width × Marshal.SizeOf(FPoint) bytes of unmanaged memory for the native side to
		/// fill with the chart.
		/// </summary>
		public void Alloc(int height, int width)
		{
			chartLength = width;
			chart = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(FPoint)) * width);
		}

		/// <summary>
		/// Steps through the buffer one FPoint at a time and copies chartLength structs into a
		/// managed array; a chartLength of 0 gives an empty array.
		/// </summary>
		public FPoint[] GetIndicatrixChart()
		{
			var points = new FPoint[chartLength];
			for (int i = 0; i < chartLength; i++)
			{
				points[i] = Marshal.PtrToStructure<FPoint>(chart + i * Marshal.SizeOf(typeof(FPoint)));
			}

			return points;
		}
	}

	/// <summary>
	/// The camera image in native memory: height x width floats per channel.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=8)]
	public struct NativeCameraData
	{
		public int height;
		public int width;
		public float cameraScale;
		public IntPtr topography;
		public IntPtr reflectivity;

		/// <summary>
		/// Assigning default first zeroes every field, so both image pointers start as IntPtr.Zero
		/// until Alloc sets them.
		/// </summary>
		public NativeCameraData(float cameraScale)
		{
			this = default(NativeCameraData);
			this.cameraScale = cameraScale;
		}

		/// <summary>
		/// Copies each managed channel into its own new unmanaged block; the arrays are expected to
		/// hold height × width floats each.
		/// </summary>
		public void Alloc(int height, int width, float[] topography, float[] reflectivity)
		{
			this.height = height;
			this.width = width;
			this.topography = Copy(topography);
			this.reflectivity = Copy(reflectivity);
		}

		/// <summary>
		/// Frees only the pointers that are set and then zeroes both, so a second call, or a call
		/// after Copy returned IntPtr.Zero, frees nothing twice.
		/// </summary>
		public void Free()
		{
			if (topography != IntPtr.Zero) Marshal.FreeHGlobal(topography);
			if (reflectivity != IntPtr.Zero) Marshal.FreeHGlobal(reflectivity);
			topography = reflectivity = IntPtr.Zero;
		}

		/// <summary>
		/// A null or empty channel gives IntPtr.Zero instead of a block. A 480 × 640 image has
		/// 307,200 floats, which is 1,228,800 bytes.
		/// </summary>
		private static IntPtr Copy(float[] values)
		{
			if (values == null || values.Length == 0)
				return IntPtr.Zero;
			var ptr = Marshal.AllocHGlobal(sizeof(float) * values.Length);
			Marshal.Copy(values, 0, ptr, values.Length);
			return ptr;
		}
	}

	/// <summary>
	/// Native buffers of height x width RGB pixels for the topography and reflectivity images.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=8)]
	public struct NativeVisualisationResults
	{
		public IntPtr topography;
		public IntPtr reflectivity;

		/// <summary>
		/// Each image gets Marshal.SizeOf(RGB) × height × width bytes, one RGB per pixel.
		/// </summary>
		public void Alloc(int height, int width)
		{
			topography = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(RGB)) * height * width);
			reflectivity = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(RGB)) * height * width);
		}

		/// <summary>
		/// Frees the set buffers and zeroes both pointers, so calling it again does nothing.
		/// </summary>
		public void Free()
		{
			if (topography != IntPtr.Zero) Marshal.FreeHGlobal(topography);
			if (reflectivity != IntPtr.Zero) Marshal.FreeHGlobal(reflectivity);
			topography = reflectivity = IntPtr.Zero;
		}
	}

	/// <summary>
	/// Managed copy of the rendered images; empty until CopyFrom.
	/// </summary>
	public class VisualisationResults
	{
		public int Height { get; private set; }
		public int Width { get; private set; }
		/// <summary>
		/// Starting with empty arrays means reads before CopyFrom see zero-length arrays instead of
		/// null.
		/// </summary>
		public RGB[] Topography { get; private set; } = new RGB[0];
		public RGB[] Reflectivity { get; private set; } = new RGB[0];

		/// <summary>
		/// The struct arrives by value, but its pointers still refer to the native buffers, so
		/// CopyFrom must run before NativeVisualisationResults.Free.
		/// </summary>
		public void CopyFrom(int height, int width, NativeVisualisationResults data)
		{
			Height = height;
			Width = width;
			Topography = Read(data.topography, height * width);
			Reflectivity = Read(data.reflectivity, height * width);
		}

		/// <summary>
		/// Reads count RGB structs in sequence from ptr; a count of 0 returns an empty array
		/// without reading.
		/// </summary>
		private static RGB[] Read(IntPtr ptr, int count)
		{
			var result = new RGB[count];
			for (int i = 0; i < count; i++)
			{
				result[i] = Marshal.PtrToStructure<RGB>(ptr + i * Marshal.SizeOf(typeof(RGB)));
			}

			return result;
		}
	}

	/// <summary>
	/// The appearance analyses of the maker's native math library (not part of this source).
	/// </summary>
	public static class MathDllWrapper
	{
		/// <summary>
		/// A DllImport name must be a compile-time constant, so the 32-bit and 64-bit files are
		/// bound through two separate classes. Callers pick the one that matches
		/// Environment.Is64BitProcess, because a process cannot load a native DLL of the other
		/// bitness.
		/// </summary>
		public static string Dll => Environment.Is64BitProcess ? Methods64.DLL : Methods32.DLL;

		internal static class Methods32
		{
			public const string DLL = "Lorvenex.Data.Math.dll";

			/// <summary>
			/// Every argument is passed by ref, so the native code reads the inputs and writes the
			/// results and images into the caller's structs; the int return carries the native
			/// result code.
			/// </summary>
			[DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
			public static extern int AnalyzeLeather(ref NativeCameraData data, ref LeatherParameters param, ref LeatherResults results, ref VisualizationParameters visParam, ref NativeVisualisationResults visResults);

			[DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
			public static extern int AnalyzeFine(ref NativeCameraData data, ref FineParameters param, ref FineResults results, ref VisualizationParameters visParam, ref NativeVisualisationResults visResults);

			[DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
			public static extern int AnalyzePowderCoat(ref NativeCameraData data, ref PowderCoatParameters param, ref PowderCoatResults results, ref VisualizationParameters visParam, ref NativeVisualisationResults visResults);

			[DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
			public static extern int AnalyzeIndicatrix(ref NativeCameraData data, ref IndicatrixParameters param, ref IndicatrixResults results, ref VisualizationParameters visParam, ref NativeVisualisationResults visResults);
		}

		/// <summary>
		/// Binds the same four entry points as Methods32 to the 64-bit library; the signatures in
		/// the two classes must stay identical.
		/// </summary>
		internal static class Methods64
		{
			public const string DLL = "Lorvenex.Data.Math64.dll";

			[DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
			public static extern int AnalyzeLeather(ref NativeCameraData data, ref LeatherParameters param, ref LeatherResults results, ref VisualizationParameters visParam, ref NativeVisualisationResults visResults);

			[DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
			public static extern int AnalyzeFine(ref NativeCameraData data, ref FineParameters param, ref FineResults results, ref VisualizationParameters visParam, ref NativeVisualisationResults visResults);

			[DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
			public static extern int AnalyzePowderCoat(ref NativeCameraData data, ref PowderCoatParameters param, ref PowderCoatResults results, ref VisualizationParameters visParam, ref NativeVisualisationResults visResults);

			[DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
			public static extern int AnalyzeIndicatrix(ref NativeCameraData data, ref IndicatrixParameters param, ref IndicatrixResults results, ref VisualizationParameters visParam, ref NativeVisualisationResults visResults);
		}
	}
}
