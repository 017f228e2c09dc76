using System;
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.RFSigAn.Converters;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// This class provides a view model for cursor to handle value changes and communicate
    /// with the hardware.
    /// </summary>
    internal sealed class CursorViewModel : BaseViewModel, ICursorViewModel
    {
        /// <summary>
        /// Holds the last position read from or written to the markers; it is returned when reading
        /// the markers fails.
        /// </summary>
        private IList<Double> _cursorValue;
        private readonly IInstrumentViewModel _instrumentViewModel;
        private readonly Int32 _index;
        private readonly ITrace _parentTrace;
        private Boolean _offScreen = false;

        /// <summary>
        /// Constructs CursorViewModel
        /// </summary>
        public CursorViewModel()
        {
        }

        /// <summary>
        /// Constructs CursorViewModel
        /// </summary>
        /// <param name="trace">The trace that defines this cursor.</param>
        /// <param name="associatedMarkerIndex">Associated marker index.</param>
        /// <param name="instrumentViewModel">Instrument view model.</param>
        public CursorViewModel(ITrace trace, Int32 associatedMarkerIndex, IInstrumentViewModel instrumentViewModel)
        {
            _parentTrace = trace;
            _index = associatedMarkerIndex;
            _instrumentViewModel = instrumentViewModel;
            // The name is taken once at construction and is not refreshed if the marker is
            // renamed.
            CursorName = _parentTrace.MarkerCollection.GetMarkerName(_index);
        }

        /// <summary>
        /// Value of Cursor to set corresponding Marker location value
        /// </summary>
        public IList<Double> CursorValue
        {
            get
            {
                try
                {
                    // Each read queries the marker collection so the cursor follows marker moves
                    // made elsewhere; on failure the last known value is kept, which can be null
                    // if no read ever succeeded.
                    _cursorValue = new[] { _parentTrace.MarkerCollection.GetAbsoluteXLocation(_index), _parentTrace.MarkerCollection.GetAbsoluteYLocation(_index) };
                }
                catch
                {
                    return _cursorValue;
                }
                return _cursorValue;
            }
            set
            {
                // Writes equal to the cached value are ignored, which stops a hardware write and
                // change notification looping back from the binding.
                if (_cursorValue == null || !_cursorValue.SequenceEqual(value))
                {
                    _cursorValue = value;
                    // The hardware update is queued before listeners are notified, so readers may
                    // see the old marker location until it runs.
                    UpdateMarkerValue(value);
                    NotifyPropertyChanged(nameof(CursorValue));
                }
            }
        }

        /// <summary>
        /// Gets the cursor name associated with this cursor view model.
        /// </summary>
        public String CursorName { get; private set; }

        /// <summary>
        /// Gets whether this cursor view model is the active marker for its parent trace.
        /// </summary>
        public Boolean IsActiveMarker => _parentTrace.MarkerIndexAttribute.CurrentValue == _index;

        /// <summary>
        /// Gets/Sets whether this cursor view model position is out of screen.
        /// </summary>
        public Boolean IsOffScreen
        {
            get
            {
                return _offScreen;
            }
            set
            {
                if (_offScreen != value)
                {
                    _offScreen = value;
                    NotifyPropertyChanged(nameof(IsOffScreen));
                }
            }
        }

        /// <summary>
        /// Checks the marker type and return that type.
        /// </summary>
        public Boolean IsFixedMarker
        {
            get
            {
                // Only fixed XY markers take a user-set Y; other markers get Y from the trace.
                if (_parentTrace.MarkerCollection.GetTypeAttributeForCurrentIndex(_index).CurrentValue == (long)MarkerType.FixedXYMarker)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Set this cursor as active marker.
        /// </summary>
        public void SetAsActiveMarker()
        {
            if (!IsActiveMarker)
            {
                var updateAction = new UpdateAction(() =>
                {
                    // The batched synchronous update is meant to apply the active index before the
                    // asynchronous location update queued by UpdateMarkerValue.
                    _parentTrace.MarkerIndexAttribute.CurrentValue = _index;
                }, UpdateBehavior.SynchronousUpdateBatched);
                _instrumentViewModel.Instrument.UpdateHardwareWithAction(updateAction);
            }
        }

        /// <summary>
        /// Updates X and Y locations of Marker in Hardware.
        /// </summary>
        /// <param name="cursorValue">X and Y values of cursor.</param>
        private void UpdateMarkerValue(IList<Double> cursorValue)
        {
            // The parameterless constructor leaves the instrument null, so such cursors never
            // write to hardware.
            if (_instrumentViewModel != null)
            {
                SetAsActiveMarker();
                var updateAction = new UpdateAction(() =>
                {
                    var markerIndex = _parentTrace.MarkerIndexAttribute.CurrentValue;
                    // Coercion uses the active marker index, which equals _index after
                    // SetAsActiveMarker, while the write targets _index directly.
                    var xLocation = _parentTrace.MarkerCollection.GetXLocationToConfigure(markerIndex, cursorValue[0]);
                    _parentTrace.MarkerCollection.GetXLocationAttributeForCurrentIndex(_index).CurrentValue = xLocation;

                    if (_parentTrace.MarkerCollection.GetTypeAttributeForCurrentIndex(markerIndex).CurrentValue == (long)MarkerType.FixedXYMarker)
                    {
                        // cursorValue must hold at least two entries for fixed markers; only X is
                        // used otherwise.
                        var yLocation = _parentTrace.MarkerCollection.GetYLocationToConfigure(markerIndex, cursorValue[1]);
                        _parentTrace.MarkerCollection.GetYLocationAttributeForCurrentIndex(_index).CurrentValue = yLocation;
                    }
                }, UpdateBehavior.AsynchronousUpdate);
                _instrumentViewModel.Instrument.UpdateHardwareWithAction(updateAction);
            }
        }
    }
}
