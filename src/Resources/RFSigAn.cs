using System;
using System.Windows;
using System.Windows.Media.Imaging;
using NationalInstruments;
using NationalInstruments.Core;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Resources
{
	/// <summary>
	/// Contains a list of embedded image resources and their properties.
	/// </summary>
	public class Images
	{
		/// <summary>
		/// Path to the image file.
		/// </summary>
		public const string Copy_16x16Source = "resources/images/copy_16x16.png";
		/// <summary>
		/// Path to the image file.
		/// </summary>
		public const string Duplicate_16x16Source = "resources/images/duplicate_16x16.png";
		/// <summary>
		/// Path to the image file.
		/// </summary>
		public const string Paste_16x16Source = "resources/images/paste_16x16.png";
		/// <summary>
		/// Path to the image file.
		/// </summary>
		public const string RFSigAn_16x16Source = "resources/images/rfsigan_16x16.png";
		/// <summary>
		/// Path to the image file.
		/// </summary>
		public const string RFSigAn_32x32Source = "resources/images/rfsigan_32x32.png";

		/// <summary>
		/// The private constructor keeps this class from being instantiated; all members are
		/// static.
		/// </summary>
		Images()
		{
		}

		/// <summary>
		/// Retrieves a image with the given name.
		/// </summary>
		/// <param name="name">
		/// String containing the image name.
		/// </param>
		/// <returns>Returns an BitmapImage for the requested resource.</returns>
		public static BitmapImage GetResource(string name)
		{
			// Declared outside the try so the image can be built after the lookup succeeds.
			System.Windows.Resources.StreamResourceInfo resource;

			try
			{
				// A missing resource surfaces as an IOException here, which is turned into a null
				// result rather than an exception for callers.
				resource = System.Windows.Application.GetResourceStream(ResourceHelpers.MakeResourceUri(typeof(Images), name));
			}
			catch (System.IO.IOException)
			{
				return null;
			}

			// The stream must be set between BeginInit and EndInit; setting it afterwards has no
			// effect on the loaded image.
			BitmapImage image = new BitmapImage();
			image.BeginInit();
			image.StreamSource = resource.Stream;
			image.EndInit();

			// Freezing makes the image read-only so it can be shared across threads, including
			// outside the UI thread that created it.
			image.Freeze();

			return image;
		}

		/// <summary>
		/// Default properties for the Copy image.
		/// </summary>
		public static BitmapImage Copy_16x16
		{
			// Each read loads and decodes the image again; nothing is cached.
			get
			{
				return GetResource(Copy_16x16Source);
			}
		}
		/// <summary>
		/// Default properties for the Duplicate image.
		/// </summary>
		public static BitmapImage Duplicate_16x16
		{
			get
			{
				return GetResource(Duplicate_16x16Source);
			}
		}
		/// <summary>
		/// Default properties for the Paste image.
		/// </summary>
		public static BitmapImage Paste_16x16
		{
			get
			{
				return GetResource(Paste_16x16Source);
			}
		}
		/// <summary>
		/// Default properties for the RF Signal Analyzer image.
		/// </summary>
		public static BitmapImage RFSigAn_16x16
		{
			get
			{
				return GetResource(RFSigAn_16x16Source);
			}
		}
		/// <summary>
		/// Default properties for the RF Signal Analyzer image.
		/// </summary>
		public static BitmapImage RFSigAn_32x32
		{
			get
			{
				return GetResource(RFSigAn_32x32Source);
			}
		}
	}
}

namespace NationalInstruments.InstrumentFramework.RFSigAn.Resources
{
	/// <summary>
	/// Contains a list of embedded nine grid image resources.
	/// </summary>
	public class NineGridImages
	{
		/// <summary>
		/// Path to the nine grid image file.
		/// </summary>
		public const string RFSigAn_24x24Source = "resources/ninegridimages/rfsigan_24x24.xml";
		/// <summary>
		/// Path to the nine grid image file.
		/// </summary>
		public const string RFSigAn_255x100Source = "resources/ninegridimages/rfsigan_255x100.xml";

		/// <summary>
		/// The private constructor keeps this class from being instantiated; all members are
		/// static.
		/// </summary>
		NineGridImages()
		{
		}

		/// <summary>
		/// Retrieves a nine grid image with the given name.
		/// </summary>
		/// <param name="name">
		/// String containing the nine grid image name.
		/// </param>
		/// <returns>Returns an NineGridData for the requested resource.</returns>
		public static NineGridData GetResource(string name)
		{
			// FromUri may return null, in which case the alignment settings below are skipped and
			// null is passed on to the caller.
			var ret = NineGridData.FromUri(ResourceHelpers.MakeResourceUri(typeof(NineGridImages), name));
			if (ret == null)
				return null;
			// Stretch in both directions lets the nine grid image fill whatever area it is placed
			// in.
			ret.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			ret.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
			return ret;
		}

		/// <summary>
		/// Default properties for the RF Signal Analyzer nine grid image.
		/// </summary>
		public static NineGridData RFSigAn_24x24
		{
			get
			{
				return GetResource(RFSigAn_24x24Source);
			}
		}
		/// <summary>
		/// Default properties for the RF Signal Analyzer nine grid image.
		/// </summary>
		public static NineGridData RFSigAn_255x100
		{
			get
			{
				return GetResource(RFSigAn_255x100Source);
			}
		}
	}
}
