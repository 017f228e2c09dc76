/*
 * Adds or removes access modifiers and availability modifier flags on sets of attributes, and
 * recomputes an attribute's availability from its flags. Adding a flag already set, or removing
 * one not set, returns without recomputing.
 */
namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
	public static class AttributeInternalUtility
	{
		internal static void AddOrRemoveAccessModifiers(System.Collections.Generic.IEnumerable<NationalInstruments.InstrumentFramework.IAttribute> attributes, AttributeAccessModifier modifier, bool addModifier)
		{
			if (addModifier)
			{
				foreach (NationalInstruments.InstrumentFramework.IAttribute attribute in attributes)
				{
					attribute.AddAccessModifier(modifier);
				}
			}
			else
			{
				foreach (NationalInstruments.InstrumentFramework.IAttribute attribute in attributes)
				{
					attribute.RemoveAccessModifier(modifier);
				}
			}
		}

		internal static void AddOrRemoveAvailabilityModifiers(this System.Collections.Generic.IEnumerable<IAttribute> attributes, AvailabilityModifierFlags modifier, bool addModifier)
		{
			if (addModifier)
			{
				foreach (IAttribute attribute in attributes)
				{
					attribute.AddAvailabilityModifierFlag(modifier);
				}
			}
			else
			{
				foreach (IAttribute attribute in attributes)
				{
					attribute.RemoveAvailabilityModifierFlag(modifier);
				}
			}
		}

		internal static void AddAvailabilityModifierFlag(IAttributeInternal attribute, AvailabilityModifierFlags flag)
		{
			if (attribute.AvailabilityModifierFlag.HasFlag(flag))
			{
				return;
			}

			attribute.AvailabilityModifierFlag |= flag;
			UpdateAvailability(attribute);
		}

		internal static void RemoveAvailabilityModifierFlag(IAttributeInternal attribute, AvailabilityModifierFlags flag)
		{
			if (!attribute.AvailabilityModifierFlag.HasFlag(flag))
			{
				return;
			}

			// XOR clears the flag here only because the guard above proved it set; on an unset
			// flag XOR would set it instead.
			attribute.AvailabilityModifierFlag ^= flag;
			UpdateAvailability(attribute);
		}

		private static void UpdateAvailability(IAttributeInternal attribute)
		{
			// The attribute is unavailable when UnavailableAlways is set, or when MonitorMode is
			// set and it is not available in monitor mode. For example, flags of MonitorMode alone
			// with monitor-mode availability true mark it available.
			if ((attribute.AvailabilityModifierFlag.HasFlag(AvailabilityModifierFlags.MonitorMode) && !attribute.AvailableInMonitorMode) || attribute.AvailabilityModifierFlag.HasFlag(AvailabilityModifierFlags.UnavailableAlways))
			{
				attribute.MarkNotAvailable();
			}
			else
			{
				attribute.MarkAvailable();
			}
		}
	}
}
