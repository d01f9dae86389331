/*
 * Holds the metadata of one appearance image as typed properties. Each property is stored in a
 * private field and written through SetProperty under its own property name. Because the class
 * derives from DataValueCollection, an instance can also carry further data values by id or name,
 * kept apart from these fields.
 */
using System;

namespace Lorvenex.Data
{
    /// <summary>
    /// Describes an appearance image file: its size in bytes and pixels, camera factor and value
    /// range.
    /// </summary>
    public class AppearanceFileInformation : DataValueCollection
    {
        /// <summary>
        /// Stays Guid.Empty until it is assigned, because the parameterless constructor sets
        /// nothing.
        /// </summary>
        private Guid guid;
        private int size;
        private int width;
        private int height;
        private float cameraFactor;
        private float min;
        private float max;
        /// <summary>
        /// Initialised when the instance is created, so an object that is never given a timestamp
        /// carries its construction time with the local offset rather than a default value.
        /// </summary>
        private DateTimeOffset timestamp = DateTimeOffset.Now;

        public AppearanceFileInformation()
        {
        }

        public Guid Guid
        {
            get { return guid; }
            set { SetProperty(value, out guid, nameof(Guid)); }
        }

        public int Size
        {
            get { return size; }
            set { SetProperty(value, out size, nameof(Size)); }
        }

        public int Width
        {
            get { return width; }
            set { SetProperty(value, out width, nameof(Width)); }
        }

        public int Height
        {
            get { return height; }
            set { SetProperty(value, out height, nameof(Height)); }
        }

        public float CameraFactor
        {
            get { return cameraFactor; }
            set { SetProperty(value, out cameraFactor, nameof(CameraFactor)); }
        }

        public float Min
        {
            get { return min; }
            set { SetProperty(value, out min, nameof(Min)); }
        }

        public float Max
        {
            get { return max; }
            set { SetProperty(value, out max, nameof(Max)); }
        }

        public DateTimeOffset Timestamp
        {
            get { return timestamp; }
            set { SetProperty(value, out timestamp, nameof(Timestamp)); }
        }
    }
}
