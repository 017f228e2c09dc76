// Stand-in for the host framework's update behavior flags of attributes and update actions.
using System;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Says when and how an attribute change or an update action reaches the hardware.
    /// </summary>
    [Flags]
    public enum UpdateBehavior : long
    {
        /// <summary>No special behavior.</summary>
        Default = 0,

        /// <summary>Applied at once.</summary>
        Immediate = 1L << 0,

        /// <summary>Applied at once while the task is not running.</summary>
        ImmediateWhenTaskNotRunning = 1L << 1,

        /// <summary>Applied at once, one attribute at a time.</summary>
        SingleAttributeImmediately = 1L << 2,

        /// <summary>Applied at once by the update.</summary>
        UpdateImmediately = 1L << 3,

        /// <summary>Applied while the instrument runs.</summary>
        UpdateWhenRunning = 1L << 4,

        /// <summary>Applied while running, without attribute changes.</summary>
        UpdateWhenRunningExcludeAttributeChanges = 1L << 5,

        /// <summary>Applied when the value changes.</summary>
        UpdateOnValueChanged = 1L << 6,

        /// <summary>Applied on commit.</summary>
        Commit = 1L << 7,

        /// <summary>Applied later.</summary>
        Deferred = 1L << 8,

        /// <summary>Applied in the background.</summary>
        AsynchronousUpdate = 1L << 9,

        /// <summary>Applied synchronously only.</summary>
        OnlySynchronous = 1L << 10,

        /// <summary>Synchronous updates applied in one batch.</summary>
        SynchronousUpdateBatched = 1L << 11,

        /// <summary>Applied synchronously or asynchronously.</summary>
        Either = 1L << 12,

        /// <summary>The update is an action.</summary>
        Action = 1L << 13,

        /// <summary>The view is refreshed.</summary>
        RefreshView = 1L << 14,

        /// <summary>The update aborts the running task.</summary>
        Abort = 1L << 15,

        /// <summary>The attribute is always updated.</summary>
        AlwaysUpdate = 1L << 16,

        /// <summary>All model updates are applied to the hardware.</summary>
        ApplyAllUpdatesInModelToHw = 1L << 17,

        /// <summary>All model updates are applied to the hardware, then the task resumes.</summary>
        ApplyAllUpdatesInModelToHwAndResume = 1L << 18,

        /// <summary>All model updates are applied to the hardware, then the task stops.</summary>
        ApplyAllUpdatesInModelToHwAndStop = 1L << 19,

        /// <summary>Can be applied without a finalize step.</summary>
        CanUpdateWithoutFinalize = 1L << 20,

        /// <summary>Applied by a custom update.</summary>
        CustomUpdate = 1L << 21,

        /// <summary>Not synchronized with the hardware.</summary>
        DoNotSynchronize = 1L << 22,

        /// <summary>The change invalidates the measurement.</summary>
        InvalidatesMeasurement = 1L << 23,

        /// <summary>The hardware marks the control dirty.</summary>
        MarkControlDirtyByHardware = 1L << 24,

        /// <summary>Applied on a mode change.</summary>
        ModeChange = 1L << 25,

        /// <summary>Applied when the session closes.</summary>
        OnSessionClosing = 1L << 26,

        /// <summary>Applied when the session opens.</summary>
        OnSessionOpen = 1L << 27,

        /// <summary>Only the driver marks the item clean.</summary>
        OnlyMarkItemCleanByDriver = 1L << 28,

        /// <summary>Applied when preferences change.</summary>
        PreferencesChanged = 1L << 29,

        /// <summary>The driver is reinitialized when needed.</summary>
        ReinitializeIfNeeded = 1L << 30,

        /// <summary>Attributes are reset into a valid state.</summary>
        ResetAttributesInValidState = 1L << 31,

        /// <summary>The reference is reset.</summary>
        ResetReference = 1L << 32,

        /// <summary>Applied in software only.</summary>
        SoftwareOnly = 1L << 33,

        /// <summary>The change comes from a source.</summary>
        Source = 1L << 34,

        /// <summary>Applied at the start of a measurement.</summary>
        StartOfMeasurement = 1L << 35,

        /// <summary>The execution is synchronized.</summary>
        SynchronizeExecution = 1L << 36,

        /// <summary>The second update model behavior.</summary>
        UML2 = 1L << 37,

        /// <summary>Applied on a user request.</summary>
        UserRequest = 1L << 38,

        /// <summary>Applied when observed.</summary>
        WhenObserved = 1L << 39,
    }
}
