namespace Lorvenex.Data.Model.LorvenexMac
{
    /// <summary>
    /// Carmaker c/p/e schemes whose own limits are not part of this source. Each is the DIN 6175
    /// c/p/e scheme it is based on, under its tolerance method.
    /// </summary>
    public class DeltaEGMSettings : DeltaEDIN6175Settings
    {
        public DeltaEGMSettings(StandardFascade standardFascade) : base(standardFascade) { }
    }

    public class DeltaEFordSettings : DeltaEDIN6175Settings
    {
        public DeltaEFordSettings(StandardFascade standardFascade) : base(standardFascade) { }
    }

    public class DeltaESGMSettings : DeltaEDIN6175Settings
    {
        public DeltaESGMSettings(StandardFascade standardFascade) : base(standardFascade) { }
    }

    public class DeltaEJLRSettings : DeltaEDIN6175Settings
    {
        public DeltaEJLRSettings(StandardFascade standardFascade) : base(standardFascade) { }
    }

    public class DeltaESBRSettings : DeltaEDIN6175Settings
    {
        public DeltaESBRSettings(StandardFascade standardFascade) : base(standardFascade) { }
    }

    /// <summary>
    /// dE*94 without sub-methods: the per-angle dE* scheme under the dE*94 method.
    /// </summary>
    public class DeltaEStar94Settings : DeltaEStarSettings
    {
        public DeltaEStar94Settings(StandardFascade standardFascade) : base(standardFascade) { }
    }
}
