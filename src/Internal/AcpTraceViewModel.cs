using System.Collections.Generic;
using System.Windows;
using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;
using NationalInstruments.Controls.Rendering;
using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.InstrumentFramework.RFSigAn.Common;
using NationalInstruments.InstrumentFramework.RFSigAn.Converters;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
	/// <summary>
	/// This class represents the ACP trace and its associated plot along with the view
	/// model for the underlying trace.
	/// </summary>
	internal sealed class AcpTraceViewModel : BaseSpectrumTraceViewModel, IAcpTraceViewModel
	{
		private const string PlotVisualSpecifierTag = "PlotVisualSpecifier";
		private static readonly ResourceDictionary _rFSigAnResourceDictionary = RFSigAnResources.GetReference();
		private static readonly float _annotationOpacity = _rFSigAnResourceDictionary.Get<float>("AnnotationOpacity");
		private string _powerUnits = null;
		private int _previousTraceLength = 0;

		public AcpTraceViewModel(IAcpTrace trace, string label, IInstrumentViewModel instrumentViewModel)
			: base(trace, label, instrumentViewModel)
		{
			AcpTrace = trace;
			// Plot 0 is the spectrum line; area plots for the individual channel powers are
			// appended after it by UpdatePlots.
			PlotViewModels = new NotifyingCollection<IPlotViewModel>
			{
				PlotFactory.CreateLinePlotViewModel(TraceColor, 1)
			};
			UpdateData();
		}

		public string PowerUnits
		{
			get => _powerUnits;
			private set
			{
				if (_powerUnits != value)
				{
					_powerUnits = value;
					YAxisLabel = PowerUnits;
				}
			}
		}

		private IAcpTrace AcpTrace { get; set; }

		/// <summary>
		/// Update the graph with results from the driver.
		/// </summary>
		public override void UpdateData()
		{
			//This can happen for the first time when there is no driver data to update as its just
			//resized.
			if (null == AcpTrace.Spectrum)
			{
				return;
			}

			PowerUnits = AcpTrace.PowerUnits;

			// Span equals sample count times bin width. For example, 1001 samples at 10 kHz give
			// 10.01 MHz.
			var totalSpanHz = AcpTrace.Spectrum.SampleCount * AcpTrace.Spectrum.FrequencyIncrement;

			// The spectrum comes first, then each channel power, matching the plot order set in
			// the constructor.
			var allSpectra = new List<Spectrum<float>>
			{
				AcpTrace.Spectrum
			};
			allSpectra.AddRange(AcpTrace.AbsolutePower);

			UpdatePlots(AcpTrace.AbsolutePower);

			UpdateData(allSpectra.ToArray(), totalSpanHz);
			UpdateCursors();
		}

		private void UpdatePlots(Spectrum<float>[] absolutePowers)
		{
			bool forceInvalidateVisual = false;

			// Fill colors are reapplied only when the number of channels changes. Area plots are
			// never removed, so extra plots remain after the count shrinks.
			if (_previousTraceLength != absolutePowers.Length)
			{
				forceInvalidateVisual = true;
				_previousTraceLength = absolutePowers.Length;
			}

			for (var i = 0; i < absolutePowers.Length; i++)
			{
				var visualSpecifier = 0;

				// The visual specifier picks the color. Without one, the color at index 0 is used.
				if (absolutePowers[i].ExtendedProperties.Contains(PlotVisualSpecifierTag))
				{
					visualSpecifier = (int)absolutePowers[i].ExtendedProperties[PlotVisualSpecifierTag];
				}

				//[0] is the actual spectrum line, rest of them are for the indivdiual powers.
				if (i < PlotViewModels.Count - 1)
				{
					if (forceInvalidateVisual)
					{
						PlotViewModels[i + 1].PlotRenderer.SetCurrentValue(AreaPlotRenderer.FillProperty, PlotColorSelector.GetPlotSolidColorBrushWithAnnotationOpacityAt(visualSpecifier, _annotationOpacity));
					}
				}
				else
				{
					PlotViewModels.Add(PlotFactory.CreateAreaPlotViewModel(PlotColorSelector.GetPlotSolidColorBrushWithAnnotationOpacityAt(visualSpecifier, _annotationOpacity)));
				}
			}
		}
	}
}
