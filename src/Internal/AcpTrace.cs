/*
 * Models a spectrum trace whose data comes from two driver attributes, a spectrum and an array of
 * absolute-power spectra, which are read back by position for the current index. Power units come
 * from a driver enum attribute queried in UpdateResults, or, with the shorter constructor, are
 * fixed to the dBm label and never queried. The units string lives in a result-only attribute that
 * is synchronized ahead of the base attributes and reset on Clear. A change in units is pushed to
 * the graph configuration before the base class updates its results.
 */
using NationalInstruments.InstrumentFramework.RFSigAn.Common;
using NationalInstruments.InstrumentFramework.RFSigAn.Converters;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
	/// <summary>
	/// Note this trace doesn't query the absolute power attribute.
	/// Another public API trace which derives from the _absolute power_ and queries the _absolute power_
	/// supports markers and hence the reason for the lateral derivation instead of deriving from
	/// that trace.
	/// </summary>
	internal sealed class AcpTrace : BaseSpectrumPowerTrace, IAcpTrace
	{
		/// <summary>
		/// Null when the second constructor is used; UpdateResults checks for null to skip the
		/// units query.
		/// </summary>
		private readonly IDriverAttribute _powerUnitsAttribute;
		private readonly IStringAttribute _powerUnitsResultAttribute;

		public AcpTrace(
			IDriverAttribute spectrumAttribute,
			IDriverAttribute absolutePowerAttribute,
			IDriverAttribute centerFrequencyAttribute,
			IDriverAttribute referenceLevelAttribute,
			IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
			IDriverAttribute powerUnitsAttribute,
			bool supportsMarker,
			IMarkerCollection markerCollection,
			long associatedMarkerTrace,
			string label,
			string nameForConfigurationExchange) :

			base(centerFrequencyAttribute, referenceLevelAttribute, attributesDeterminingTraceAvailability, supportsMarker, markerCollection, associatedMarkerTrace, label, nameForConfigurationExchange, new List<IDriverAttribute> { spectrumAttribute, absolutePowerAttribute }, null)
		{
			_powerUnitsAttribute = powerUnitsAttribute;
			// Holds the units text that callers read; UpdateResults overwrites it with the
			// driver's units string whenever the two differ.
			_powerUnitsResultAttribute = ResultOnlyAttributeFactory.CreateStringResultAttribute("");
		}

		/// <summary>
		/// Variant without a units attribute, so the units are fixed to the dBm label for the life
		/// of the trace.
		/// </summary>
		public AcpTrace(
			IDriverAttribute spectrumAttribute,
			IDriverAttribute absolutePowerAttribute,
			IDriverAttribute centerFrequencyAttribute,
			IDriverAttribute referenceLevelAttribute,
			IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
			bool supportsMarker,
			IMarkerCollection markerCollection,
			long associatedMarkerTrace,
			string label,
			string nameForConfigurationExchange) :

			base(centerFrequencyAttribute, referenceLevelAttribute, attributesDeterminingTraceAvailability, supportsMarker, markerCollection, associatedMarkerTrace, label, nameForConfigurationExchange, new List<IDriverAttribute> { spectrumAttribute, absolutePowerAttribute }, null)
		{
			_powerUnitsAttribute = null;
			_powerUnitsResultAttribute = ResultOnlyAttributeFactory.CreateStringResultAttribute(NationalInstruments.InstrumentFramework.Resources.Strings.DbmLabel);
		}

		/// <summary>
		/// Index 0 is the spectrum because both constructors list the data attributes as spectrum
		/// first and absolute power second; reordering that list breaks this property and
		/// AbsolutePower.
		/// </summary>
		public Spectrum<float> Spectrum => ((SpectrumAttribute<float>)DataAttributesCollection.CollectAttributesForCurrentIndex(false).ElementAt(0)).CurrentValue;
		public Spectrum<float>[] AbsolutePower
		{
			// Index 1 is the absolute-power attribute, holding one spectrum per array entry.
			get => ((SpectrumArrayAttribute<float>)DataAttributesCollection.CollectAttributesForCurrentIndex(false).ElementAt(1)).CurrentValue;
		}

		public string PowerUnits => _powerUnitsResultAttribute.CurrentValue;

		public override void UpdateResults(IDriverOperations driverOperations, IRepeatedAttributeSourceManager collectionManager)
		{
			if(_powerUnitsAttribute is not null)
			{
				// Refreshes the attribute's current value from the driver so the comparison below
				// sees the latest units.
				_powerUnitsAttribute.Query(driverOperations, null);
				// This cast assumes the units attribute is an EnumAttribute<long>; any
				// other type throws InvalidCastException.
				if (_powerUnitsResultAttribute.CurrentValue != ((EnumAttribute<long>)_powerUnitsAttribute).CurrentValueAsString)
				{
					// Copying and notifying only on a change keeps the graph configuration from
					// being told the same units on every result update.
					_powerUnitsResultAttribute.CurrentValue = ((EnumAttribute<long>)_powerUnitsAttribute).CurrentValueAsString;
					GraphConfiguration.UpdatePowerUnits(_powerUnitsResultAttribute.CurrentValue);
				}
			}

			// Runs for both constructors, whether or not units were queried.
			base.UpdateResults(driverOperations, collectionManager);
		}

		/// <inheritDoc />
		public override ITraceViewModel CreateTraceViewModel(IInstrumentViewModel instrumentViewModel)
		{
			return new AcpTraceViewModel(this, "ACP Trace", instrumentViewModel);
		}

		/// <inheritDoc />
		public override IEnumerable<IDataItem> CollectTraceDataItems(IDataItem parent)
		{
			return CreateSpectrumWaveformDataItem(0, parent, Strings.ACP);
		}

		/// <inheritDoc />
		public override IEnumerable<IAttribute> CollectSynchronizedAttributes()
		{
			// Puts the units attribute first, followed by everything the base class synchronizes.
			var list = new List<IAttribute>
			{
				_powerUnitsResultAttribute
			};
			list.AddRange((base.CollectSynchronizedAttributes()));
			return list;
		}

		/// <inheritDoc />
		public override void Clear()
		{
			// Resets the units before the base class clears its own state.
			_powerUnitsResultAttribute.ResetValueToDefault();
			base.Clear();
		}
	}
}
