using System;
using System.Linq;

namespace Lorvenex.Data
{
    /// <summary>
    /// One measurement: its scale values, spectra and further data as items, with the device and
    /// time it was taken on.
    /// </summary>
    public class MeasureValue : DataValueCollection
    {
        private Guid guid;
        private int catalogNumber;
        private string serialNumber;
        private DateTimeOffset timestampWithOffset = DateTimeOffset.Now;
        private bool? isMaster;
        private bool? isTrafoSource;
        private bool? isFluorescent;
        private int? trafoCatalogNumber;
        private MeasureState state;
        private MeasureValueType type = MeasureValueType.None;

        public MeasureValue()
        {
        }

        public MeasureValue(Guid guid)
        {
            this.guid = guid;
        }

        public Guid Guid
        {
            get { return guid; }
            set { SetProperty(value, out guid, nameof(Guid)); }
        }

        public int CatalogNumber
        {
            get { return catalogNumber; }
            set { SetProperty(value, out catalogNumber, nameof(CatalogNumber)); }
        }

        public string SerialNumber
        {
            get { return serialNumber; }
            set { SetProperty(value, out serialNumber, nameof(SerialNumber)); }
        }

        public DateTimeOffset TimestampWithOffset
        {
            get { return timestampWithOffset; }
            set { SetProperty(value, out timestampWithOffset, nameof(TimestampWithOffset)); }
        }

        public bool? IsMaster
        {
            get { return isMaster; }
            set { SetProperty(value, out isMaster, nameof(IsMaster)); }
        }

        public bool? IsTrafoSource
        {
            get { return isTrafoSource; }
            set { SetProperty(value, out isTrafoSource, nameof(IsTrafoSource)); }
        }

        public bool? IsFluorescent
        {
            get { return isFluorescent; }
            set { SetProperty(value, out isFluorescent, nameof(IsFluorescent)); }
        }

        public int? TrafoCatalogNumber
        {
            get { return trafoCatalogNumber; }
            set { SetProperty(value, out trafoCatalogNumber, nameof(TrafoCatalogNumber)); }
        }

        public MeasureState State
        {
            get { return state; }
            set { SetProperty(value, out state, nameof(State)); }
        }

        public MeasureValueType Type
        {
            get { return type; }
            set { SetProperty(value, out type, nameof(Type)); }
        }

        public ScaleValue GetScaleValue(int? id) => Items.OfType<ScaleValue>().FirstOrDefault(s => s.Id == id);

        public ScaleValue[] GetScaleValues() => Items.OfType<ScaleValue>().ToArray();

        public Spectrum GetSpectrum(int id) => GetItem<Spectrum>(id);

        public Spectrum[] GetSpectrums() => Items.OfType<Spectrum>().ToArray();

        /// <summary>
        /// The scale value with this id; a new one with value 0 is added when there is none.
        /// </summary>
        public ScaleValue GetOrCreateScaleValue(int id) => GetScaleValue(id) ?? Add(new ScaleValue(id));

        /// <summary>
        /// The spectrum with this id; a new empty one is added when there is none.
        /// </summary>
        public Spectrum GetOrCreateSpectrum(int id) => GetSpectrum(id) ?? Add(new Spectrum(id));

        /// <summary>
        /// Puts <paramref name="value"/> in the place of the scale value with its id, or adds it;
        /// returns the scale value it replaced, or null.
        /// </summary>
        public ScaleValue ReplaceScaleValue(ScaleValue value)
        {
            Internal.Guard.ThrowArgumentNullException(value);
            var old = GetScaleValue(value.Id);
            if (old == null)
                Items.Add(value);
            else
                Items[Items.IndexOf(old)] = value;
            return old;
        }

        public void RemoveScaleValue(int id) => RemoveAll<ScaleValue>(id);

        public void AddSpectrum(Spectrum spectrum)
        {
            Internal.Guard.ThrowArgumentNullException(spectrum);
            Items.Add(spectrum);
        }

        public void RemoveSpectrum(int id) => RemoveAll<Spectrum>(id);

        private TItem Add<TItem>(TItem item) where TItem : DataValueBase
        {
            Items.Add(item);
            return item;
        }

        private void RemoveAll<TItem>(int id) where TItem : DataValueBase
        {
            foreach (var item in Items.OfType<TItem>().Where(i => i.Id == id).ToList())
                Items.Remove(item);
        }
    }
}
