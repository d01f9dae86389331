/*
 * Holds tolerance parameter sets: TParameterSet per colour angle, TParameterSetAll for values
 * covering all angles, and TParameterSetTexture per effect angle, all gathered in TParameter. Each
 * set has a MakeFloatNull method that marks some or all of its values as unset with NaN, and
 * TParameter.MakeFloatNull calls it on each of its ten sets. The lookup methods map an angle enum
 * value to one of these sets and throw ArgumentException for any value they don't handle. These
 * are structs, so every lookup returns a copy, and writing to the result leaves the stored set
 * unchanged.
 */
namespace Lorvenex.Data.Math
{
    public struct TParameterSet
    {
        public float pL { get; set; }
        public float mL { get; set; }
        public float pa { get; set; }
        public float ma { get; set; }
        public float pb { get; set; }
        public float mb { get; set; }
        public float pC { get; set; }
        public float mC { get; set; }
        public float pH { get; set; }
        public float mH { get; set; }
        public float warning { get; set; }
        public float failed { get; set; }
        public float sigma { get; set; }
        public float gL { get; set; }
        public float ga { get; set; }
        public float gb { get; set; }
        public float gC { get; set; }
        public float gH { get; set; }
        public float gE { get; set; }
        public float stdErr { get; set; }
        public float rotationAngle { get; set; }
        public float coo { get; set; }
        public float sFactorPercentage { get; set; }
        public float loo { get; set; }
        public float pWarnL { get; set; }
        public float mWarnL { get; set; }
        public float pWarna { get; set; }
        public float mWarna { get; set; }
        public float pWarnb { get; set; }
        public float mWarnb { get; set; }
        public float pWarnC { get; set; }
        public float mWarnC { get; set; }
        public float pWarnH { get; set; }
        public float mWarnH { get; set; }

        /// <summary>
        /// Chooses the tolerance form from sigma alone. For example, sigma 1.0 gives true, while
        /// 0.5 or 0 gives false and makes IsLCH true instead. A NaN sigma, as left by
        /// MakeFloatNull, makes both IsLab and IsLCH return false, because every comparison with
        /// NaN is false.
        /// </summary>
        public bool IsLab()
        {
            return sigma > 0.5;
        }


        public bool IsLCH()
        {
            return sigma <= 0.5;
        }

        /// <summary>
        /// Sets all 34 properties to NaN, so a value that was never filled can be told apart from a
        /// real zero. Test for it with float.IsNaN, since NaN == NaN is false.
        /// </summary>
        public void MakeFloatNull()
        {

            pL = float.NaN;
            mL = float.NaN;
            pa = float.NaN;
            ma = float.NaN;
            pb = float.NaN;
            mb = float.NaN;
            pC = float.NaN;
            mC = float.NaN;
            pH = float.NaN;
            mH = float.NaN;
            warning = float.NaN;
            failed = float.NaN;
            sigma = float.NaN;
            gL = float.NaN;
            ga = float.NaN;
            gb = float.NaN;
            gC = float.NaN;
            gH = float.NaN;
            gE = float.NaN;
            stdErr = float.NaN;
            rotationAngle = float.NaN;
            coo = float.NaN;
            loo = float.NaN;
            sFactorPercentage = float.NaN;
            pWarnL = float.NaN;
            mWarnL = float.NaN;
            pWarna = float.NaN;
            mWarna = float.NaN;
            pWarnb = float.NaN;
            mWarnb = float.NaN;
            pWarnC = float.NaN;
            mWarnC = float.NaN;
            pWarnH = float.NaN;
            mWarnH = float.NaN;
        }
    }



    public struct TParameterSetAll
    {
        public float p_Grain_warning { get; set; }
        public float n_Grain_warning { get; set; }
        public float p_Grain_failed { get; set; }
        public float n_Grain_failed { get; set; }
        public float pro_Grain_warning { get; set; }
        public float pro_Grain_failed { get; set; }
        public float tol_G { get; set; }
        public float dummy_07 { get; set; }
        public float pro_Warning { get; set; }
        public float pro_Failed { get; set; }
        public float dEavg_warning { get; set; }
        public float dEavg_failed { get; set; }
        public float dETotal_warning { get; set; }
        public float dETotal_failed { get; set; }
        public float dSTotal_warning { get; set; }
        public float dSTotal_failed { get; set; }
        public float dSETotal_warning { get; set; }
        public float dSETotal_failed { get; set; }
        public float XValue_warning { get; set; }
        public float XValue_failed { get; set; }
        public float unused1 { get; set; }
        public float unused2 { get; set; }
        public float unused3 { get; set; }
        public float unused4 { get; set; }
        public float unused5 { get; set; }
        public float unused6 { get; set; }
        public float unused7 { get; set; }
        public float unused8 { get; set; }
        public float unused9 { get; set; }
        public float unused10 { get; set; }
        public float unused11 { get; set; }
        public float unused12 { get; set; }
        public float unused13 { get; set; }
        public float unused14 { get; set; }

