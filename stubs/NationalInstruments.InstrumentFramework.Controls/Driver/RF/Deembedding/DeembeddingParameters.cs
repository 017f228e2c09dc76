// Stand-in for the host's de-embedding parameters, which the plug-in hands through to the driver.
namespace NationalInstruments.InstrumentFramework.RF.Deembedding
{
    /// <summary>
    /// What the driver needs to load an S-parameter de-embedding table. The plug-in passes it through unread.
    /// </summary>
    public sealed class DeembeddingParameters
    {
    }
}
