namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
	/// <summary>
	/// Controls how captured data is split across files.
	/// </summary>
	internal interface IPartitionOption
	{
		/// <summary>
		/// Updates the file list.
		/// </summary>
		/// <param name="timeStamp">The time stamp.</param>
		/// <param name="filePrefix">The file prefix.</param>
		/// <param name="fileType">Type of the file.</param>
		void UpdateFileList(string timeStamp, string filePrefix, string fileType);

		/// <summary>
		/// Creates the capture strategy.
		/// </summary>
		/// <param name="fileDirectory">The file directory.</param>
		/// <returns></returns>
		IDataCaptureStrategy CreateCaptureStrategy(string fileDirectory);
	}
}