        /// <summary>
        /// Only the twenty named limits from p_Grain_warning to XValue_failed become NaN. unused1
        /// to unused14 are not touched and keep whatever they held, which is 0 for a set made with
        /// default.
        /// </summary>
        public void MakeFloatNull()
        {
            p_Grain_warning = float.NaN;
            n_Grain_warning = float.NaN;
            p_Grain_failed = float.NaN;
            n_Grain_failed = float.NaN;
            pro_Grain_warning = float.NaN;
            pro_Grain_failed = float.NaN;
            tol_G = float.NaN;
            dummy_07 = float.NaN;
            pro_Warning = float.NaN;
            pro_Failed = float.NaN;
            dEavg_warning = float.NaN;
            dEavg_failed = float.NaN;
            dETotal_warning = float.NaN;
            dETotal_failed = float.NaN;
            dSTotal_warning = float.NaN;
            dSTotal_failed = float.NaN;
            dSETotal_warning = float.NaN;
            dSETotal_failed = float.NaN;
            XValue_warning = float.NaN;
            XValue_failed = float.NaN;
        }
    }

    public struct TParameterSetTexture
    {
        public float dummy_00 { get; set; }
        public float dummy_01 { get; set; }
        public float dummy_02 { get; set; }
        public float dummy_03 { get; set; }
        public float dummy_04 { get; set; }
        public float dummy_05 { get; set; }
        public float pro_warning_tol_S { get; set; }
        public float pro_failed_tol_S { get; set; }
        public float tol_Grade { get; set; }
        public float tol_GF { get; set; }
        public float warning_tol_S { get; set; }
        public float failed_tol_S { get; set; }
        public float dummy_12 { get; set; }
        public float dummy_13 { get; set; }
        public float dummy_14 { get; set; }
        public float dummy_15 { get; set; }
        public float dummy_16 { get; set; }
        public float dummy_17 { get; set; }
        public float dummy_18 { get; set; }
        public float stdErr { get; set; }
        public float unused1 { get; set; }
        public float unused2 { get; set; }
        public float unused3 { get; set; }
        public float unused4 { get; set; }
        public float unused5 { get; set; }
        public float unused6 { get; set; }
        public float unused7 { get; set; }
        public float unused8 { get; set; }
        public float unused9 { get; set; }
        public float unused10 { get; set; }
        public float unused11 { get; set; }
        public float unused12 { get; set; }
        public float unused13 { get; set; }
        public float unused14 { get; set; }
        /// <summary>
        /// Only seven properties become NaN: the six tolerance values and stdErr. Every dummy_ and
        /// unused property keeps its value.
        /// </summary>
        public void MakeFloatNull()
        {
            pro_warning_tol_S = float.NaN;
            pro_failed_tol_S = float.NaN;
            tol_Grade = float.NaN;
            tol_GF = float.NaN;
            warning_tol_S = float.NaN;
            failed_tol_S = float.NaN;
            stdErr = float.NaN;
        }

    }

    public struct TParameter
    {
        public static TParameter Create()
        {
            // Every set is default, so all its floats start at 0, not NaN; only MakeFloatNull
            // turns them into NaN. The order of these initializers does not affect layout, which
            // follows the field declarations at the end of the struct.
            TParameter ret = new TParameter()
            {
                calcFlag = 0,
                calcSFactorsOnDevice = 0,
                ps_45asN15 = default(TParameterSet),
                ps_45as15 = default(TParameterSet),
                ps_45as25 = default(TParameterSet),
                ps_45as45 = default(TParameterSet),
                ps_45as75 = default(TParameterSet),
                ps_45as110 = default(TParameterSet),
                ps_all = default(TParameterSetAll),
                ps_E15 = default(TParameterSetTexture),
                ps_E45 = default(TParameterSetTexture),
                ps_E75 = default(TParameterSetTexture)
            };

            return ret;
        }

        /// <summary>
        /// Exposes the short calcFlag as TParameterCalcFlag. Both casts are unchecked, so an
        /// undefined short still round-trips, and if the enum's underlying type is wider than
        /// short, a larger value is truncated on set.
        /// </summary>
        public TParameterCalcFlag CalcFlag { get => (TParameterCalcFlag)calcFlag; set => calcFlag = (short)value; }

