/*
 * A hexadecimal formatter that puts "0x " before each formatted value and strips that prefix
 * before parsing.
 */
using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class HexadecimalValueFormatter : RadixValueFormatter
    {
        const string HexadecimalPrefixWithSpace = "0x ";

        public HexadecimalValueFormatter() : base(RadixBase.Hexadecimal)
        {
        }

        public override TData Parse<TData>(string value, ValuePresenterArgs args)
        {
            // Every occurrence of the prefix, space included, is removed: "0x FF" becomes "FF",
            // but "0xFF" reaches the base parser unchanged.
            var valueWithoutPrefix = value.Replace(HexadecimalPrefixWithSpace, string.Empty);
            return base.Parse<TData>(valueWithoutPrefix, args);
        }

        protected override string FormatCore<TData>(TData value, ValuePresenterArgs args)
        {
            var formattedData = base.FormatCore(value, args);
            // The base formatter's text gets the prefix, giving for example "0x FF".
            return HexadecimalPrefixWithSpace + formattedData;
        }
    }
}
