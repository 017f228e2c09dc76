/*
 * Extends the public instrument view model with internal access to the instrument and its memento.
 * It also adds run-mode switching, preset, and registration and removal of execute-status
 * observers. Loading an S-parameter external attenuation table from an .s2p file takes
 * de-embedding parameters.
 */
using System.ComponentModel;
using NationalInstruments.InstrumentFramework.Controls.Menu;
using NationalInstruments.InstrumentFramework.RF.Deembedding;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal interface IInstrumentViewModelInternal : IInstrumentPanelsInstrumentViewModel, IInstrumentViewModel, INotifyPropertyChanged, IViewModelAttributeActionAggregator, IContextMenuDataProvider, IDynamicMenuDataProvider
    {
        IInstrumentMemento InstrumentMemento { get; }

        IRFAnalyzerInstrument Instrument { get; }

        void ChangeRunMode(RunMode runMode);

        void Preset();

        void AddExecuteStatusObserver(IExecuteStatusObserver observer);

        void RemoveExecuteStatusObserver(IExecuteStatusObserver observer);

        void LoadSParameterExternalAttenuationTableFromS2pFile(DeembeddingParameters deembeddingParameters);
    }
}
