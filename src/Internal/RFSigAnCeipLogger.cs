/*
 * Sends usage telemetry for the RFSigAn personality through CoreEventSource.Log. Two events carry
 * a small key/value payload plus an identifier string, and one only increments a usage count. Each
 * method is static and stands alone, so callers may use them in any order.
 */
using System;
using System.Collections.Generic;
using NationalInstruments.Core;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Provides Customer Experience Improvement Program (CEIP) logging support for the RFSigAn personality.
    /// </summary> 
    internal static class RFSigAnCeipLogger
    {
        public const string DataCaptureKey = "INSTRUMENTSTUDIO_RFSA_DATACAPTURE";
        public const string PersonalityAddedKey = "INSTRUMENTSTUDIO_RFSA_PERSONALITYADDED";
        public const string AnalysisFromFileSelectedKey = "INSTRUMENTSTUDIO_RFSA_ANALYSISFROMFILE_SELECTED";

        /// <summary>
        /// Payload key under which the data capture partition name is stored.
        /// </summary>
        public const string DataCapturePartitionKey = "Partition";

        /// <summary>
        /// Payload key under which the added personality's name is stored.
        /// </summary>
        public const string PersonalityKey = "Personality";

        /// <summary>
        /// Passed as the third argument to LogUsage for the data capture event.
        /// </summary>
        private const string DataCaptureUid = "XU]cY_\\LXcZ^dKS^YPbHNP[KRHZc\\\\T";
        private const string PersonalityAddedUid = "XU]cY_\\LXcZ^dKS^YPbHZTY]^UK[P^hHNSLN";

        public static void LogDataCapture(DataCapturePartition partition)
        {
            // Enum.GetName stores the partition's member name rather than its number. A value with
            // no defined member yields null as the payload value.
            var hashmap = new Dictionary<string, object> { { DataCapturePartitionKey, Enum.GetName(partition) } };
            CoreEventSource.Log.LogUsage(DataCaptureKey, hashmap, DataCaptureUid);
        }

        public static void LogPersonalityAdded(string personalityName)
        {
            // The personality name is stored exactly as given, including null or empty.
            var hashmap = new Dictionary<string, string> { { PersonalityKey, personalityName } };
            CoreEventSource.Log.LogUsage(PersonalityAddedKey, hashmap, PersonalityAddedUid);
        }

        public static void LogAnalysisFromFileSelected()
        {
            // No payload or identifier is sent; only the count for this key is recorded.
            CoreEventSource.Log.RecordUsageCount(AnalysisFromFileSelectedKey);
        }
    }
}
