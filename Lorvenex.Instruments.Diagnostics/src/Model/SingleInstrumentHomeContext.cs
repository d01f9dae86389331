/*
 * Holds the settings for the single-instrument home page, including whether and with which
 * credentials the local provider starts, and which instrument families it accepts.
 */
using System.Collections.Generic;

namespace Lorvenex.Instruments.Diagnostics.Model;

public class SingleInstrumentHomeContext
{
    public string Header { get; set; }

    public bool StartLocalProvider { get; set; } = true;

    public SingleInstrumentHomeContext()
    {
        this.Header = "Diagnostics";
        // An empty list means no family filter, so every entry is accepted.
        this.InstrumentFamilies = new List<int>();
    }

    public List<int> InstrumentFamilies
    {
        get;
        set;
    }

    public string LocalProviderUser
    {
        get;
        set;
    }

    public string LocalProviderPassword
    {
        get;
        set;
    }
}
