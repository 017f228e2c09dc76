namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// One entry of a trace's plot visibility list: a plot the user can show or hide.
    /// </summary>
    public interface IPlotVisibilityItemViewModel
    {
        /// <summary>
        /// Gets the name shown for the plot.
        /// </summary>
        string Alias { get; }

        /// <summary>
        /// Gets the name of the plot.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets whether the plot can be shown at present.
        /// </summary>
        bool IsPlotItemVisible { get; }

        /// <summary>
        /// Gets the color of the plot as text, for example "#FFFFD700".
        /// </summary>
        string PlotColor { get; }

        /// <summary>
        /// Gets the label of the group the plot is listed under.
        /// </summary>
        string PlotVisibilityGroupLabel { get; }

        /// <summary>
        /// Gets whether the entry can be changed in the list.
        /// </summary>
        bool EnabledInPlotVisibilityList { get; }

        /// <summary>
        /// Gets how the plot is drawn.
        /// </summary>
        PlotType PlotType { get; }

        /// <summary>
        /// Gets the switch that shows or hides the plot.
        /// </summary>
        IBooleanViewModelAttribute PlotVisible { get; }

        /// <summary>
        /// Tells whether this entry stands for the given plot specification.
        /// </summary>
        /// <param name="plotSpecification">The plot specification to look for.</param>
        bool Contains(IPlotSpecification plotSpecification);
    }
}
