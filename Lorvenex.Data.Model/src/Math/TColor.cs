/*
 * Defines value structs for colour, colour-difference, texture-difference, spectrum and
 * measurement results, laid out for exchange with native code through the interop marshaler. C#
 * structs default to sequential layout, so the field order in each struct is its native layout.
 * Each ByValArray field must hold an array of exactly its SizeConst length when marshaled. The
 * static Create methods meet that rule by allocating every array at its declared length, and
 * TMeasureValue.Create builds its nested members by calling the other Create methods. A struct
 * built with plain new or default leaves these arrays null.
 */
using System.Runtime.InteropServices;

namespace Lorvenex.Data.Math
{
    /// <summary>
    /// Copying a TColor copies only the array references, so two copies share L, a, b, c and h and
    /// see each other's changes to them.
    /// </summary>
    public struct TColor
    {
        public static TColor Create()
        {
            // Each of the five channel arrays gets six entries to match SizeConst = 6, while Flop,
            // IntEmission, Fluoro and CorrSpec stay zero.
            TColor ret = new TColor()
            {
                L = new float[6],
                a = new float[6],
                b = new float[6],
                c = new float[6],
                h = new float[6],
            };
            return ret;
        }
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public float[] L;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public float[] a;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public float[] b;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public float[] c;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public float[] h;
        public float Flop;
        public float IntEmission;
        public short Fluoro;
        public short CorrSpec;
    }
    /// <summary>
    /// Holds six-entry TValue arrays plus scalar maxima. Each TValue carries its own flag, so a
    /// default entry reads as not valid through TValue.IsValidFlag.
    /// </summary>
    internal struct TDeltaColor
    {
        internal static TDeltaColor Create()
        {
            // E_Average and ETotal start with value 0 and flag 0, and the scalar floats such as
            // E_Max and L_Max stay 0.
            TDeltaColor ret = new TDeltaColor()
            {
                L = new TValue[6],
                a = new TValue[6],
                b = new TValue[6],
                c = new TValue[6],
                h = new TValue[6],
                E = new TValue[6],
                E_Average = default(TValue),
                ETotal = default(TValue)
            };
            return ret;
        }

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public TValue[] L;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public TValue[] a;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public TValue[] b;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public TValue[] c;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public TValue[] h;
        public float Flop;
        public float E_Max;
        public TValue E_Average;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public TValue[] E;
        public float L_Max;
        public float a_Max;
        public float b_Max;
        public float c_Max;
        public float h_Max;
        public TValue ETotal;
    }
    internal struct TDeltaTexture
    {
        public static TDeltaTexture Create()
        {
            // Every TValue member starts at value 0 and flag 0, which IsValidFlag reports as
            // invalid until its flag is set to something other than 0 or 1. The float members such
            // as Gl45 and DC are not assigned and stay 0.
            TDeltaTexture ret = new TDeltaTexture();
            ret.Sparkle_area_15 = default(TValue);
            ret.Sparkle_area_45 = default(TValue);
            ret.Sparkle_area_75 = default(TValue);
            ret.Sparkle_Grade_15 = default(TValue);
            ret.Sparkle_Grade_45 = default(TValue);
            ret.Sparkle_Grade_75 = default(TValue);
            ret.Sparkle_int_15 = default(TValue);
            ret.Sparkle_int_45 = default(TValue);
            ret.Sparkle_int_75 = default(TValue);
            ret.Graininess_Diff = default(TValue);
            ret.Sparkle_15 = default(TValue);
            ret.Sparkle_45 = default(TValue);
            ret.Sparkle_75 = default(TValue);
            ret.STotal = default(TValue);
            return ret;
        }