        /// <summary>
        /// Works in place because ps_45asN15 and the other sets are fields, so each call changes
        /// the stored set. The caller must likewise call it on a TParameter variable or field, not
        /// on a copy returned by a property or method.
        /// </summary>
        public void MakeFloatNull()
        {
            ps_45asN15.MakeFloatNull();
            ps_45as15.MakeFloatNull();
            ps_45as25.MakeFloatNull();
            ps_45as45.MakeFloatNull();
            ps_45as75.MakeFloatNull();
            ps_45as110.MakeFloatNull();
            ps_all.MakeFloatNull();
            ps_E15.MakeFloatNull();
            ps_E45.MakeFloatNull();
            ps_E75.MakeFloatNull();
        }
        /// <summary>
        /// Maps each of the six colour scale angles to its set; for example, ScaleAngle.As45
        /// returns ps_45as45. Any other angle, including E15, E45 and E75, throws
        /// ArgumentException. The result is a copy of the stored set.
        /// </summary>
        public TParameterSet FromColorAngle(Data.Common.ScaleAngle angle)
        {
            if (angle == Data.Common.ScaleAngle.NAs15) return ps_45asN15;
            if (angle == Data.Common.ScaleAngle.As15) return ps_45as15;
            if (angle == Data.Common.ScaleAngle.As25) return ps_45as25;
            if (angle == Data.Common.ScaleAngle.As45) return ps_45as45;
            if (angle == Data.Common.ScaleAngle.As75) return ps_45as75;
            if (angle == Data.Common.ScaleAngle.As110) return ps_45as110;

            throw new System.ArgumentException("angle");
        }

        /// <summary>
        /// Gives the same mapping for display angles: DA_n15 to DA_110 each pick one set by exact
        /// equality, and any other value throws ArgumentException.
        /// </summary>
        public TParameterSet FromAngle(TDisplayAngles angle)
        {
            if (angle == TDisplayAngles.DA_n15) return ps_45asN15;
            if (angle == TDisplayAngles.DA_15) return ps_45as15;
            if (angle == TDisplayAngles.DA_25) return ps_45as25;
            if (angle == TDisplayAngles.DA_45) return ps_45as45;
            if (angle == TDisplayAngles.DA_75) return ps_45as75;
            if (angle == TDisplayAngles.DA_110) return ps_45as110;

            throw new System.ArgumentException("angle");
        }
        /// <summary>
        /// Only DA_15, DA_45 and DA_75 have effect sets, so DA_n15, DA_25, DA_110 and any other
        /// value throw ArgumentException.
        /// </summary>
        public TParameterSetTexture EffectsFromAngle(TDisplayAngles angle)
        {
            if (angle == TDisplayAngles.DA_15) return ps_E15;
            if (angle == TDisplayAngles.DA_45) return ps_E45;
            if (angle == TDisplayAngles.DA_75) return ps_E75;

            throw new System.ArgumentException("angle");
        }
        /// <summary>
        /// Accepts either the effect angle or the colour angle of the same number, so
        /// ScaleAngle.E45 and ScaleAngle.As45 both return ps_E45. Every other angle throws
        /// ArgumentException.
        /// </summary>
        public TParameterSetTexture EffectsFromColorAngle(Data.Common.ScaleAngle angle)
        {
            if (angle == Data.Common.ScaleAngle.E15 || angle == Data.Common.ScaleAngle.As15) return ps_E15;
            if (angle == Data.Common.ScaleAngle.E45 || angle == Data.Common.ScaleAngle.As45) return ps_E45;
            if (angle == Data.Common.ScaleAngle.E75 || angle == Data.Common.ScaleAngle.As75) return ps_E75;

            throw new System.ArgumentException("angle");
        }
        /// <summary>
        /// Raw storage behind CalcFlag. The fields from here to calcSFactorsOnDevice fix the
        /// struct's sequential layout, so calcSFactorsOnDevice comes last even though Create sets
        /// it second.
        /// </summary>
        public short calcFlag;      //  Flag: What values are filled ?
        public TParameterSet ps_45asN15;    //  Values at ScaleAngle.NAs15
        public TParameterSet ps_45as15;     //  Values at ScaleAngle.As15
        public TParameterSet ps_45as25;     //  Values at ScaleAngle.As25
        public TParameterSet ps_45as45;     //  Values at ScaleAngle.As45 
        public TParameterSet ps_45as75;     //  Values at ScaleAngle.As75
        public TParameterSet ps_45as110;    //  Values at ScaleAngle.As110
        public TParameterSetAll ps_all;		//  All Angels	
        public TParameterSetTexture ps_E15; //  Values at ScaleAngle.E15
        public TParameterSetTexture ps_E45; //	Values at ScaleAngle.E45
        public TParameterSetTexture ps_E75; //	Values at ScaleAngle.E75
        public short calcSFactorsOnDevice; // 1 : s - Messwerte werden im Device berechnet, 0: Messwerte sind kantig ( = Legacy, Default)
    }
}
