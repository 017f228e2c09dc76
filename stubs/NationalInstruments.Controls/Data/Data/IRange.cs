// Stand-in for the host controls' untyped range.
namespace NationalInstruments.Controls.Data
{
    /// <summary>
    /// A range of values of any type.
    /// </summary>
    public interface IRange
    {
    }
}
