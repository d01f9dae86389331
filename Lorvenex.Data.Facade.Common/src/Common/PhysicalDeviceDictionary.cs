/*
 * Builds, once per instance, a catalogue of device measurement scales and indexes it for lookup.
 * The constructor creates the six per-instrument scale sets and two empty concurrent wave-scan
 * maps, then calls LoadAll. LoadAll gathers every public static DeviceScaleParameter field of the
 * class by reflection, adds the scales each instrument set contributes, and then builds the scale
 * groups. The resulting list is indexed three ways: by Id, and grouped by value, angle and
 * measuring method in two variants that differ only in which method property forms the key. All
 * indexes are built during construction, so they reflect the list as it stood at that moment.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;

namespace Lorvenex.Data.Common
{
    public partial class PhysicalDeviceDictionary : IPhysicalDeviceDictionary
    {
        /// <summary>
        /// Order matters here. The six instrument sets must exist before LoadAll runs, because
        /// CreateScaleList calls an AddAll method on each of them. Calling LoadAll above these
        /// assignments would dereference null properties. The two wave-scan maps are also assigned
        /// first, so they are non-null for everything LoadAll does.
        /// </summary>
        public PhysicalDeviceDictionary()
        {
            this.SpectroGuideDeviceScaleParameters = new SpectroGuideDeviceScaleParameters();
            this.Spectro2ProfilerDeviceScaleParameters = new Spectro2ProfilerDeviceScaleParameters();
            this.LorvenexMacIndexDeviceScaleParameters = new LorvenexMacIndexDeviceScaleParameters();
            this.FilmThicknessDeviceScaleParameters = new FilmThicknessDeviceScaleParameters();
            this.HazeGardDeviceScaleParameters = new HazeGardDeviceScaleParameters();
            this.DevelopmentDeviceScaleParameters = new DevelopmentDeviceScaleParameters();

            waveScanDeltaLookup = new ConcurrentDictionary<int, DeviceScaleParameter>();
            waveScanDeltaReverseLookup = new ConcurrentDictionary<int, DeviceScaleParameter>();
            LoadAll();
        }
        /// <summary>
        /// Master list of every scale, in the order CreateScaleList adds them: static fields first,
        /// then each instrument set in turn. The lookups below are built from this list once and
        /// are not refreshed if it changes.
        /// </summary>
        private List<DeviceScaleParameter> mScal;
        /// <summary>
        /// Scale by Id; built with ToDictionary.
        /// </summary>
        private IDictionary<int, DeviceScaleParameter> mScalLookup;
        /// <summary>
        /// Wave-scan maps keyed by an int, created empty in the constructor as concurrent
        /// dictionaries.
        /// </summary>
        private IDictionary<int, DeviceScaleParameter> waveScanDeltaLookup;
        private IDictionary<int, DeviceScaleParameter> waveScanDeltaReverseLookup;
        /// <summary>
        /// Scale groups exposed read-only through CloudRunnerGroups.
        /// </summary>
        private List<DeviceScaleParameter> cloudRunnerGroups;
        /// <summary>
        /// Groups scales by Value, Angle and Method. The Tuple key compares by its components, so
        /// all scales that share all three land in one group. Asking for a key with no scales
        /// yields an empty sequence rather than an exception.
        /// </summary>
        private ILookup<Tuple<ScaleMeasureValue, ScaleAngle, MeasureMethod>, DeviceScaleParameter> lorvenexSpeedLookup;
        /// <summary>
        /// Same grouping as the lookup above, but keyed on SolidColorMethod instead of Method, so
        /// the two lookups can split the same scales differently.
        /// </summary>
        private ILookup<Tuple<ScaleMeasureValue, ScaleAngle, SolidColorMeasureMethod>, DeviceScaleParameter> s2gSpeedLookup;

        /// <summary>
        /// Every public static field declared with this exact type is picked up by reflection in
        /// CreateScaleList. Declaring one here therefore adds it to the master list and to all
        /// lookups. Its Id must not clash with any other scale's Id, or building the Id dictionary
        /// throws.
        /// </summary>
        public static readonly DeviceScaleParameter WaveScanLongwave;
        public static readonly DeviceScaleParameter WaveScanShortwave;
        public static readonly DeviceScaleParameter WaveScanBalance;
        public static readonly DeviceScaleParameter WaveScanDorigon;
        public static readonly DeviceScaleParameter WaveScanDorigonLORVENEX;
        public static readonly DeviceScaleParameter WaveScanDullness;
        public static readonly DeviceScaleParameter WaveScanWa;
        public static readonly DeviceScaleParameter WaveScanWb;
        public static readonly DeviceScaleParameter WaveScanWc;
        public static readonly DeviceScaleParameter WaveScanWd;
        public static readonly DeviceScaleParameter WaveScanWe;
        public static readonly DeviceScaleParameter WaveScanChryslerGlossDCA;
        public static readonly DeviceScaleParameter WaveScanChryslerDoriDCA;
        public static readonly DeviceScaleParameter WaveScanChryslerOrangePeelDCA;
        public static readonly DeviceScaleParameter WaveScanChryslerOverAllDCA;
        public static readonly DeviceScaleParameter WaveScanFordLuster;
        public static readonly DeviceScaleParameter WaveScanFordSharpness;
        public static readonly DeviceScaleParameter WaveScanFordOrangePeel;
        public static readonly DeviceScaleParameter WaveScanFordComp;
        public static readonly DeviceScaleParameter WaveScanGMDOI;
        public static readonly DeviceScaleParameter WaveScanGMRating;
        public static readonly DeviceScaleParameter WaveScanIsuzuGDValue;
        public static readonly DeviceScaleParameter WaveScanNissanNID2;
        public static readonly DeviceScaleParameter WaveScanTension;
        public static readonly DeviceScaleParameter WaveScanTensionMB;
        public static readonly DeviceScaleParameter WaveScanTensionGM;
        public static readonly DeviceScaleParameter WaveScanTensionP;
        public static readonly DeviceScaleParameter WaveScanFiatAppearanceMatrix;
        public static readonly DeviceScaleParameter WaveScanFiatAccuracy;
        public static readonly DeviceScaleParameter WaveScanNote1m;
        public static readonly DeviceScaleParameter WaveScanNote3m;
        public static readonly DeviceScaleParameter WaveScanSBI;
        public static readonly DeviceScaleParameter WaveScanPAQ;
        public static readonly DeviceScaleParameter WaveScanWcd;
        public static readonly DeviceScaleParameter WaveScanDuR;
        public static readonly DeviceScaleParameter WaveScanWaR;
        public static readonly DeviceScaleParameter WaveScanWbR;
        public static readonly DeviceScaleParameter WaveScanAPI;
        public static readonly DeviceScaleParameter WaveScanFGD;
        public static readonly DeviceScaleParameter WaveScanPT;
        public static readonly DeviceScaleParameter WaveScanPTW;
        public static readonly DeviceScaleParameter WaveScanMxW;
        public static readonly DeviceScaleParameter WaveScanMxA;
        public static readonly DeviceScaleParameter WaveScanXW2;
        public static readonly DeviceScaleParameter WaveScanBRATAVIK;
        public static readonly DeviceScaleParameter WaveScanXA2;
        public static readonly DeviceScaleParameter CloudRunnerM15d;
        public static readonly DeviceScaleParameter CloudRunnerM15e;
        public static readonly DeviceScaleParameter CloudRunnerM15f;
        public static readonly DeviceScaleParameter CloudRunnerM15g;
        public static readonly DeviceScaleParameter CloudRunnerM15h;
        public static readonly DeviceScaleParameter CloudRunnerM15i;
        public static readonly DeviceScaleParameter CloudRunnerM45d;
        public static readonly DeviceScaleParameter CloudRunnerM45e;
        public static readonly DeviceScaleParameter CloudRunnerM45f;
        public static readonly DeviceScaleParameter CloudRunnerM45g;
        public static readonly DeviceScaleParameter CloudRunnerM45h;
        public static readonly DeviceScaleParameter CloudRunnerM45i;
        public static readonly DeviceScaleParameter CloudRunnerM60d;
        public static readonly DeviceScaleParameter CloudRunnerM60e;
        public static readonly DeviceScaleParameter CloudRunnerM60f;
        public static readonly DeviceScaleParameter CloudRunnerM60g;
        public static readonly DeviceScaleParameter CloudRunnerM60h;
        public static readonly DeviceScaleParameter CloudRunnerM60i;
        public static readonly DeviceScaleParameter CloudRunnerMd;
        public static readonly DeviceScaleParameter CloudRunnerMe;
        public static readonly DeviceScaleParameter CloudRunnerMf;
        public static readonly DeviceScaleParameter CloudRunnerMg;
        public static readonly DeviceScaleParameter CloudRunnerMh;
        public static readonly DeviceScaleParameter CloudRunnerMi;
        public static readonly DeviceScaleParameter CloudRunnerTexture15;
        public static readonly DeviceScaleParameter CloudRunnerTexture45;
        public static readonly DeviceScaleParameter CloudRunnerTexture60;
        public static readonly DeviceScaleParameter CloudRunnerTextureGroup;
        public static readonly DeviceScaleParameter CloudRunnerMottling15;
        public static readonly DeviceScaleParameter CloudRunnerMottling45;
        public static readonly DeviceScaleParameter CloudRunnerMottling60;
        public static readonly DeviceScaleParameter CloudRunnerMottlingGroup;
        public static readonly DeviceScaleParameter CloudRunnerStriping15;
        public static readonly DeviceScaleParameter CloudRunnerStriping45;
        public static readonly DeviceScaleParameter CloudRunnerStriping60;
        public static readonly DeviceScaleParameter CloudRunnerStripingGroup;
        public static readonly DeviceScaleParameter MicroGlossGloss20;
        public static readonly DeviceScaleParameter MicroGlossGloss60;
        public static readonly DeviceScaleParameter MicroGlossGloss85;
        public static readonly DeviceScaleParameter MicroGlossGloss45;
        public static readonly DeviceScaleParameter MicroGlossGloss75;
        public static readonly DeviceScaleParameter MicroGlossReflectivity20;
        public static readonly DeviceScaleParameter MicroGlossReflectivity60;
        public static readonly DeviceScaleParameter MicroGlossReflectivity85;
        public static readonly DeviceScaleParameter MicroGlossReflectivity45;
        public static readonly DeviceScaleParameter MicroGlossReflectivity75;
        public static readonly DeviceScaleParameter MicroGlossThicknessMil;
        public static readonly DeviceScaleParameter MicroGlossThicknessMic;
        public static readonly DeviceScaleParameter MicroGlossdGloss20;
        public static readonly DeviceScaleParameter MicroGlossdGloss60;
        public static readonly DeviceScaleParameter MicroGlossdGloss85;
        public static readonly DeviceScaleParameter MicroGlossdGloss45;
        public static readonly DeviceScaleParameter MicroGlossdGloss75;
        public static readonly DeviceScaleParameter MicroGlossdReflectivity20;
        public static readonly DeviceScaleParameter MicroGlossdReflectivity60;
        public static readonly DeviceScaleParameter MicroGlossdReflectivity85;
        public static readonly DeviceScaleParameter MicroGlossdReflectivity45;
        public static readonly DeviceScaleParameter MicroGlossdReflectivity75;
        public static readonly DeviceScaleParameter BYKmacTempC;
        public static readonly DeviceScaleParameter BYKmacTempF;
        public static readonly DeviceScaleParameter BYKmacColorL105;
        public static readonly DeviceScaleParameter BYKmacColorA105;
        public static readonly DeviceScaleParameter BYKmacColorB105;
        public static readonly DeviceScaleParameter BYKmacColorC105;
        public static readonly DeviceScaleParameter BYKmacColorH105;
        public static readonly DeviceScaleParameter BYKmacColorLMinus15;
        public static readonly DeviceScaleParameter BYKmacColorAMinus15;
        public static readonly DeviceScaleParameter BYKmacColorBMinus15;
        public static readonly DeviceScaleParameter BYKmacColorCMinus15;
        public static readonly DeviceScaleParameter BYKmacColorHMinus15;
        public static readonly DeviceScaleParameter BYKmacColorL15;
        public static readonly DeviceScaleParameter BYKmacColorA15;
        public static readonly DeviceScaleParameter BYKmacColorB15;
        public static readonly DeviceScaleParameter BYKmacColorC15;
        public static readonly DeviceScaleParameter BYKmacColorH15;
        public static readonly DeviceScaleParameter BYKmacColorL25;
        public static readonly DeviceScaleParameter BYKmacColorA25;
        public static readonly DeviceScaleParameter BYKmacColorB25;
        public static readonly DeviceScaleParameter BYKmacColorC25;
        public static readonly DeviceScaleParameter BYKmacColorH25;
        public static readonly DeviceScaleParameter BYKmacColorL45;
        public static readonly DeviceScaleParameter BYKmacColorA45;
        public static readonly DeviceScaleParameter BYKmacColorB45;
        public static readonly DeviceScaleParameter BYKmacColorC45;
        public static readonly DeviceScaleParameter BYKmacColorH45;
        public static readonly DeviceScaleParameter BYKmacColorL75;
        public static readonly DeviceScaleParameter BYKmacColorA75;
        public static readonly DeviceScaleParameter BYKmacColorB75;
        public static readonly DeviceScaleParameter BYKmacColorC75;
        public static readonly DeviceScaleParameter BYKmacColorH75;
        public static readonly DeviceScaleParameter BYKmacColorL110;
        public static readonly DeviceScaleParameter BYKmacColorA110;
        public static readonly DeviceScaleParameter BYKmacColorB110;
        public static readonly DeviceScaleParameter BYKmacColorC110;
        public static readonly DeviceScaleParameter BYKmacColorH110;
        public static readonly DeviceScaleParameter WaveScanTW1;
        public static readonly DeviceScaleParameter WaveScanTW2;
        public static readonly DeviceScaleParameter WaveScanTW3;
        public static readonly DeviceScaleParameter WaveScanTW4;
        public static readonly DeviceScaleParameter WaveScanTG;
        public static readonly DeviceScaleParameter WaveScanTF;
        public static readonly DeviceScaleParameter WaveScanTmH;
        public static readonly DeviceScaleParameter WaveScanTmT;
        public static readonly DeviceScaleParameter WaveScanAOP;
        public static readonly DeviceScaleParameter WaveScandOP;

        /// <summary>
        /// Instrument scale sets, each created once in the constructor. They are get-only, so the
        /// instances whose scales went into the list cannot be swapped out afterwards.
        /// </summary>
        public DevelopmentDeviceScaleParameters DevelopmentDeviceScaleParameters { get; }
        public SpectroGuideDeviceScaleParameters SpectroGuideDeviceScaleParameters { get; }
        public Spectro2ProfilerDeviceScaleParameters Spectro2ProfilerDeviceScaleParameters { get; }
        public LorvenexMacIndexDeviceScaleParameters LorvenexMacIndexDeviceScaleParameters { get; }
        public FilmThicknessDeviceScaleParameters FilmThicknessDeviceScaleParameters { get; }
        public HazeGardDeviceScaleParameters HazeGardDeviceScaleParameters { get; }
        /// <summary>
        /// Assigned only at the end of LoadAll, after both loading steps have returned.
        /// </summary>
        private bool IsLoaded { get; set; }

        /// <summary>
        /// Keeps a fixed order: the scale list and lookups first, the groups second, the flag last.
        /// This way IsLoaded becomes true only once both steps have completed.
        /// </summary>
        private void LoadAll()
        {
            CreateScaleList();
            CreateCloudRunnerGroups();
            IsLoaded = true;
        }

        /// <summary>
        /// Fills the scale list with the shared scales in declaration order (each wave-scan scale
        /// that needs no reference with its delta scale), then the scale sets of the instruments,
        /// and builds the lookups from it.
        /// </summary>
        private void CreateScaleList()
        {
            this.mScal = new List<DeviceScaleParameter>();
            // Only public static fields whose declared type is exactly DeviceScaleParameter
            // qualify. Instance fields, properties and fields declared with any other type are
            // skipped.
            foreach (FieldInfo field in typeof(PhysicalDeviceDictionary).GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(DeviceScaleParameter)))
            {
                // Static fields need no instance, hence the null target.
                DeviceScaleParameter scale = (DeviceScaleParameter)field.GetValue(null);
                // Only wave-scan scales with NeedsReference false go through AddWaveScanScale.
                // Every other scale is appended directly, including a wave-scan scale with
                // NeedsReference set to true.
                if (scale.Value == ScaleMeasureValue.WaveScan && !scale.NeedsReference)
                    AddWaveScanScale(scale);
                else
                    this.mScal.Add(scale);
            }

            // The instrument sets append after the static scales, in this fixed order, which
            // decides their positions in mScal.
            this.SpectroGuideDeviceScaleParameters.AddAllSpectroGuideScales(this.mScal);
            this.Spectro2ProfilerDeviceScaleParameters.AddAllSpectro2ProfilerScales(this.mScal);
            this.LorvenexMacIndexDeviceScaleParameters.AddAllLorvenexMacIndexScales(this.mScal);
            this.FilmThicknessDeviceScaleParameters.AddAllFilmThicknessScales(this.mScal);
            this.HazeGardDeviceScaleParameters.AddAllHazeGardScales(this.mScal);
            this.DevelopmentDeviceScaleParameters.AddAllDevelopmentScales(this.mScal);

            // The indexes are built only after every scale is in the list, so a scale added later
            // is missing from all three. ToDictionary throws ArgumentException on a duplicate Id,
            // so Ids must stay unique across the static fields and all six instrument sets.
            this.mScalLookup = this.mScal.ToDictionary(s => s.Id);
            // ToLookup keeps the list's order inside each group. The first element of a group is
            // therefore the earliest-added scale with that key, with static fields ahead of
            // instrument-set scales.
            this.lorvenexSpeedLookup = this.mScal.ToLookup(s => Tuple.Create(s.Value, s.Angle, s.Method));
            this.s2gSpeedLookup = this.mScal.ToLookup(s => Tuple.Create(s.Value, s.Angle, s.SolidColorMethod));
        }

        /// <summary>
        /// Returns a read-only wrapper over the list itself, not a copy. Callers cannot modify it,
        /// but they do see any later change to the underlying list.
        /// </summary>
        public ReadOnlyCollection<DeviceScaleParameter> CloudRunnerGroups
        {
            get
            {
                return this.cloudRunnerGroups.AsReadOnly();
            }
        }

        /// <summary>
        /// Hands subclasses the mutable master list. Adding or removing through it changes the list
        /// but not mScalLookup or the two grouped lookups, which were built once at load time.
        /// </summary>
        protected IList<DeviceScaleParameter> Scales
        {
            get
            {
                return this.mScal;
            }
        }

        /// <summary>
        /// Writes every scale as a tab-separated row of Id, short name and long name. Each row ends
        /// with a tab followed by a bare '\n' rather than the platform line ending. StreamWriter
        /// replaces any existing file at the path, and leaving the using block disposes the writer,
        /// which flushes the output.
        /// </summary>
        private void SaveToFile()
        {
            using (System.IO.TextWriter writer = new System.IO.StreamWriter(@"T:\scales.txt"))
            {
                // OrderBy sorts a separate sequence, so mScal keeps its load order while the rows
                // come out by ascending Id.
                foreach (DeviceScaleParameter s in mScal.OrderBy(a => a.Id).ToList())
                {
                    writer.Write(s.Id);
                    writer.Write('\t');
                    writer.Write(s.ShortName);
                    writer.Write('\t');
                    writer.Write(s.LongName);
                    writer.Write('\t');
                    writer.Write('\n');
                }
            }
        }
    }
}
