/*
 * Carries the outcome of an instrument discovery: a result type plus an access code that only a
 * success may have. The enum's extra names are aliases, so Canceled and NotPermanentlyRejected,
 * for example, both equal UserCanceled.
 */
using System;
using System.Runtime.CompilerServices;

namespace Lorvenex.Instruments;

public enum InstrumentDiscoveryResultType
{
    Success,
    NotFound,
    Timeout,
    AccessDenied,
    UserCanceled,
    Successful = Success,
    DeviceNotFound = NotFound,
    RejectedOnFirstRequest = AccessDenied,
    NotPermanentlyRejected = UserCanceled,
    Canceled = UserCanceled
}

public record InstrumentDiscoveryResult
{
    /// <summary>
    /// Both public constructors funnel here. Success needs a non-empty code and every other type
    /// needs null or empty, so new InstrumentDiscoveryResult("") throws, as does a Timeout paired
    /// with a code.
    /// </summary>
    private InstrumentDiscoveryResult(string accessCode, InstrumentDiscoveryResultType result)
    {
        if (result == InstrumentDiscoveryResultType.Success && string.IsNullOrEmpty(accessCode))
        {
            throw new ArgumentOutOfRangeException(nameof(accessCode), "The access code needs to be non zero or empty for a success type.");
        }
        
        if (result != InstrumentDiscoveryResultType.Success && !string.IsNullOrEmpty(accessCode))
        {
            throw new ArgumentOutOfRangeException(nameof(accessCode), "The access code needs to be zero or empty for an non-success type.");
        }

        Result = result;
        AccessCode = accessCode;
    }

    public InstrumentDiscoveryResult(string accessCode) : this(accessCode, InstrumentDiscoveryResultType.Success)
    {
    }

    public InstrumentDiscoveryResult(InstrumentDiscoveryResultType result) : this(null, result)
    {
    }

    public InstrumentDiscoveryResultType Result { get; init; }

    public string AccessCode { get; init; }

    public void Deconstruct(out string accessCode, out InstrumentDiscoveryResultType result)
    {
        accessCode = AccessCode;
        result = Result;
    }
}
