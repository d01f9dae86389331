namespace Lorvenex.Data.Math.SpectroProfiler.Native
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// The layout is sequential and must match the native side field for field. Reordering, adding
	/// or retyping a field shifts every later offset. Two floats give 8 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=8)]
	public struct FPoint
	{
		public float x;
		public float y;
	} //struct FPoint


	/// <summary>
	/// All four fields are 4-byte floats, so Pack = 8 adds no padding and the struct is 16 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=8)]
	public struct LeatherParameters
	{
		public float filterOffset;
		public float plateauOffset;
		public float reflectivityContrastThreshold;
		public float hillSizeThreshold;
	}


	/// <summary>
	/// The struct is 8 bytes: two floats with no padding.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=8)]
	public struct PowderCoatParameters
	{
		public float filterOffset;
		public float plateauOffset;
	}


	/// <summary>
	/// There is one int followed by eleven floats, all 4 bytes wide, giving 48 bytes with no
	/// padding. The field order is the native contract.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=8)]
	public struct LeatherResults
	{
		// Anzahl der Zellen auf der Fläche
		public int numberOfCells;
		// mittlere Zellengröße
		public float meanCellSize;
		// mittlere Höhe der Zellen
		public float meanCellAmplitude;
		// mittlere Reflektivität
		public float meanReflectivity;
		// Reflektivitätskontrast 
		public float reflectivityContrast;
		// mittlere Reflektivität auf den Hügeln
		public float reflectivityHills;
		// mittlere Reflektivität in den Tälern (Sickings)
		public float reflectivityValleys;
		// Hügelgrößen (in % der Gesamtfläche)
		public float meanHillSize;
		// Füllfaktor
		public float fillFactor;
		// Größte Zellengröße
		public float maxCellSize;
		// Kleinste Zellengöße
		public float minCellSize;
		// Zellengrößenabweichung
		public float cellSizeDeviation;
	}


	/// <summary>
	/// Here numberOfCells is a float, not an int as in LeatherResults. Values copied between the
	/// two structs need a conversion. The size is 24 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=8)]
	public struct PowderCoatResults
	{
		// Anzahl der Zellen auf der Fläche
		public float numberOfCells;
		// mittlere Zellengröße
		public float meanCellSize;
		// mittlere Höhe der Zellen
		public float meanCellAmplitude;
		// Größte Zellengröße
		public float maxCellSize;
		// Kleinste Zellengöße
		public float minCellSize;
		// Zellengrößenabweichung
		public float cellSizeDeviation;
	}

	/// <summary>
	/// The struct is 16 bytes: four floats in native order.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=8)]
	public struct FineResults
	{
		// mittlere Reflektivität
		public float meanReflectivity;
		// Reflektivitätskontrast 
		public float reflectivityContrast;
		// mittlerer Abstand zwischen 2 Peaks
		public float meanPeakDistance;
		// mittlere Amplitude des lokalen Peaks
		public float meanLocalAmplitude;
	}

	/// <summary>
	/// Byte fields have alignment 1, so Pack = 8 adds nothing. The struct is 3 bytes, r then g then
	/// b.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=8)]
	public struct RGB
	{
		public Byte r; //red color component [0, 255]
		public Byte g; //green color component [0, 255]
		public Byte b; //blue color component [0, 255]
	}
}
