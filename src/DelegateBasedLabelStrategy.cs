/*
 * Supplies a label computed on demand by calling the stored delegate.
 */
using System;

namespace NationalInstruments.InstrumentFramework.RFSigAn;

public class DelegateBasedLabelStrategy : ILabelStrategy
{
    private readonly Func<string> _getUnitLabelDelegate;

    public DelegateBasedLabelStrategy(Func<string> unitLabelDelegate)
    {
        _getUnitLabelDelegate = unitLabelDelegate;
    }

    public string GetLabel()
    {
        // The delegate runs on every call, so successive labels can differ.
        return _getUnitLabelDelegate.Invoke();
    }
}
