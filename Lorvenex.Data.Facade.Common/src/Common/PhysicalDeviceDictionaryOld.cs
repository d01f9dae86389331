/*
 * Builds fixed in-memory tables of device parameters (settings, tolerances, tolerance methods,
 * illuminant/observer pairs, temperatures, statistic display modes, angles, fields, sample
 * curvature, measure modes and org settings) and answers lookups against them. Every scale, index
 * and appearance query is passed to a wrapped PhysicalDeviceDictionary. The constructor builds all
 * tables once through LoadAll, and the order of that build matters: later lists point at earlier
 * ones as ValueList, and the merged value list copies five of them. Lookups by Id return the first
 * entry with that Id, and lookups by Name compare whole strings case-insensitively under the
 * current culture. Property-name lookups try an exact match before a case-insensitive one, and in
 * every case list order decides which of several matches wins.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Lorvenex.Data.Common
{
    /// <summary>
    /// Implements both the old and the current dictionary interface. The scale members are one-line
    /// forwards to the wrapped instance, and the parameter members are answered from the lists this
    /// class builds itself. No member of this class changes a list after LoadAll, so the lookups
    /// only read the shared lists.
    /// </summary>
    public class PhysicalDeviceDictionaryOld : IPhysicalDeviceDictionaryOld, IPhysicalDeviceDictionary
    {
        /// <summary>
        /// Concrete wrapped dictionary that receives every scale, index and appearance query. This
        /// class keeps no scale data of its own.
        /// </summary>
        private readonly PhysicalDeviceDictionary physicalDeviceDictionary;
        /// <summary>
        /// Each m-list below is filled by its Create method during LoadAll. Several are also
        /// assigned as ValueList to entries of other lists, and since List is a reference type
        /// those entries share the same list instance rather than holding a copy.
        /// </summary>
        private List<DeviceParameter> mSettings;
        private List<DeviceParameter> mCalcParameter;
        private List<DeviceParameter> mTolerance;
        private List<DeviceParameter> mIlluminantObserver;
        private List<DeviceParameter> mToleranceMethode;
        private List<DeviceParameter> mStatisticDisplay;
        /// <summary>
        /// Merges the temperature, statistic display, illuminant/observer, sample curvature and
        /// measure mode lists and is built last in LoadAll. Only the Values and FindValueParameter
        /// methods search it, and it is not part of allparameterList.
        /// </summary>
        private List<DeviceParameter> mValues;
        private List<DeviceParameter> mParameterAngles;
        private List<DeviceParameter> mParameterFields;
        private List<DeviceParameter> mOrgSettings;
        private List<DeviceParameter> mOrgCZSettings;
        private List<DeviceParameter> mSampleCurvature;
        private List<DeviceParameter> mTemperaturs;
        /// <summary>
        /// Measure modes appear in mValues and as the ValueList of the MeasureMode org setting, but
        /// not in allparameterList. FindParameterByName and FindParameterByPropertyName therefore
        /// never return them.
        /// </summary>
        private List<DeviceParameter> mMeasureMode;
        /// <summary>
        /// Set to true only at the end of LoadAll. Because the constructor calls LoadAll, every
        /// constructed instance already has it set, so the IsLoaded guards in the lookup methods do
        /// not run LoadAll again.
        /// </summary>
        private bool IsLoaded { get; set; }
        public PhysicalDeviceDictionaryOld(IPhysicalDeviceDictionary physicalDeviceDictionary)
        {
            // The cast requires the concrete PhysicalDeviceDictionary, so any other implementation
            // of the interface throws InvalidCastException here. A null argument passes the cast
            // and fails only later, when a forwarding member dereferences the field.
            this.physicalDeviceDictionary = (PhysicalDeviceDictionary)physicalDeviceDictionary;
            // All tables exist before the constructor returns, so no lookup method sees an unbuilt
            // list.
            LoadAll();
        }
        /// <summary>
        /// Field initializers run before the constructor body, so this list already exists when the
        /// constructor calls LoadAll. LoadAll only appends to it and never clears it, so the
        /// IsLoaded flag is what keeps the twelve lists from being added twice.
        /// </summary>
        private readonly List<List<DeviceParameter>> allparameterList = new List<List<DeviceParameter>>();
        /// <summary>
        /// Creates the lists that act as value sets first (curvature, illuminant/observer,
        /// tolerance methods, statistic display, temperatures, measure mode). CreateSettingList,
        /// CreateOrgSettings and CreateOrgCZSettings read those fields into ValueList, and a field
        /// read before its Create method has run would store null. CreateValueList must come last,
        /// because AddRange throws ArgumentNullException if any of its five source lists is still
        /// null.
        /// </summary>
        private void LoadAll()
        {
            CreateSampleCurvature();
            CreatemlluminantObserver();
            CreateToleranceMethode();
            CreateStatisticDisplay();
            CreateTemperatures();
            CreateMeasureMode();
            CreateSettingList();
            CreateCalcParameterList();
            CreateToleranceList();
            CreateParameterAngles();
            CreateParameterFields();
            CreateOrgSettings();
            CreateOrgCZSettings();
            CreateValueList();
            // This order is the search order of FindParameterByName and
            // FindParameterByPropertyName, so an entry in an earlier list shadows a same-named one
            // in a later list. For example, "SMC" exists as setting Id 3 and as org setting Id
            // 108, and FindParameterByName("smc") returns setting Id 3. mMeasureMode and mValues
            // are not added.
            allparameterList.Add(mSettings);
            allparameterList.Add(mStatisticDisplay);
            allparameterList.Add(mIlluminantObserver);
            allparameterList.Add(mCalcParameter);
            allparameterList.Add(mTolerance);
            allparameterList.Add(mToleranceMethode);
            allparameterList.Add(mParameterAngles);
            allparameterList.Add(mParameterFields);
            allparameterList.Add(mOrgSettings);
            allparameterList.Add(mOrgCZSettings);
            allparameterList.Add(mSampleCurvature);
            allparameterList.Add(mTemperaturs);
            // Set last, so it becomes true only once every list above is built. If any Create step
            // throws, the constructor fails and no instance exists.
            IsLoaded = true;
        }

        /// <summary>
        /// Read from the wrapped dictionary on each access; nothing is cached here.
        /// </summary>
        public ReadOnlyCollection<DeviceScaleParameter> CloudRunnerGroups
        {
            get
            {
                return this.physicalDeviceDictionary.CloudRunnerGroups;
            }
        }

        /// <summary>
        /// Three modes with Ids 4, 2 and 3, in that order. The statistic display list also has Ids
        /// 2, 3 and 4 and comes earlier in mValues, so Values(id) never returns a measure mode.
        /// Name or property lookup is the way to reach these entries.
        /// </summary>
        private void CreateMeasureMode()
        {
            this.mMeasureMode = new List<DeviceParameter>();
            this.mMeasureMode.Add(new DeviceParameter() { Id = 4, Name = "Absolute", TypName = typeof(string), PropName = "SampleMode" });
            this.mMeasureMode.Add(new DeviceParameter() { Id = 2, Name = "Difference", TypName = typeof(string), PropName = "DifferenceMode" });
            this.mMeasureMode.Add(new DeviceParameter() { Id = 3, Name = "PassFail", TypName = typeof(string), PropName = "PassFailMode" });
        }
        /// <summary>
        /// Each Id equals the Celsius value in its Name, so Values(35) returns "35C/95F". The list
        /// runs from 35 to 55 and then from 5 to 25. Ids and names are distinct, so this order only
        /// affects iteration, not lookup. Both temperature alarm settings use this list as their
        /// ValueList.
        /// </summary>
        private void CreateTemperatures()
        {
            this.mTemperaturs = new List<DeviceParameter>();
            this.mTemperaturs.Add(new DeviceParameter() { Id = 35, Name = "35C/95F", TypName = typeof(float), PropName = "Temp35C95F" });
            this.mTemperaturs.Add(new DeviceParameter() { Id = 40, Name = "40C/104F", TypName = typeof(float), PropName = "Temp40C104F" });
            this.mTemperaturs.Add(new DeviceParameter() { Id = 45, Name = "45C/113F", TypName = typeof(float), PropName = "Temp45C113F" });
            this.mTemperaturs.Add(new DeviceParameter() { Id = 50, Name = "50C/122F", TypName = typeof(float), PropName = "Temp50C122F" });
            this.mTemperaturs.Add(new DeviceParameter() { Id = 55, Name = "55C/131F", TypName = typeof(float), PropName = "Temp55C131F" });
            this.mTemperaturs.Add(new DeviceParameter() { Id = 5, Name = "5C/41F", TypName = typeof(float), PropName = "Temp5C41F" });
            this.mTemperaturs.Add(new DeviceParameter() { Id = 10, Name = "10C/50F", TypName = typeof(float), PropName = "Temp10C50F" });
            this.mTemperaturs.Add(new DeviceParameter() { Id = 15, Name = "15C/59F", TypName = typeof(float), PropName = "Temp15C59F" });
            this.mTemperaturs.Add(new DeviceParameter() { Id = 20, Name = "20C/68F", TypName = typeof(float), PropName = "Temp20C68F" });
            this.mTemperaturs.Add(new DeviceParameter() { Id = 25, Name = "25C/77F", TypName = typeof(float), PropName = "Temp25C77F" });
        }
        /// <summary>
        /// Concatenation order decides what Values(id) returns when Ids repeat across the merged
        /// lists. Values(0) gives statistic display "off*" rather than curvature "off", and
        /// Values(5) gives the temperature "5C/41F". Names do not repeat across these five lists,
        /// so Values("off") finds the curvature entry, because the whole-string comparison does not
        /// match "off*".
        /// </summary>
        private void CreateValueList()
        {
            this.mValues = new List<DeviceParameter>();
            // AddRange copies references, so the same DeviceParameter objects sit in both mValues
            // and their source list.
            this.mValues.AddRange(this.mTemperaturs);
            this.mValues.AddRange(this.mStatisticDisplay);
            this.mValues.AddRange(this.mIlluminantObserver);
            this.mValues.AddRange(this.mSampleCurvature);
            this.mValues.AddRange(this.mMeasureMode);
        }
        /// <summary>
        /// Unlike ToleranceMethode(string), this matches Name with ==, which is an ordinal,
        /// case-sensitive comparison. Null or empty input returns null at once. Example: "dE c"
        /// returns Id 0x385, while "de c" returns null.
        /// </summary>
        public DeviceParameter FindToleranceMethod(string methodName)
        {
            if (string.IsNullOrEmpty(methodName))
            {
                return null;
            }
            return this.mToleranceMethode.FirstOrDefault(t => methodName == t.Name);
        }
        /// <summary>
        /// Returns the first tolerance, in list order, whose Name is a prefix of the scale's
        /// ShortName, so a ShortName longer than the tolerance name still matches. Example: "-dL*
        /// 15 x" skips "-dL* -15" and "+dL* -15" and resolves to Id 2, "-dL* 15".
        /// StartsWith(string) compares under the current culture. A null scaleParameter or
        /// ShortName throws NullReferenceException, and no match returns null.
        /// </summary>
        public DeviceParameter FindTolerance(DeviceScaleParameter scaleParameter)
        {
            return this.mTolerance.FirstOrDefault(t => scaleParameter.ShortName.StartsWith(t.Name));
        }
        /// <summary>
        /// Ids run from 0 to 126 without gaps and equal the list index, so Tolerance(n) returns the
        /// nth entry. Most quantities come as minus/plus pairs per angle, for example Id 0 "-dL*
        /// -15" and Id 1 "+dL* -15". The dE*, CMC and 6175 entries have one value per angle. Every
        /// entry is typed float, and none sets PropName or ValueList.
        /// </summary>
        private void CreateToleranceList()
        {
            mTolerance = new List<DeviceParameter>();
            mTolerance.Add(new DeviceParameter() { Id = 0, Name = @"-dL* -15", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 1, Name = @"+dL* -15", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 2, Name = @"-dL* 15", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 3, Name = @"+dL* 15", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 4, Name = @"-dL* 25", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 5, Name = @"+dL* 25", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 6, Name = @"-dL* 45", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 7, Name = @"+dL* 45", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 8, Name = @"-dL* 75", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 9, Name = @"+dL* 75", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 10, Name = @"-dL* 110", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 11, Name = @"+dL* 110", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 12, Name = @"-da* -15", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 13, Name = @"+da* -15", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 14, Name = @"-da* 15", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 15, Name = @"+da* 15", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 16, Name = @"-da* 25", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 17, Name = @"+da* 25", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 18, Name = @"-da* 45", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 19, Name = @"+da* 45", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 20, Name = @"-da* 75", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 21, Name = @"+da* 75", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 22, Name = @"-da* 110", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 23, Name = @"+da* 110", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 24, Name = @"-db* -15", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 25, Name = @"+db* -15", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 26, Name = @"-db* 15", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 27, Name = @"+db* 15", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 28, Name = @"-db* 25", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 29, Name = @"+db* 25", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 30, Name = @"-db* 45", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 31, Name = @"+db* 45", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 32, Name = @"-db* 75", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 33, Name = @"+db* 75", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 34, Name = @"-db* 110", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 35, Name = @"+db* 110", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 36, Name = @"-dC* -15", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 37, Name = @"+dC* -15", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 38, Name = @"-dC* 15", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 39, Name = @"+dC* 15", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 40, Name = @"-dC* 25", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 41, Name = @"+dC* 25", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 42, Name = @"-dC* 45", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 43, Name = @"+dC* 45", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 44, Name = @"-dC* 75", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 45, Name = @"+dC* 75", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 46, Name = @"-dC* 110", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 47, Name = @"+dC* 110", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 48, Name = @"-dH* -15", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 49, Name = @"+dH* -15", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 50, Name = @"-dH* 15", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 51, Name = @"+dH* 15", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 52, Name = @"-dH* 25", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 53, Name = @"+dH* 25", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 54, Name = @"-dH* 45", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 55, Name = @"+dH* 45", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 56, Name = @"-dH* 75", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 57, Name = @"+dH* 75", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 58, Name = @"-dH* 110", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 59, Name = @"+dH* 110", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 60, Name = @"-dS int 15", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 61, Name = @"+dS int 15", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 62, Name = @"-dS int 45", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 63, Name = @"+dS int 45", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 64, Name = @"-dS int 75", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 65, Name = @"+dS int 75", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 66, Name = @"-dS cnt 15", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 67, Name = @"+dS cnt 15", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 68, Name = @"-dS cnt 45", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 69, Name = @"+dS cnt 45", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 70, Name = @"-dS cnt 75", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 71, Name = @"+dS cnt 75", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 72, Name = @"-dG 45", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 73, Name = @"+dG 45", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 74, Name = @"-dG diffus", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 75, Name = @"+dG diffus", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 76, Name = @"dE* -15", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 77, Name = @"dE* 15", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 78, Name = @"dE* 25", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 79, Name = @"dE* 45", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 80, Name = @"dE* 75", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 81, Name = @"dE* 110", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 82, Name = @"CMC (cf) -15", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 83, Name = @"CMC (cf) 15", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 84, Name = @"CMC (cf) 25", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 85, Name = @"CMC (cf) 45", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 86, Name = @"CMC (cf) 75", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 87, Name = @"CMC (cf) 110", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 88, Name = @"dEc 6175 -15", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 89, Name = @"dEc 6175 15", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 90, Name = @"dEc 6175 25", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 91, Name = @"dEc 6175 45", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 92, Name = @"dEc 6175 75", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 93, Name = @"dEc 6175 110", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 94, Name = @"dEp 6175 -15", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 95, Name = @"dEp 6175 15", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 96, Name = @"dEp 6175 25", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 97, Name = @"dEp 6175 45", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 98, Name = @"dEp 6175 75", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 99, Name = @"dEp 6175 110", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 100, Name = @"dEeff 6175 -15", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 101, Name = @"dEeff 6175 15", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 102, Name = @"dEeff 6175 25", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 103, Name = @"dEeff 6175 45", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 104, Name = @"dEeff 6175 75", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 105, Name = @"dEeff 6175 110", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 106, Name = @"dEeff (mean)", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 107, Name = @"dEeff (max)", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 108, Name = @"-dFlop", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 109, Name = @"+dFlop", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 110, Name = @"Tol_Sparkle 15", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 111, Name = @"Tol_Sparkle 45", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 112, Name = @"Tol_Sparkle 75", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 113, Name = @"-dGlint 25", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 114, Name = @"+dGlint 25", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 115, Name = @"-dGlint 45", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 116, Name = @"+dGlint 45", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 117, Name = @"-dGlint 75", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 118, Name = @"+dGlint 75", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 119, Name = @"-dGraininess", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 120, Name = @"+dGraininess", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 121, Name = @"-dDCoarseness", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 122, Name = @"+dDCoarseness", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 123, Name = @"-dCoarseness", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 124, Name = @"+dCoarseness", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 125, Name = @"dEc 6175 avg", TypName = typeof(float) });
            mTolerance.Add(new DeviceParameter() { Id = 126, Name = @"dEp 6175 avg", TypName = typeof(float) });
        }
        /// <summary>
        /// Ids are hexadecimal from 0x384 to 0x3BB. 0x388 is listed before 0x387, and 0x39C does
        /// not appear, so neither list position nor Id arithmetic can step from one method to the
        /// next. Several Ids recur in other lists: 0x39B is "dE2000" here but "C/10" among
        /// illuminant/observer entries. An Id therefore only has a meaning together with its list.
        /// </summary>
        private void CreateToleranceMethode()
        {
            mToleranceMethode = new List<DeviceParameter>();
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x384, Name = @"dE*", TypName = typeof(ushort), PropName = "dEStar", TagProp = "dEStar", MeasureMethod = MeasureMethod.dEStar });
            // The three entries from here share TagProp and MeasureMethod, so
            // FindToleranceMethod(MeasureMethod.din6175) returns only this first one, "dE c". Most
            // later methods repeat this c/p/e triple pattern.
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x385, Name = @"dE c", TypName = typeof(ushort), PropName = "dEc", TagProp = "dE_DIN_6175", MeasureMethod = MeasureMethod.din6175 });
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x386, Name = @"dE p", TypName = typeof(ushort), PropName = "dEp", TagProp = "dE_DIN_6175", MeasureMethod = MeasureMethod.din6175 });
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x388, Name = @"dE e", TypName = typeof(ushort), PropName = "dEe", TagProp = "dE_DIN_6175", MeasureMethod = MeasureMethod.din6175 });
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x387, Name = @"dE cmc", TypName = typeof(ushort), PropName = "dEcmc", TagProp = "dE_CMC", MeasureMethod = MeasureMethod.deCMC });
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x389, Name = @"dEcGM", TypName = typeof(ushort), PropName = "dEcGM", TagProp = "dE_GM", MeasureMethod = MeasureMethod.deGM });
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x38A, Name = @"dEpGM", TypName = typeof(ushort), PropName = "dEpGM", TagProp = "dE_GM", MeasureMethod = MeasureMethod.deGM });
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x38B, Name = @"dEeGM", TypName = typeof(ushort), PropName = "dEeGM", TagProp = "dE_GM", MeasureMethod = MeasureMethod.deGM });
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x38C, Name = @"dEStar94", TypName = typeof(ushort), PropName = "dEStar94", TagProp = "dE_94", MeasureMethod = MeasureMethod.de94 });
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x38D, Name = @"dEStar94e", TypName = typeof(ushort), PropName = "dEStar94e", TagProp = "dE_94", MeasureMethod = MeasureMethod.de94 });
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x38E, Name = @"Dc", TypName = typeof(ushort), PropName = "Dc", TagProp = "D_IXVIVAN", MeasureMethod = MeasureMethod.dIXVIVAN });
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x38F, Name = @"Dp", TypName = typeof(ushort), PropName = "Dp", TagProp = "D_IXVIVAN", MeasureMethod = MeasureMethod.dIXVIVAN });
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x390, Name = @"De", TypName = typeof(ushort), PropName = "De", TagProp = "D_IXVIVAN", MeasureMethod = MeasureMethod.dIXVIVAN });
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x391, Name = @"dEcA", TypName = typeof(ushort), PropName = "dEcA", TagProp = "dE_VALVIVIA", MeasureMethod = MeasureMethod.deValvivia });
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x392, Name = @"dEpA", TypName = typeof(ushort), PropName = "dEpA", TagProp = "dE_VALVIVIA", MeasureMethod = MeasureMethod.deValvivia });
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x393, Name = @"dEeA", TypName = typeof(ushort), PropName = "dEeA", TagProp = "dE_VALVIVIA", MeasureMethod = MeasureMethod.deValvivia });
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x394, Name = @"dEcD", TypName = typeof(ushort), PropName = "dEcD", TagProp = "dE_DIN_mod", MeasureMethod = MeasureMethod.dDINmod });
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x395, Name = @"dEpD", TypName = typeof(ushort), PropName = "dEpD", TagProp = "dE_DIN_mod", MeasureMethod = MeasureMethod.dDINmod });
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x396, Name = @"dEeD", TypName = typeof(ushort), PropName = "dEeD", TagProp = "dE_DIN_mod", MeasureMethod = MeasureMethod.dDINmod });
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x397, Name = @"dEcKia", TypName = typeof(ushort), PropName = "dEcKia", TagProp = "dE_Kia", MeasureMethod = MeasureMethod.dKIA });
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x398, Name = @"dEpKia", TypName = typeof(ushort), PropName = "dEpKia", TagProp = "dE_Kia", MeasureMethod = MeasureMethod.dKIA });
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x399, Name = @"dEeKia", TypName = typeof(ushort), PropName = "dEeKia", TagProp = "dE_Kia", MeasureMethod = MeasureMethod.dKIA });
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x39A, Name = @"Daimler", TypName = typeof(ushort), PropName = "Daimler", TagProp = "Daimler", MeasureMethod = MeasureMethod.dDaimler });
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x39B, Name = @"dE2000", TypName = typeof(ushort), PropName = "dE2000", TagProp = "dE_2000", MeasureMethod = MeasureMethod.dE2000 });
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x39D, Name = @"dEcFord", TypName = typeof(ushort), PropName = "dEcFord", TagProp = "dE_Ford", MeasureMethod = MeasureMethod.dEFord });
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x39E, Name = @"dEpFord", TypName = typeof(ushort), PropName = "dEpFord", TagProp = "dE_Ford", MeasureMethod = MeasureMethod.dEFord });
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x39F, Name = @"dEeFord", TypName = typeof(ushort), PropName = "dEeFord", TagProp = "dE_Ford", MeasureMethod = MeasureMethod.dEFord });
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x3A0, Name = @"dEcComb", TypName = typeof(ushort), PropName = "dEcComb", TagProp = "dE_Comb", MeasureMethod = MeasureMethod.dEComb });
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x3A1, Name = @"dEpComb", TypName = typeof(ushort), PropName = "dEpComb", TagProp = "dE_Comb", MeasureMethod = MeasureMethod.dEComb });
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x3A2, Name = @"dEeComb", TypName = typeof(ushort), PropName = "dEeComb", TagProp = "dE_Comb", MeasureMethod = MeasureMethod.dEComb });
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x3A3, Name = @"dEcFCA", TypName = typeof(ushort), PropName = "dEcFCA", TagProp = "dE_FCA", MeasureMethod = MeasureMethod.dEFCA });
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x3A4, Name = @"dEpFCA", TypName = typeof(ushort), PropName = "dEpFCA", TagProp = "dE_FCA", MeasureMethod = MeasureMethod.dEFCA });
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x3A5, Name = @"dEeFCA", TypName = typeof(ushort), PropName = "dEeFCA", TagProp = "dE_FCA", MeasureMethod = MeasureMethod.dEFCA });
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x3A6, Name = @"dEcBGW", TypName = typeof(ushort), PropName = "dEcBGW", TagProp = "dE_BGW", MeasureMethod = MeasureMethod.dEBGW });
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x3A7, Name = @"dEpBGW", TypName = typeof(ushort), PropName = "dEpBGW", TagProp = "dE_BGW", MeasureMethod = MeasureMethod.dEBGW });
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x3A8, Name = @"dEeBGW", TypName = typeof(ushort), PropName = "dEeBGW", TagProp = "dE_BGW", MeasureMethod = MeasureMethod.dEBGW });
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x3A9, Name = @"dEcSGM", TypName = typeof(ushort), PropName = "dEcSGM", TagProp = "dE_SGM", MeasureMethod = MeasureMethod.dESGM });
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x3AA, Name = @"dEpSGM", TypName = typeof(ushort), PropName = "dEpSGM", TagProp = "dE_SGM", MeasureMethod = MeasureMethod.dESGM });
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x3AB, Name = @"dEeSGM", TypName = typeof(ushort), PropName = "dEeSGM", TagProp = "dE_SGM", MeasureMethod = MeasureMethod.dESGM });
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x3AC, Name = @"DcBRATAVIK", TypName = typeof(ushort), PropName = "DcBRATAVIK", TagProp = "D_BRATAVIK", MeasureMethod = MeasureMethod.dEJLR });
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x3AD, Name = @"DpBRATAVIK", TypName = typeof(ushort), PropName = "DpBRATAVIK", TagProp = "D_BRATAVIK", MeasureMethod = MeasureMethod.dEJLR });
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x3AE, Name = @"DeBRATAVIK", TypName = typeof(ushort), PropName = "DeBRATAVIK", TagProp = "D_BRATAVIK", MeasureMethod = MeasureMethod.dEJLR });
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x3AF, Name = @"dEc94met", TypName = typeof(ushort), PropName = "dEc94met", TagProp = "dE_94met", MeasureMethod = MeasureMethod.dE94met });
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x3B0, Name = @"dEp94met", TypName = typeof(ushort), PropName = "dEp94met", TagProp = "dE_94met", MeasureMethod = MeasureMethod.dE94met });
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x3B1, Name = @"dEe94met", TypName = typeof(ushort), PropName = "dEe94met", TagProp = "dE_94met", MeasureMethod = MeasureMethod.dE94met });
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x3B2, Name = @"dEcSAIC", TypName = typeof(ushort), PropName = "dEcSAIC", TagProp = "dE_SAIC", MeasureMethod = MeasureMethod.dESAIC });
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x3B3, Name = @"dEpSAIC", TypName = typeof(ushort), PropName = "dEpSAIC", TagProp = "dE_SAIC", MeasureMethod = MeasureMethod.dESAIC });
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x3B4, Name = @"dEeSAIC", TypName = typeof(ushort), PropName = "dEeSAIC", TagProp = "dE_SAIC", MeasureMethod = MeasureMethod.dESAIC });
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x3B5, Name = @"dEcSBR", TypName = typeof(ushort), PropName = "dEcSBR", TagProp = "dE_SBR", MeasureMethod = MeasureMethod.dESBR });
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x3B6, Name = @"dEpSBR", TypName = typeof(ushort), PropName = "dEpSBR", TagProp = "dE_SBR", MeasureMethod = MeasureMethod.dESBR });
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x3B7, Name = @"dEeSBR", TypName = typeof(ushort), PropName = "dEeSBR", TagProp = "dE_SBR", MeasureMethod = MeasureMethod.dESBR });
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x3B8, Name = @"dEpLorvitra", TypName = typeof(ushort), PropName = "dEpLorvitra", TagProp = "dE_Lorvitra", MeasureMethod = MeasureMethod.dELorvitra });

            mToleranceMethode.Add(new DeviceParameter() { Id = 0x3B9, Name = @"dEcDIN2019", TypName = typeof(ushort), PropName = "dEcDIN2019", TagProp = "dE_DIN2019", MeasureMethod = MeasureMethod.dEDIN2019 });
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x3BA, Name = @"dEpDIN2019", TypName = typeof(ushort), PropName = "dEpDIN2019", TagProp = "dE_DIN2019", MeasureMethod = MeasureMethod.dEDIN2019 });
            mToleranceMethode.Add(new DeviceParameter() { Id = 0x3BB, Name = @"dEeDIN2019", TypName = typeof(ushort), PropName = "dEeDIN2019", TagProp = "dE_DIN2019", MeasureMethod = MeasureMethod.dEDIN2019 });
        }
        /// <summary>
        /// Ids 0 to 4. The first Name carries an asterisk ("off*") while its PropName is "off", so
        /// a name lookup for this mode needs the asterisk. A plain "off" falls through to the
        /// sample curvature entry in the cross-list search.
        /// </summary>
        private void CreateStatisticDisplay()
        {

            mStatisticDisplay = new List<DeviceParameter>();
            mStatisticDisplay.Add(new DeviceParameter() { Id = 0, Name = @"off*", TypName = typeof(string), PropName = "off" });
            mStatisticDisplay.Add(new DeviceParameter() { Id = 1, Name = @"average", TypName = typeof(string), PropName = "average" });
            mStatisticDisplay.Add(new DeviceParameter() { Id = 2, Name = @"average/range", TypName = typeof(string), PropName = "average_range" });
            mStatisticDisplay.Add(new DeviceParameter() { Id = 3, Name = @"average/std.dev.", TypName = typeof(string), PropName = "average_std_dev" });
            mStatisticDisplay.Add(new DeviceParameter() { Id = 4, Name = @"average/std.error", TypName = typeof(string), PropName = "average_std_error" });
        }
        /// <summary>
        /// Four entries with consecutive Ids from 0xFFD to 0x1000, typed byte, without PropName or
        /// ValueList. The case-insensitive pass of SearchListByProperty skips them.
        /// </summary>
        private void CreateCalcParameterList()
        {
            this.mCalcParameter = new List<DeviceParameter>();
            this.mCalcParameter.Add(new DeviceParameter() { Id = 0xFFD, Name = "Weighted", TypName = typeof(byte) });
            this.mCalcParameter.Add(new DeviceParameter() { Id = 0xFFE, Name = "ColorCode", TypName = typeof(byte) });
            this.mCalcParameter.Add(new DeviceParameter() { Id = 0xFFF, Name = "Symmetrisch", TypName = typeof(byte) });
            this.mCalcParameter.Add(new DeviceParameter() { Id = 0x1000, Name = "CalcSFactorsOnDevice", TypName = typeof(byte) });
        }
        /// <summary>
        /// Ids 0 to 17, then 0x3B4 to 0x3C2, then 18 to 29, all distinct within this list, so
        /// Setting(id) has one answer per Id. Four entries take a ValueList that is a list built
        /// earlier in LoadAll: statistic display, tolerance methods, illuminant/observer and
        /// temperatures. PropName values are used as given, including "01", "02" and names with
        /// spaces such as "Display Lab".
        /// </summary>
        private void CreateSettingList()
        {

            this.mSettings = new List<DeviceParameter>();
            this.mSettings.Add(new DeviceParameter() { Id = 0, Name = "Statistic Display", TypName = typeof(string), PropName = "statisticdisplay", ValueList = this.mStatisticDisplay });
            this.mSettings.Add(new DeviceParameter() { Id = 1, Name = "Count measure std", TypName = typeof(ushort), PropName = "StatisticCountMeasureStd" });
            this.mSettings.Add(new DeviceParameter() { Id = 2, Name = "Count measure", TypName = typeof(ushort), PropName = "StatisticCountMeasureSample" });
            this.mSettings.Add(new DeviceParameter() { Id = 3, Name = "SMC", TypName = typeof(bool), PropName = "StatisticSMC" });
            // "01" is matched like any other PropName string, so FindParameterByPropertyName("01")
            // returns this entry.
            this.mSettings.Add(new DeviceParameter() { Id = 4, Name = "Temp Control", TypName = typeof(bool), PropName = "01" });
            this.mSettings.Add(new DeviceParameter() { Id = 5, Name = "Tolerance Methode", TypName = typeof(short), PropName = "02", ValueList = this.mToleranceMethode });
            this.mSettings.Add(new DeviceParameter() { Id = 6, Name = "Ill / Obs", TypName = typeof(short), PropName = "IllObs", ValueList = this.mIlluminantObserver });
            this.mSettings.Add(new DeviceParameter() { Id = 7, Name = "Display Angle -15", TypName = typeof(bool), PropName = "Angle_Min15" });
            this.mSettings.Add(new DeviceParameter() { Id = 8, Name = "Display Angle 15", TypName = typeof(bool), PropName = "Angle_15" });
            this.mSettings.Add(new DeviceParameter() { Id = 9, Name = "Display Angle 25", TypName = typeof(bool), PropName = "Angle_25" });
            this.mSettings.Add(new DeviceParameter() { Id = 10, Name = "Display Angle 45", TypName = typeof(bool), PropName = "Angle_45" });
            this.mSettings.Add(new DeviceParameter() { Id = 11, Name = "Display Angle 75", TypName = typeof(bool), PropName = "Angle_75" });
            this.mSettings.Add(new DeviceParameter() { Id = 12, Name = "Display Angle 110", TypName = typeof(bool), PropName = "Angle_110" });
            this.mSettings.Add(new DeviceParameter() { Id = 13, Name = "Display Lab", TypName = typeof(bool), PropName = "Display Lab" });
            this.mSettings.Add(new DeviceParameter() { Id = 14, Name = "Display LCh", TypName = typeof(bool), PropName = "Display LCh" });
            // Min and max both point at the same temperature list instance.
            this.mSettings.Add(new DeviceParameter() { Id = 15, Name = "Temp Alarm min", TypName = typeof(short), PropName = "TempAlarmMin", ValueList = this.mTemperaturs });
            this.mSettings.Add(new DeviceParameter() { Id = 16, Name = "Temp Alarm max", TypName = typeof(short), PropName = "TempAlarmMax", ValueList = this.mTemperaturs });
            this.mSettings.Add(new DeviceParameter() { Id = 17, Name = "Std Err", TypName = typeof(short), PropName = "StatisticStdErrDE" });
            // From here Ids switch to a hexadecimal block that overlaps the tolerance method Ids:
            // 0x3B9 is "Glint 25" here and "dEcDIN2019" in mToleranceMethode. Setting(0x3B9)
            // searches only this list.
            this.mSettings.Add(new DeviceParameter() { Id = 0x3B4, Name = "Flop", TypName = typeof(bool), PropName = "DisplayDFlop" });
            this.mSettings.Add(new DeviceParameter() { Id = 0x3B5, Name = "dmax", TypName = typeof(bool), PropName = "DisplayDMAX" });
            this.mSettings.Add(new DeviceParameter() { Id = 0x3B6, Name = "LORVENEX 15", TypName = typeof(bool), PropName = "SparkleEffectScale_15" });
            this.mSettings.Add(new DeviceParameter() { Id = 0x3B7, Name = "LORVENEX 45", TypName = typeof(bool), PropName = "SparkleEffectScale_45" });
            this.mSettings.Add(new DeviceParameter() { Id = 0x3B8, Name = "LORVENEX 75", TypName = typeof(bool), PropName = "SparkleEffectScale_75" });
            this.mSettings.Add(new DeviceParameter() { Id = 0x3B9, Name = "Glint 25", TypName = typeof(bool), PropName = "EffectScale_Glint25" });
            this.mSettings.Add(new DeviceParameter() { Id = 0x3BA, Name = "Glint 45", TypName = typeof(bool), PropName = "EffectScale_Glint45" });
            this.mSettings.Add(new DeviceParameter() { Id = 0x3BB, Name = "Glint 75", TypName = typeof(bool), PropName = "EffectScale_Glint75" });
            this.mSettings.Add(new DeviceParameter() { Id = 0x3BC, Name = "Graininess", TypName = typeof(bool), PropName = "Graininess" });
            this.mSettings.Add(new DeviceParameter() { Id = 0x3BD, Name = "Diffuse coarseness", TypName = typeof(bool), PropName = "EffectScale_DiffuseCoarseness" });
            this.mSettings.Add(new DeviceParameter() { Id = 0x3BE, Name = "Coarseness", TypName = typeof(bool), PropName = "EffectScale_Coarseness" });

            this.mSettings.Add(new DeviceParameter() { Id = 0x3BF, Name = "dEAvg", TypName = typeof(bool), PropName = "dEAvg" });
            this.mSettings.Add(new DeviceParameter() { Id = 0x3C0, Name = "dEtotal", TypName = typeof(bool), PropName = "dEtotal" });
            this.mSettings.Add(new DeviceParameter() { Id = 0x3C1, Name = "dSEtotal", TypName = typeof(bool), PropName = "dSEtotal" });
            this.mSettings.Add(new DeviceParameter() { Id = 0x3C2, Name = "dStotal", TypName = typeof(bool), PropName = "dStotal" });
            // Ids go back to 18 after the hexadecimal block, so list order is not Id order.
            // Setting(id) is unaffected because the Ids in this list are distinct.
            this.mSettings.Add(new DeviceParameter() { Id = 18, Name = "passFail_dE", TypName = typeof(bool), PropName = "passfail_dE" });
            this.mSettings.Add(new DeviceParameter() { Id = 19, Name = "passFail_LabCh", TypName = typeof(bool), PropName = "passfail_LabCh" });
            this.mSettings.Add(new DeviceParameter() { Id = 20, Name = "passFail_dS", TypName = typeof(bool), PropName = "passfail_dS" });
            this.mSettings.Add(new DeviceParameter() { Id = 21, Name = "passFail_dEAvg", TypName = typeof(bool), PropName = "passfail_dEAvg" });
            this.mSettings.Add(new DeviceParameter() { Id = 22, Name = "passFail_dEtotal", TypName = typeof(bool), PropName = "passfail_dEtotal" });
            this.mSettings.Add(new DeviceParameter() { Id = 23, Name = "passFail_dStotal", TypName = typeof(bool), PropName = "passfail_dStotal" });
            this.mSettings.Add(new DeviceParameter() { Id = 24, Name = "passFail_dSEtotal", TypName = typeof(bool), PropName = "passfail_dSEtotal" });
            this.mSettings.Add(new DeviceParameter() { Id = 25, Name = "passFail_dG", TypName = typeof(bool), PropName = "passfail_dG" });
            this.mSettings.Add(new DeviceParameter() { Id = 26, Name = "passFail_dEMax", TypName = typeof(bool), PropName = "passfail_dEMax" });
            this.mSettings.Add(new DeviceParameter() { Id = 27, Name = "Fluoro Limit Control", TypName = typeof(bool), PropName = "fluoro_Limit_Control" });
            this.mSettings.Add(new DeviceParameter() { Id = 28, Name = "Fluoro Limit", TypName = typeof(float), PropName = "fluoro_Limit" });
            this.mSettings.Add(new DeviceParameter() { Id = 29, Name = "Trafo CatNo", TypName = typeof(ushort), PropName = "trafo_CatNo" });
        }
        /// <summary>
        /// Sixteen entries, each illuminant with a 2 and a 10 observer, with Ids 0x398 to 0x3A7 in
        /// steps of one. Names are matched without regard to case, so IlluminantObserver("d65/10")
        /// returns "D65/10" (0x39F). This list is the ValueList of setting "Ill / Obs" and part of
        /// mValues.
        /// </summary>
        private void CreatemlluminantObserver()
        {

            mIlluminantObserver = new List<DeviceParameter>();
            mIlluminantObserver.Add(new DeviceParameter() { Id = 0x398, Name = "A/2", TypName = typeof(ushort), PropName = "IllObs_A_2" });
            mIlluminantObserver.Add(new DeviceParameter() { Id = 0x399, Name = "A/10", TypName = typeof(ushort), PropName = "IllObs_A_10" });
            mIlluminantObserver.Add(new DeviceParameter() { Id = 0x39A, Name = "C/2", TypName = typeof(ushort), PropName = "IllObs_C_2" });
            mIlluminantObserver.Add(new DeviceParameter() { Id = 0x39B, Name = "C/10", TypName = typeof(ushort), PropName = "IllObs_C_10" });
            mIlluminantObserver.Add(new DeviceParameter() { Id = 0x39C, Name = "D50/2", TypName = typeof(ushort), PropName = "IllObs_D50_2" });
            mIlluminantObserver.Add(new DeviceParameter() { Id = 0x39D, Name = "D50/10", TypName = typeof(ushort), PropName = "IllObs_D50_10" });
            mIlluminantObserver.Add(new DeviceParameter() { Id = 0x39E, Name = "D65/2", TypName = typeof(ushort), PropName = "IllObs_D65_2" });
            mIlluminantObserver.Add(new DeviceParameter() { Id = 0x39F, Name = "D65/10", TypName = typeof(ushort), PropName = "IllObs_D65_10" });
            mIlluminantObserver.Add(new DeviceParameter() { Id = 0x3A0, Name = "F2/2", TypName = typeof(ushort), PropName = "IllObs_F2_2" });
            mIlluminantObserver.Add(new DeviceParameter() { Id = 0x3A1, Name = "F2/10", TypName = typeof(ushort), PropName = "IllObs_F2_10" });
            mIlluminantObserver.Add(new DeviceParameter() { Id = 0x3A2, Name = "F7/2", TypName = typeof(ushort), PropName = "IllObs_F7_2" });
            mIlluminantObserver.Add(new DeviceParameter() { Id = 0x3A3, Name = "F7/10", TypName = typeof(ushort), PropName = "IllObs_F7_10" });
            mIlluminantObserver.Add(new DeviceParameter() { Id = 0x3A4, Name = "F11/2", TypName = typeof(ushort), PropName = "IllObs_F11_2" });
            mIlluminantObserver.Add(new DeviceParameter() { Id = 0x3A5, Name = "F11/10", TypName = typeof(ushort), PropName = "IllObs_F11_10" });
            mIlluminantObserver.Add(new DeviceParameter() { Id = 0x3A6, Name = "F12/2", TypName = typeof(ushort), PropName = "IllObs_F12_2" });
            mIlluminantObserver.Add(new DeviceParameter() { Id = 0x3A7, Name = "F12/10", TypName = typeof(ushort), PropName = "IllObs_F12_10" });
        }
        /// <summary>
        /// Ids 0 to 9, with Name and PropName identical on every entry. A name lookup ignores case
        /// under the current culture, while a property lookup first tries an exact match, so "ALL"
        /// reaches "all" (Id 6) either way.
        /// </summary>
        private void CreateParameterAngles()
        {
            mParameterAngles = new List<DeviceParameter>();
            mParameterAngles.Add(new DeviceParameter() { Id = 0, Name = "45as-15", TypName = typeof(short), PropName = "45as-15" });
            mParameterAngles.Add(new DeviceParameter() { Id = 1, Name = "45as15", TypName = typeof(short), PropName = "45as15" });
            mParameterAngles.Add(new DeviceParameter() { Id = 2, Name = "45as25", TypName = typeof(short), PropName = "45as25" });
            mParameterAngles.Add(new DeviceParameter() { Id = 3, Name = "45as45", TypName = typeof(short), PropName = "45as45" });
            mParameterAngles.Add(new DeviceParameter() { Id = 4, Name = "45as75", TypName = typeof(short), PropName = "45as75" });
            mParameterAngles.Add(new DeviceParameter() { Id = 5, Name = "45as110", TypName = typeof(short), PropName = "45as110" });
            mParameterAngles.Add(new DeviceParameter() { Id = 6, Name = "all", TypName = typeof(short), PropName = "all" });
            mParameterAngles.Add(new DeviceParameter() { Id = 7, Name = "E15", TypName = typeof(short), PropName = "E15" });
            mParameterAngles.Add(new DeviceParameter() { Id = 8, Name = "E45", TypName = typeof(short), PropName = "E45" });
            mParameterAngles.Add(new DeviceParameter() { Id = 9, Name = "E75", TypName = typeof(short), PropName = "E75" });
        }
        /// <summary>
        /// Ids 0 to 19, with Name equal to PropName. Name lookup ignores case, so "PH" returns "pH"
        /// (Id 8). No two names here differ only by case, so each case-insensitive name has exactly
        /// one entry.
        /// </summary>
        private void CreateParameterFields()
        {
            mParameterFields = new List<DeviceParameter>();
            mParameterFields.Add(new DeviceParameter() { Id = 0, Name = "pL", TypName = typeof(float), PropName = "pL" });
            mParameterFields.Add(new DeviceParameter() { Id = 1, Name = "mL", TypName = typeof(float), PropName = "mL" });
            mParameterFields.Add(new DeviceParameter() { Id = 2, Name = "pa", TypName = typeof(float), PropName = "pa" });
            mParameterFields.Add(new DeviceParameter() { Id = 3, Name = "ma", TypName = typeof(float), PropName = "ma" });
            mParameterFields.Add(new DeviceParameter() { Id = 4, Name = "pb", TypName = typeof(float), PropName = "pb" });
            mParameterFields.Add(new DeviceParameter() { Id = 5, Name = "mb", TypName = typeof(float), PropName = "mb" });
            mParameterFields.Add(new DeviceParameter() { Id = 6, Name = "pC", TypName = typeof(float), PropName = "pC" });
            mParameterFields.Add(new DeviceParameter() { Id = 7, Name = "mC", TypName = typeof(float), PropName = "mC" });
            mParameterFields.Add(new DeviceParameter() { Id = 8, Name = "pH", TypName = typeof(float), PropName = "pH" });
            mParameterFields.Add(new DeviceParameter() { Id = 9, Name = "mH", TypName = typeof(float), PropName = "mH" });
            mParameterFields.Add(new DeviceParameter() { Id = 10, Name = "War", TypName = typeof(float), PropName = "War" });
            mParameterFields.Add(new DeviceParameter() { Id = 11, Name = "Failed", TypName = typeof(float), PropName = "Failed" });
            mParameterFields.Add(new DeviceParameter() { Id = 12, Name = "s", TypName = typeof(float), PropName = "s" });
            mParameterFields.Add(new DeviceParameter() { Id = 13, Name = "gL", TypName = typeof(float), PropName = "gL" });
            mParameterFields.Add(new DeviceParameter() { Id = 14, Name = "ga", TypName = typeof(float), PropName = "ga" });
            mParameterFields.Add(new DeviceParameter() { Id = 15, Name = "gb", TypName = typeof(float), PropName = "gb" });
            mParameterFields.Add(new DeviceParameter() { Id = 16, Name = "gC", TypName = typeof(float), PropName = "gC" });
            mParameterFields.Add(new DeviceParameter() { Id = 17, Name = "gH", TypName = typeof(float), PropName = "gH" });
            mParameterFields.Add(new DeviceParameter() { Id = 18, Name = "gE", TypName = typeof(float), PropName = "gE" });
            mParameterFields.Add(new DeviceParameter() { Id = 19, Name = "stdErr_dE", TypName = typeof(float), PropName = "stdErr_dE" });
        }
        /// <summary>
        /// Ids 100 to 113, then 116 and 117, so OrgSetting(114) and OrgSetting(115) return null.
        /// "Statistic Display" and "SMC" repeat names from mSettings. Because mSettings comes first
        /// in allparameterList, FindParameterByName("Statistic Display") returns setting Id 0,
        /// while OrgSetting("Statistic Display") returns Id 107. The last two entries have no
        /// PropName.
        /// </summary>
        private void CreateOrgSettings()
        {
            mOrgSettings = new List<DeviceParameter>();
            mOrgSettings.Add(new DeviceParameter() { Id = 100, Name = "Interrupt", TypName = typeof(bool), PropName = "interrupt" });
            mOrgSettings.Add(new DeviceParameter() { Id = 101, Name = "autofire", TypName = typeof(bool), PropName = "autofire" });
            mOrgSettings.Add(new DeviceParameter() { Id = 102, Name = "Spectrum", TypName = typeof(bool), PropName = "spectrum" });
            mOrgSettings.Add(new DeviceParameter() { Id = 103, Name = "CanDeleteData", TypName = typeof(bool), PropName = "testserieprotected" });
            mOrgSettings.Add(new DeviceParameter() { Id = 104, Name = "CanDelete", TypName = typeof(bool), PropName = "candelete" });
            mOrgSettings.Add(new DeviceParameter() { Id = 105, Name = "CanChange", TypName = typeof(bool), PropName = "canchange" });
            mOrgSettings.Add(new DeviceParameter() { Id = 106, Name = "autoStd", TypName = typeof(bool), PropName = "autostd" });
            // Same statistic display list instance as setting Id 0.
            mOrgSettings.Add(new DeviceParameter() { Id = 107, Name = "Statistic Display", TypName = typeof(byte), PropName = "StatisticDisplay", ValueList = mStatisticDisplay });
            mOrgSettings.Add(new DeviceParameter() { Id = 108, Name = "SMC", TypName = typeof(bool), PropName = "smc" });
            mOrgSettings.Add(new DeviceParameter() { Id = 109, Name = "Def Sample curvature", TypName = typeof(byte), PropName = "Def Sample curvature", ValueList = mSampleCurvature });
            mOrgSettings.Add(new DeviceParameter() { Id = 110, Name = "Def Block number", TypName = typeof(short), PropName = "Def Block number" });
            mOrgSettings.Add(new DeviceParameter() { Id = 111, Name = "correction", TypName = typeof(bool), PropName = "Correction" });
            mOrgSettings.Add(new DeviceParameter() { Id = 112, Name = "plausibility", TypName = typeof(bool), PropName = "PlausibilityControl" });
            // The measure modes hang off this entry. By themselves they are only searchable
            // through mValues.
            mOrgSettings.Add(new DeviceParameter() { Id = 113, Name = "MeasureMode", TypName = typeof(short), PropName = "MeasureMode", ValueList = mMeasureMode });
            mOrgSettings.Add(new DeviceParameter() { Id = 116, Name = "Guid", TypName = typeof(string) });
            mOrgSettings.Add(new DeviceParameter() { Id = 117, Name = "DefTimeStamp", TypName = typeof(DateTime) });
        }
        /// <summary>
        /// Ids 2, 9, 10, -1 and 14. "count measure" equals setting Id 2's "Count measure" when case
        /// is ignored, so FindParameterByName returns the setting, and only OrgCZSetting returns
        /// this entry.
        /// </summary>
        private void CreateOrgCZSettings()
        {
            this.mOrgCZSettings = new List<DeviceParameter>();
            this.mOrgCZSettings.Add(new DeviceParameter() { Id = 2, Name = "count measure", TypName = typeof(ushort), PropName = "nsample", ValueList = null });
            this.mOrgCZSettings.Add(new DeviceParameter() { Id = 9, Name = "Sample curvature", TypName = typeof(byte), PropName = "curvature", ValueList = this.mSampleCurvature });
            this.mOrgCZSettings.Add(new DeviceParameter() { Id = 10, Name = "Block number", TypName = typeof(short), PropName = "Block number" });
            // -1 is a real Id here, and OrgCZSetting(-1) returns this entry.
            this.mOrgCZSettings.Add(new DeviceParameter() { Id = -1, Name = "scanlength", TypName = typeof(short), PropName = "scanlength" });
            this.mOrgCZSettings.Add(new DeviceParameter() { Id = 14, Name = "orientation", TypName = typeof(string), PropName = "orientation" });
        }
        /// <summary>
        /// Ids 0 to 4. The org default curvature and the OrgCZ curvature setting both use this list
        /// as ValueList. In mValues these Ids are shadowed by statistic display, so Values(1) is
        /// "average", not "flat"; curvature entries are reached by name or property.
        /// </summary>
        private void CreateSampleCurvature()
        {
            mSampleCurvature = new List<DeviceParameter>();
            this.mSampleCurvature.Add(new DeviceParameter() { Id = 0, Name = "off", TypName = typeof(byte), PropName = "curvature_off", ValueList = null });
            this.mSampleCurvature.Add(new DeviceParameter() { Id = 1, Name = "flat", TypName = typeof(byte), PropName = "curvature_flat", ValueList = null });
            this.mSampleCurvature.Add(new DeviceParameter() { Id = 2, Name = "low", TypName = typeof(byte), PropName = "curvature_low", ValueList = null });
            this.mSampleCurvature.Add(new DeviceParameter() { Id = 3, Name = "medium", TypName = typeof(byte), PropName = "curvature_medium", ValueList = null });
            this.mSampleCurvature.Add(new DeviceParameter() { Id = 4, Name = "high", TypName = typeof(byte), PropName = "curvature_high", ValueList = null });
        }

        /// <summary>
        /// Whole-string comparison that ignores case under the current culture, so results can
        /// change with the thread culture. Returns the first match in list order, or null. A null
        /// name yields null, because string.Equals with a null value returns false. Every entry
        /// built above sets Name, so the receiver is never null.
        /// </summary>
        private DeviceParameter SearchList(List<DeviceParameter> list, string name)
        {
            if (!IsLoaded) LoadAll();
            return list.FirstOrDefault(a => a.Name.Equals(name, StringComparison.CurrentCultureIgnoreCase));
        }
        /// <summary>
        /// Returns the first entry whose Id equals id. Ids are distinct within each list built
        /// here, so only the merged mValues list depends on order.
        /// </summary>
        private DeviceParameter SearchList(List<DeviceParameter> list, Int32 id)
        {
            if (!IsLoaded) LoadAll();
            return list.FirstOrDefault(a => a.Id == id);
        }
        /// <summary>
        /// Runs two passes over this one list. The first is an exact, case-sensitive, ordinal ==
        /// match. The second is an invariant-culture, case-insensitive match that skips entries
        /// without PropName. Callers that loop over several lists therefore take a case-insensitive
        /// hit in an earlier list before an exact hit in a later one. Example: "StatisticDisplay"
        /// matches setting Id 0 ("statisticdisplay") in the second pass before org setting Id 107
        /// is ever tried.
        /// </summary>
        private DeviceParameter SearchListByProperty(List<DeviceParameter> list, string propName)
        {
            if (!IsLoaded) LoadAll();
            var result = list.FirstOrDefault(a => a.PropName == propName);
            if (result != null)
                return result;
            return list.FirstOrDefault(a => a.PropName != null && string.Equals(a.PropName, propName, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// The scale members from here on pass their arguments unchanged to the wrapped dictionary
        /// and return its result, with no caching or checks added here.
        /// </summary>
        public DeviceScaleParameter GetDeviceScale(string scaleShortName)
        {
            return physicalDeviceDictionary.GetDeviceScale(scaleShortName);
        }

        public IEnumerable<DeviceScaleParameter> GetAllDeviceScales()
        {
            return physicalDeviceDictionary.GetAllDeviceScales();
        }
        /// <summary>
        /// Two overloads: this one also filters by MeasureMethod, and the next does not. Both
        /// forward.
        /// </summary>
        public IEnumerable<DeviceScaleParameter> GetAllLorvenexDeviceScalesMatching(ScaleMeasureValue scaleType, ScaleAngle angle, MeasureMethod method)
        {
            return physicalDeviceDictionary.GetAllLorvenexDeviceScalesMatching(scaleType, angle, method);
        }
        public IEnumerable<DeviceScaleParameter> GetAllLorvenexDeviceScalesMatching(ScaleMeasureValue scaleType, ScaleAngle angle)
        {
            return physicalDeviceDictionary.GetAllLorvenexDeviceScalesMatching(scaleType, angle);
        }

        public DeviceScaleParameter GetDeviceScale(Int32 scaleId)
        {
            return physicalDeviceDictionary.GetDeviceScale(scaleId);
        }

        public DeviceScaleParameter GetDeviceScaleByPropertyName(string propName)
        {
            return physicalDeviceDictionary.GetDeviceScaleByPropertyName(propName);
        }

        /// <summary>
        /// Walks allparameterList in its fixed order and returns the first hit from
        /// SearchListByProperty, or null if none of the twelve lists matches. Measure modes are not
        /// in those lists, so "SampleMode" yields null here but is found by
        /// FindValueParameterByPropertyName.
        /// </summary>
        public DeviceParameter FindParameterByPropertyName(string name)
        {
            if (!IsLoaded) LoadAll();
            DeviceParameter deviceParameter = null;
            foreach (var list in allparameterList)
            {
                // deviceParameter is overwritten by each list's search, so the break is what keeps
                // a found entry from being replaced by a later null.
                deviceParameter = SearchListByProperty(list, name);
                if (deviceParameter != null)
                    break;
            }
            return deviceParameter;
        }

        /// <summary>
        /// Same walk as FindParameterByPropertyName but by Name. A name shared by several lists
        /// resolves to the earliest one: "SMC" gives setting Id 3, and "off" gives sample curvature
        /// Id 0, because the statistic display name is "off*".
        /// </summary>
        public DeviceParameter FindParameterByName(string name)
        {
            if (!IsLoaded) LoadAll();
            DeviceParameter deviceParameter = null;
            foreach (var list in allparameterList)
            {
                deviceParameter = SearchList(list, name);
                if (deviceParameter != null)
                    break;
            }
            return deviceParameter;
        }
        /// <summary>
        /// Searches only mValues with the two-pass property match. "samplemode" has no exact match,
        /// so the second pass returns measure mode "Absolute" (Id 4).
        /// </summary>
        public DeviceParameter FindValueParameterByPropertyName(string name)
        {
            if (!IsLoaded) LoadAll();
            return SearchListByProperty(mValues, name);
        }
        /// <summary>
        /// Names in mValues do not repeat across its five source lists, so each name has a single
        /// answer here.
        /// </summary>
        public DeviceParameter FindValueParameterByName(string name)
        {
            if (!IsLoaded) LoadAll();
            return SearchList(mValues, name);
        }
        /// <summary>
        /// Returns the first mValues entry with this Id. Ids 0 to 4 occur in statistic display,
        /// curvature and measure mode, and statistic display comes first, so Values(3) is
        /// "average/std.dev.". Curvature and measure mode entries are never returned by Id.
        /// </summary>
        public DeviceParameter Values(Int32 id)
        {
            return SearchList(mValues, id);
        }
        /// <summary>
        /// Whole-name, case-insensitive lookup over mValues, so "absolute" returns measure mode Id
        /// 4.
        /// </summary>
        public DeviceParameter Values(string name)
        {
            return SearchList(mValues, name);
        }
        /// <summary>
        /// Ids here are decimal up to 29 plus a hexadecimal block, and any other Id returns null.
        /// </summary>
        public DeviceParameter Setting(Int32 id)
        {
            return SearchList(mSettings, id);
        }
        public DeviceParameter Setting(string name)
        {
            return SearchList(mSettings, name);
        }
        public DeviceParameter CalcParameter(Int32 id)
        {
            return SearchList(mCalcParameter, id);
        }
        /// <summary>
        /// Example: CalcParameter("colorcode") returns Id 0xFFE.
        /// </summary>
        public DeviceParameter CalcParameter(string name)
        {
            return SearchList(mCalcParameter, name);
        }
        /// <summary>
        /// Tolerance Ids equal list positions, so Tolerance(79) returns "dE* 45".
        /// </summary>
        public DeviceParameter Tolerance(Int32 id)
        {
            return SearchList(mTolerance, id);
        }
        /// <summary>
        /// Exact whole-name match, unlike FindTolerance's prefix match, so Tolerance("-dL* 15 x")
        /// returns null.
        /// </summary>
        public DeviceParameter Tolerance(string name)
        {
            return SearchList(mTolerance, name);
        }

        /// <summary>
        /// The extra guard repeats the one inside SearchList. IlluminantObserver(0x39E) returns
        /// "D65/2".
        /// </summary>
        public DeviceParameter IlluminantObserver(Int32 id)
        {
            if (!IsLoaded) LoadAll();
            return SearchList(mIlluminantObserver, id);
        }
        public DeviceParameter IlluminantObserver(string name)
        {
            return SearchList(mIlluminantObserver, name);
        }
        /// <summary>
        /// Returns the first method in list order that carries this MeasureMethod. For methods
        /// shared by a triple that is the first of the three, for example de94 returns "dEStar94"
        /// (0x38C) and not "dEStar94e". Returns null if no entry carries the method.
        /// </summary>
        public DeviceParameter FindToleranceMethod(MeasureMethod method)
        {
            if (!IsLoaded) LoadAll();
            return this.mToleranceMethode.FirstOrDefault(t => t.MeasureMethod == method);
        }
        /// <summary>
        /// Ids are hexadecimal. ToleranceMethode(0x387) returns "dE cmc" even though it is listed
        /// after 0x388.
        /// </summary>
        public DeviceParameter ToleranceMethode(Int32 id)
        {
            return SearchList(mToleranceMethode, id);
        }
        /// <summary>
        /// Ignores case, so "de c" finds 0x385 here while FindToleranceMethod("de c") returns null.
        /// </summary>
        public DeviceParameter ToleranceMethode(string name)
        {
            return SearchList(mToleranceMethode, name);
        }
        public DeviceParameter StatisticDisplay(Int32 id)
        {
            return SearchList(mStatisticDisplay, id);
        }
        /// <summary>
        /// The Id 0 mode must be asked for as "off*"; a plain "off" returns null here.
        /// </summary>
        public DeviceParameter StatisticDisplay(string name)
        {
            return SearchList(mStatisticDisplay, name);
        }
        public DeviceParameter ParameterAngles(Int32 id)
        {
            return SearchList(mParameterAngles, id);
        }
        /// <summary>
        /// Example: ParameterAngles("E45") returns Id 8.
        /// </summary>
        public DeviceParameter ParameterAngles(string name)
        {
            return SearchList(mParameterAngles, name);
        }
        /// <summary>
        /// Ids 0 to 19; any other Id returns null.
        /// </summary>
        public DeviceParameter ParameterFields(Int32 id)
        {
            return SearchList(mParameterFields, id);
        }
        public DeviceParameter ParameterFields(string name)
        {
            return SearchList(mParameterFields, name);
        }

        /// <summary>
        /// The nullable result comes back from the wrapped dictionary unchanged.
        /// </summary>
        public SpectroGuideIndex? GetSpectroGuideIndexForParameter(DeviceScaleParameter parameter)
        {
            return physicalDeviceDictionary.GetSpectroGuideIndexForParameter(parameter);
        }

        public DeviceScaleParameter GetIndex(SpectroGuideIndex index, ScaleAngle angle, bool deltaS)
        {
            return physicalDeviceDictionary.GetIndex(index, angle, deltaS);
        }

        public IEnumerable<DeviceScaleParameter> GetAllSpectro2GuideDeviceScalesMatching(ScaleMeasureValue scaleType, ScaleAngle angle, SolidColorMeasureMethod method)
        {
            return physicalDeviceDictionary.GetAllSpectro2GuideDeviceScalesMatching(scaleType, angle, method);
        }

        public DeviceScaleParameter GetSpectro2ProfilerIndex(SpectroGuideIndex index, bool deltaS)
        {
            return physicalDeviceDictionary.GetSpectro2ProfilerIndex(index, deltaS);
        }

        public DeviceScaleParameter GetAppearanceScale(Spectro2ProfilerAppearanceScaleType scaleType, bool deltaS)
        {
            return physicalDeviceDictionary.GetAppearanceScale(scaleType, deltaS);
        }

        public Spectro2ProfilerAppearanceScaleType? GetAppearanceType(DeviceScaleParameter scale)
        {
            return physicalDeviceDictionary.GetAppearanceType(scale);
        }

        public DeviceScaleParameter GetLorvenexMacIndexScale(LorvenexMacIndex scaleType)
        {
            return physicalDeviceDictionary.GetLorvenexMacIndexScale(scaleType);
        }

        public LorvenexMacIndex GetLorvenexMacIndexForScale(DeviceScaleParameter parameter)
        {
            return physicalDeviceDictionary.GetLorvenexMacIndexForScale(parameter);
        }

        /// <summary>
        /// Forwarded as is; this class keeps no mapping of its own between delta and absolute wave
        /// scan scale Ids.
        /// </summary>
        public DeviceScaleParameter GetDeltaWaveScanScale(int absoluteScaleId)
        {
            return physicalDeviceDictionary.GetDeltaWaveScanScale(absoluteScaleId);
        }

        public DeviceScaleParameter GetAbsoluteWaveScanScale(int deltaScaleId)
        {
            return physicalDeviceDictionary.GetAbsoluteWaveScanScale(deltaScaleId);
        }


        /// <summary>
        /// Scale lookups by Id or name are answered by the wrapped dictionary, not by any list in
        /// this class.
        /// </summary>
        public DeviceScaleParameter Scale(int id)
        {
            return physicalDeviceDictionary.Scale(id);
        }
        public DeviceScaleParameter Scale(string name)
        {
            return physicalDeviceDictionary.Scale(name);
        }
        /// <summary>
        /// Org setting Ids start at 100, so low Ids such as 2 return null here even though
        /// mOrgCZSettings has an entry with Id 2.
        /// </summary>
        public DeviceParameter OrgSetting(Int32 id)
        {
            return SearchList(mOrgSettings, id);
        }
        public DeviceParameter OrgSetting(string name)
        {
            return SearchList(mOrgSettings, name);
        }
        /// <summary>
        /// Accepts negative Ids; OrgCZSetting(-1) returns "scanlength".
        /// </summary>
        public DeviceParameter OrgCZSetting(Int32 id)
        {
            return SearchList(mOrgCZSettings, id);
        }
        /// <summary>
        /// "Count Measure" matches Id 2 here, since case is ignored.
        /// </summary>
        public DeviceParameter OrgCZSetting(string name)
        {
            return SearchList(mOrgCZSettings, name);
        }
    }
}