        public TValue Sparkle_area_15;
        public TValue Sparkle_area_45;
        public TValue Sparkle_area_75;
        public TValue Sparkle_Grade_15;
        public TValue Sparkle_Grade_45;
        public TValue Sparkle_Grade_75;
        public TValue Sparkle_int_15;
        public TValue Sparkle_int_45;
        public TValue Sparkle_int_75;
        public float Graininess_45;
        public TValue Graininess_Diff;
        public float Gl25;
        public float Gl45;
        public float Gl75;
        public float DC;
        public float c;
        public TValue Sparkle_15;
        public TValue Sparkle_45;
        public TValue Sparkle_75;
        public TValue STotal;
    }
    /// <summary>
    /// Wraps one spectrum of 31 floats, and Create allocates the array so it marshals at its
    /// declared length.
    /// </summary>
    public struct TSpectrum
    {
        public static TSpectrum Create()
        {
            return new TSpectrum() { Value = new float[31] };
        }

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 31)]
        public float[] Value;
    }
    public struct TSpectrumValue
    {
        public static TSpectrumValue Create()
        {
            // new TSpectrum[6] yields six elements whose Value is null, so the loop below has to
            // allocate each one.
            TSpectrumValue ret = new TSpectrumValue()
            {
                Spectrum = new TSpectrum[6],
                Angles = 0
            };
            for (int i = 0; i < 6; i++)
            {
                // This works because an array element of struct type is itself a variable, so the
                // element stored in the array is changed rather than a copy.
                ret.Spectrum[i].Value = new float[31];
            }
            return ret;

        }
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public TSpectrum[] Spectrum;
        public short Angles;
    }

    /// <summary>
    /// Follows the same pattern as TSpectrum, but with 16 floats per spectrum.
    /// </summary>
    internal struct TSpectrumG630
    {
        public static TSpectrumG630 Create()
        {
            return new TSpectrumG630() { Value = new float[16] };

        }

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public float[] Value;
    }

    internal struct TG630
    {
        public static TG630 Create()
        {
            // Allocates three-entry L, a and b arrays and three spectra of 16 floats each,
            // matching the SizeConst values below. Spectrum is private, so only code inside this
            // struct or the marshaler can reach it.
            TG630 ret = new TG630()
            {
                L = new float[3],
                a = new float[3],
                b = new float[3],
                Spectrum = new TSpectrumG630[3]
            };
            for (int i = 0; i < 3; i++)
            {
                ret.Spectrum[i].Value = new float[16];
            }
            return ret;
        }

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public float[]L;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public float[]a;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public float[]b;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        private TSpectrumG630[] Spectrum;
    }
    internal struct TMeasureValue
    {
        public static TMeasureValue Create()
        {
            // Color and uncor_Color each get their own arrays from separate TColor.Create calls,
            // as do deltaColor and delta_Uncor_Cor_Color, so writing to one never changes the
            // other.
            TMeasureValue ret = new TMeasureValue()
            {
                Color = TColor.Create(),
                Texture = default(TTexture),
                deltaColor = TDeltaColor.Create(),
                deltaTexture = TDeltaTexture.Create(),
                uncor_Color = TColor.Create(),
                delta_Uncor_Cor_Color = TDeltaColor.Create(),
                deltaSE = default(TValue),
                XValue = default(TValue),
                Spectrum = new TSpectrum[6],
                CAb_Spec = new TSpectrum[1],
                CEm_Spec = new TSpectrum[1],
                CTrafo_Spec = new TSpectrum[6],
                TrafoTexture = default(TTrafoTexture),
                G630 = System.IntPtr.Zero
            };
            // Spectrum and CTrafo_Spec get six elements and the two single-element arrays get one,
            // each holding 31 floats to match SizeConst.
            for (int i = 0; i < 6; i++)
                ret.Spectrum[i].Value = new float[31];

            for (int i = 0; i < 6; i++)
                ret.CTrafo_Spec[i].Value = new float[31];

            ret.CAb_Spec[0].Value = new float[31];
            ret.CEm_Spec[0].Value = new float[31];

            return ret;
        }

        public TColor Color;
        public TTexture Texture;
        public TDeltaColor deltaColor;
        public TDeltaTexture deltaTexture;
        public TColor uncor_Color;
        public TDeltaColor delta_Uncor_Cor_Color;
        public TValue deltaSE;
        public TValue XValue;
        public float Temperature;
        public float UnitTemperatur;
        public short PinMin;
        public short PinMax;
        public int PinStatus;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public TSpectrum[] Spectrum;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public TSpectrum[] CAb_Spec;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public TSpectrum[] CEm_Spec;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public TSpectrum[] CTrafo_Spec;
        public TTrafoTexture TrafoTexture;

        /// <summary>
        /// Held as a pointer rather than an embedded TG630, so the marshaled struct carries only an
        /// address, and Create leaves it as IntPtr.Zero.
        /// </summary>
        public System.IntPtr G630;
    }
}
