/*
 * Holds one camera capture as read-only values: width, height, a scale factor and the reflectivity
 * and topography arrays, kept by reference without checks; the constructor takes width before
 * height.
 */
using System;

namespace Lorvenex.Data.Math.SpectroProfiler
{
    public class CameraData
    {
        public int Height { get; }
        public int Width { get; }
        public float CameraScale { get; }
        public float[] Reflectivity { get; }
        public float[] Topography { get; }

        public CameraData(int width, int height, float cameraScale, float[] reflectivity, float[] topography)
        {
            Height = height;
            Width = width;
            CameraScale = cameraScale;
            Reflectivity = reflectivity;
            Topography = topography;
        }
    }
}
