/*
 * Collects y-axis and x-axis view-model attributes during a bracketed adding phase and, when that
 * phase ends, turns them into a popup view exposed as GraphConfigurationView. Callers must call
 * BeginAddAttributes, add attributes, then dispose the returned handle; adding outside that window
 * throws, and reading the view inside it throws. Each change action is registered on the action
 * list passed to the constructor. Building a popup disposes any earlier view-model action list and
 * creates one over the collected attributes, and FinalizeViewModel disposes that one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using NationalInstruments.Core;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal;

/// <summary>
/// This is an internal implementation for the IGraphConfigurationViewModel interface.
/// Builds the axis configuration popup from the attributes added between BeginAddAttributes and its disposal.
/// </summary>
internal sealed class GraphConfigurationViewModel : BaseViewModel, IGraphConfigurationViewModel, IFinalizeViewModelObserver
{
    /// <summary>
    /// Shared by all instances; popup styles, button styles and the default control width are
    /// looked up here by key.
    /// </summary>
    private static readonly ResourceDictionary _rFSigAnResources = new RFSigAnResources();
    private static readonly Style _graphConfigurationPopupStyle = (Style)_rFSigAnResources["GraphConfigurationPopupStyle"];
    private readonly IInstrumentViewModel _instrumentViewModel;
    private readonly IModelAttributeActionList _additionalAttributeActionList;
    /// <summary>
    /// The axis lists are never cleared, so attributes added in a later adding phase are appended,
    /// and the next popup shows the earlier ones as well.
    /// </summary>
    private readonly IList<IViewModelAttribute> _yAxisViewModelAttributes;
    private readonly IList<IViewModelAttribute> _xAxisViewModelAttributes;
    /// <summary>
    /// Action list for the current popup's attributes; ClearViewModelActionLists disposes it and
    /// sets it to null.
    /// </summary>
    private IDisposable _viewModelActionLists;
    /// <summary>
    /// True from BeginAddAttributes until its handle is disposed; it guards both the add methods
    /// and the view getter.
    /// </summary>
    private bool _inAddAttributes;
    private FrameworkElement _graphConfigurationView;
    /// <summary>
    /// Buttons made by AddYAxisButtonAttribute, placed ahead of the y-axis attributes in the popup.
    /// </summary>
    private readonly List<FrameworkElement> _yAxisCustomVisuals;
    
    /// <summary>
    /// A null graphConfiguration skips registration; otherwise the shared action list is registered
    /// with it for this instrument view model.
    /// </summary>
    public GraphConfigurationViewModel(IGraphConfiguration graphConfiguration, IInstrumentViewModel instrumentViewModel, IModelAttributeActionList actionList, IXAxisChangeObserver xAxisChangeObserver)
    {
        _instrumentViewModel = instrumentViewModel;
        _yAxisViewModelAttributes = new List<IViewModelAttribute>();
        _xAxisViewModelAttributes = new List<IViewModelAttribute>();
        _yAxisCustomVisuals = new List<FrameworkElement>();
        _additionalAttributeActionList = actionList;
        XAxisChangeObserver = xAxisChangeObserver;
        graphConfiguration?.RegisterAttributeActionList(instrumentViewModel, actionList);
    }

    public IXAxisChangeObserver XAxisChangeObserver { get; }

    public FrameworkElement GraphConfigurationView
    {
        get
        {
            if (_inAddAttributes)
            {
                throw new InvalidStateException("Cannot retrieve GraphConfigurationView while adding attributes");
            }

            return _graphConfigurationView;
        }

        private set
        {
            // Only a different instance raises PropertyChanged, so setting the same view again
            // raises nothing.
            if (value != _graphConfigurationView)
            {
                _graphConfigurationView = value;
                NotifyPropertyChanged(nameof(GraphConfigurationView));
            }
        }
    }
    
    public void FinalizeViewModel()
    {
        // A second call does nothing, because the handle is set to null after disposal.
        ClearViewModelActionLists();
    }
    
    /// <summary>
    /// Adds a new IDoubleAttribute to the popup with control format type as NumericTextBoxInteractionModes.AdjustingTextBox
    /// </summary>
    /// <param name="attribute">IDoubleAttribute</param>
    /// <param name="changeAction">uses this action to call the requested method</param>
    /// <param name="controlName">Used as control display name</param>
    public void AddYAxisAttribute(IDoubleAttribute attribute, Action changeAction, string controlName)
    {
        ThrowIfNotInAddAttributes();
        _yAxisViewModelAttributes.Add(attribute.CreateDoubleViewModelAttribute(
            _instrumentViewModel.Instrument,
            null,
            controlName,
            NationalInstruments.Controls.NumericTextBoxInteractionModes.AdjustingTextBox));
        // A null changeAction still adds the control; only the callback registration is skipped.
        if (changeAction != null)
        {
            _additionalAttributeActionList.Add(attribute, changeAction);
        }
    }

    /// <summary>
    /// Adds a new IBooleanAttribute as Shell.Button to the popup.
    /// </summary>
    /// <param name="attribute">IBooleanAttribute</param>
    /// <param name="changeAction">uses this action to call the requested method</param>
    /// <param name="controlName">Used as control display name and as the button content</param>
    public void AddYAxisButtonAttribute(IBooleanAttribute attribute, Action changeAction, string controlName)
    {
        ThrowIfNotInAddAttributes();
        if (changeAction != null)
        {
            _additionalAttributeActionList.Add(attribute, changeAction);
        }

        // This view-model attribute is not added to _yAxisViewModelAttributes; only the click
        // handler holds it, so it gets no row of its own and is not in the action list built for
        // the popup.
        var viewModelAttribute = attribute.CreateBooleanViewModelAttribute(
            _instrumentViewModel.Instrument,
            null,
            controlName,
            BooleanControlType.Button);
        var autoScaleButton = new NationalInstruments.Controls.Shell.ShellButton
        {
            Content = controlName,
            Style = (Style)_rFSigAnResources["GraphConfigurationAutoScaleButtonStyle"]
        };
        // Each click sets the attribute to true; nothing here sets it back to false.
        autoScaleButton.Click += (sender, e) => { viewModelAttribute.CurrentValue = true; };
        _yAxisCustomVisuals.Add(autoScaleButton);
    }
    
    /// <summary>
    /// Adds a new IBooleanAttribute to the popup with control type as BooleanControlType.Button
    /// </summary>
    /// <param name="attribute">IBooleanAttribute</param>
    /// <param name="changeAction">uses this action to call the requested method</param>
    /// <param name="controlName">Display name of the control</param>
    public void AddYAxisAttribute(IBooleanAttribute attribute, Action changeAction, string controlName)
    {
        ThrowIfNotInAddAttributes();
        
        _yAxisViewModelAttributes.Add(attribute.CreateBooleanViewModelAttribute(
            _instrumentViewModel.Instrument,
            null,
            controlName,
            BooleanControlType.Button));
        if (changeAction != null)
        {
            _additionalAttributeActionList.Add(attribute, changeAction);
        }
    }

    /// <summary>
    /// Starts the process of adding attributes to the configuration popup.
    /// </summary>
    /// <returns>IDisposable</returns>
    public IDisposable BeginAddAttributes()
    {
        // The width resource is unboxed as double?, so it has to be stored as a double or the cast
        // throws.
        return BeginAddAttributes((double?) _rFSigAnResources["DefaultNumericPopupControlWidth"]);
    }

    /// <summary>
    /// Starts the process of adding attributes to the configuration popup.
    /// </summary>
    /// <param name="controlWidth">Width of the control.</param>
    public IDisposable BeginAddAttributes(double? controlWidth)
    {
        // A plain flag, so with nested calls, disposing any one handle ends the adding phase for
        // all of them.
        _inAddAttributes = true;
        return new DisposeAction(() =>
        {
            // A view is built only when an axis has attributes; custom y-axis buttons on their own
            // leave the previous view, or null, in place.
            if (_yAxisViewModelAttributes.Any() || _xAxisViewModelAttributes.Any())
            {
                GraphConfigurationView = new CustomPopupView(CreateAxisConfigurationPopupViewModel(controlWidth));
            }

            _inAddAttributes = false;
        });
    }

    /// <summary>
    /// Creates a new XAxis model attributes for initializing new IViewModelAttribute. This attribute and action change are added to view.
    /// </summary>
    /// <param name="xAxisGraphConfiguration">Contains an X-Axis Graph Configuration</param>
    public void CreateXAxisViewModelAttributes(IXAxisGraphConfiguration xAxisGraphConfiguration)
    {
        // A null configuration adds nothing; a spectrum configuration also gets its frequency-type
        // control, placed before auto scale, minimum and maximum.
        if (xAxisGraphConfiguration != null)
        {
            if (xAxisGraphConfiguration is ISpectrumXAxisGraphBehavior spectrumXAxisGraphBehavior)
            {
                var xAxisType = spectrumXAxisGraphBehavior.CreateXAxisFreqTypeAttributeViewModelAttribute(_instrumentViewModel);
                AddXAxisViewModelAttributes(xAxisType, XAxisChangeObserver.OnXAxisTypeChange);
            }

            AddXAxisViewModelAttributes(xAxisGraphConfiguration.CreateXAxisAutoScaleAttributeViewModelAttribute(_instrumentViewModel), XAxisChangeObserver.OnXAxisAutoScaleChange);
            // Minimum and maximum share one change callback.
            AddXAxisViewModelAttributes(xAxisGraphConfiguration.CreateXAxisMinimumAttributeViewModelAttribute(_instrumentViewModel), XAxisChangeObserver.OnXAxisMinMaxAttributeChange);
            AddXAxisViewModelAttributes(xAxisGraphConfiguration.CreateXAxisMaximumAttributeViewModelAttribute(_instrumentViewModel), XAxisChangeObserver.OnXAxisMinMaxAttributeChange);
        }
    }

    /// <summary>
    /// The change action is registered against the first model attribute behind the view-model
    /// attribute only; First throws if there is none.
    /// </summary>
    private void AddXAxisViewModelAttributes(IViewModelAttribute viewModelAttribute, Action changeAction)
    {
        ThrowIfNotInAddAttributes();

        _xAxisViewModelAttributes.Add(viewModelAttribute);
        if (changeAction != null)
        {
            _additionalAttributeActionList.Add(viewModelAttribute.GetModelAttributes().First(), changeAction);
        }
    }
    
    private CustomPopupViewModel CreateAxisConfigurationPopupViewModel(double? controlWidth)
    {
        // The previous list is disposed first so that only the list for the newest popup stays
        // live.
        ClearViewModelActionLists();
        var group = ViewModelAttributeFactory.CreateGroupViewModelAttribute(
            string.Empty,
            false,
            false,
            null,
            new HelpSource());
        // One action list spans both axes' attributes, y-axis first.
        CreateViewModelActionLists(_yAxisViewModelAttributes.Concat(_xAxisViewModelAttributes));
        var builder = new TierTwoViewModelAttributeBuilder(_instrumentViewModel.Instrument);
        // This order sets the popup layout: the Y-axis group comes before the X-axis group.
        BuildYAxisViewModelAttributes(builder);
        BuildXAxisViewModelAttributes(builder);
        group.Children = builder.ViewModelAttributes;
        // The popup gets one top-level group that holds all of the builder's items, and an empty
        // set of extra visuals.
        return new CustomPopupViewModel(group.ToEnumerable(),
            (Style)_rFSigAnResources["AxisSettingsButtonStyle"],
            Enumerable.Empty<FrameworkElement>(),
            controlWidth,
            _graphConfigurationPopupStyle);
    }

    private void BuildXAxisViewModelAttributes(TierTwoViewModelAttributeBuilder builder)
    {
        // No X-axis header is added when there are no x-axis attributes.
        if (!_xAxisViewModelAttributes.Any())
        {
            return;
        }
                
        // The group handle stays open until the method returns, so every item below is added while
        // it is open.
        using var xAxisGroup = builder.AddGroup(NationalInstruments.InstrumentFramework.RFSigAn.Resources.Strings.XAxisHeader);
        foreach (var viewModelAttribute in _xAxisViewModelAttributes)
        {
            builder.AddItem(viewModelAttribute);
        }
    }

    private void BuildYAxisViewModelAttributes(TierTwoViewModelAttributeBuilder builder)
    {
        // The Y-axis header appears when there is either a custom button or an attribute.
        if (!_yAxisCustomVisuals.Any() && !_yAxisViewModelAttributes.Any())
        {
            return;
        }

        using var group = builder.AddGroup(NationalInstruments.InstrumentFramework.RFSigAn.Resources.Strings.YAxisHeader);
        foreach (var visual in _yAxisCustomVisuals)
        {
            builder.AddCustomItem(visual);
        }
        foreach (var viewModelAttribute in _yAxisViewModelAttributes)
        {
            builder.AddItem(viewModelAttribute);
        }
    }

    private void CreateViewModelActionLists(IEnumerable<IViewModelAttribute> viewModelAttributes)
    {
        // Overwrites the field without disposing it, which is why
        // CreateAxisConfigurationPopupViewModel clears the old handle before calling this.
        _viewModelActionLists = _instrumentViewModel.CreateDisposableViewModelActionList(viewModelAttributes);
    }

    private void ClearViewModelActionLists()
    {
        if (_viewModelActionLists != null)
        {
            _viewModelActionLists.Dispose();
            _viewModelActionLists = null;
        }
    }

    private void ThrowIfNotInAddAttributes()
    {
        if (!_inAddAttributes)
        {
            throw new InvalidStateException("Call BeginAddAttributes before adding new attributes");
        }
    }
}
