// Stand-in for the host's attribute that chooses a custom bitfile for a device model.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RF.Attributes
{
    /// <summary>
    /// Chooses a custom bitfile for a device model. The choices are the files of the bitfile folder whose name
    /// contains the model name, and the empty choice, which means the device's own bitfile; the empty choice is
    /// the default.
    /// </summary>
    public class BitfileAttribute : EnumAttribute<string>
    {
        /// <summary>
        /// Creates the attribute with the bitfiles for <paramref name="model"/> found in <paramref name="bitfileFolder"/>.
        /// </summary>
        public BitfileAttribute(string bitfileFolder, string model)
            : base(AttributeAccessBehavior.AlwaysReadWrite, UpdateBehavior.Default, new HelpSource(), FindBitfiles(bitfileFolder, model), string.Empty)
        {
        }

        private static IDictionary<string, string> FindBitfiles(string bitfileFolder, string model)
        {
            var bitfiles = new Dictionary<string, string> { { string.Empty, string.Empty } };
            if (string.IsNullOrEmpty(bitfileFolder) || !Directory.Exists(bitfileFolder))
            {
                return bitfiles;
            }

            foreach (var path in Directory.EnumerateFiles(bitfileFolder).Where(path => string.IsNullOrEmpty(model) || Path.GetFileName(path).Contains(model)))
            {
                bitfiles[path] = Path.GetFileName(path);
            }

            return bitfiles;
        }
    }
}
