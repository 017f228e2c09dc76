namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    ///     A coercion strategy that does not change the input in any way.
    /// </summary>
    public class NoCoercionStrategy : ICoercionStrategy<double>
    {
        /// <summary>
        /// Leaves the array and both bounds untouched, so values outside the range stay as they
        /// are.
        /// </summary>
        public void Coerce(double[] array, double minimum, double maximum)
        {
        }
    }
}
