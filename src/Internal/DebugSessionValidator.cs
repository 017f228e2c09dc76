using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using NationalInstruments.Core;
using NationalInstruments.InstrumentFramework.Converters;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Holds a list of check/correct pairs; ValidateSession records which ones match and
    /// PromptAndCorrectSession reports and corrects exactly those.
    /// </summary>
    internal sealed class DebugSessionValidator
    {
        private const string Bullet = "• ";
        private readonly List<UnsupportedSessionState> _unsupportedSessionStates;
        /// <summary>
        /// Set by ValidateSession; PromptAndCorrectSession relies on it, so ValidateSession must be
        /// called first on the same instance.
        /// </summary>
        private IEnumerable<UnsupportedSessionState> _detectedUnsupportedSessionStates;

        public DebugSessionValidator()
        {
            _unsupportedSessionStates = new List<UnsupportedSessionState>();
        }

        /// <summary>
        /// Used to add an unsupported session state to a saved list. Within one instance of DebugSessionValidator, this list is used in ValidateSession and PromptAndCorrectSession.
        /// </summary>
        /// <param name="message">The message that will be displayed in the list of unsupported session states in the debug confirmation prompt if the session fails validation.</param>
        /// <param name="stateChecker">The function that will determine if the session is in this unsupported state.  Must return TRUE iff the session is in this state.</param>
        /// <param name="stateCorrector">The function that will fix this unsupported session state.</param>
        public void AddUnsupportedSessionState(string message, StateCheckerDelegate stateChecker, StateCorrecterDelegate stateCorrector)
        {
            var unsupportedSessionState = new UnsupportedSessionState(message, stateChecker, stateCorrector);
            _unsupportedSessionStates.Add(unsupportedSessionState);
        }

        /// <summary>
        /// Determines if the session is valid.
        /// </summary>
        /// <returns>TRUE iff the session passed in is valid.</returns>
        public bool ValidateSession(IInstrumentMemento instrumentMemento, IDriverOperations driverOperations, ISessionConfiguration sessionConfiguration)
        {
            // Every checker runs, including ones with side effects such as a wait on the driver.
            _detectedUnsupportedSessionStates = GetUnsupportedStatesForSession(instrumentMemento, sessionConfiguration, driverOperations);
            return !_detectedUnsupportedSessionStates.Any();
        }

        /// <summary>
        /// Prompts the user and corrects the session with the passed in functions.
        /// </summary>
        /// <returns>TRUE iff the user grants permission to correct the session.</returns>
        public bool PromptAndCorrectSession(IInstrumentMemento instrumentMemento, ISessionConfiguration sessionConfiguration, IDriverOperations driverOperations)
        {
            var popupMessage = GetPopupMessageContent(_detectedUnsupportedSessionStates);
            // The prompt is marshalled synchronously to the UI dispatcher, so this call blocks the
            // calling thread until the user answers.
            var result = PlatformDispatcher.UIDispatcher.Dispatcher.Invoke(() => NIMessageBox.Show(popupMessage, Strings.Confirm, NIMessageBoxButton.YesNo));

            // Any result other than No is treated as permission.
            if (result == NIMessageBoxResult.No)
            {
                return false;
            }

            foreach (var unsupportedSessionState in _detectedUnsupportedSessionStates)
            {
                // Correctors run against the configuration captured at validation; they do not
                // re-check whether the state still applies.
                unsupportedSessionState.StateCorrecter(instrumentMemento, sessionConfiguration, driverOperations);
            }

            return true;
        }

        private IEnumerable<UnsupportedSessionState> GetUnsupportedStatesForSession(IInstrumentMemento instrumentMemento, ISessionConfiguration sessionConfiguration, IDriverOperations driverOperations)
        {
            var detectedUnsupportedSessionStateList = new List<UnsupportedSessionState>();
            foreach (var unsupportedSessionState in _unsupportedSessionStates)
            {
                if (unsupportedSessionState.StateChecker(instrumentMemento, sessionConfiguration, driverOperations))
                {
                    detectedUnsupportedSessionStateList.Add(unsupportedSessionState);
                }
            }

            return detectedUnsupportedSessionStateList;
        }

        private string GetPopupMessageContent(IEnumerable<UnsupportedSessionState> unsupportedSessionStates)
        {
            // Example: two detected states give the request text followed by two lines, each
            // starting with a newline and "• " then the state message.
            var complainToUserStringBuilder = new StringBuilder(Strings.RequestControlPrompt);
            foreach (var unsupportedSessionState in unsupportedSessionStates)
            {
                complainToUserStringBuilder.Append(Environment.NewLine);
                complainToUserStringBuilder.Append(Bullet);
                complainToUserStringBuilder.Append(unsupportedSessionState.Message);
            }

            return complainToUserStringBuilder.ToString();
        }

        private sealed class UnsupportedSessionState
        {
            /// <summary>
            /// Creates an object containing a message to display and two functions perform the check for the unsupported session state and correct that state if it is present.
            /// </summary>
            /// <param name="message">The message that will be displayed in the list of unsupported session states in the debug confirmation prompt if the session fails validation.</param>
            /// <param name="stateChecker">The function that will determine if the session is in this unsupported state.  Must return TRUE iff the session is in this state.</param>
            /// <param name="stateCorrector">The function that will fix this unsupported session state.</param>
            public UnsupportedSessionState(string message, StateCheckerDelegate stateChecker, StateCorrecterDelegate stateCorrector)
            {
                Message = message;
                StateChecker = stateChecker;
                StateCorrecter = stateCorrector;
            }

            public string Message { get; }

            public StateCheckerDelegate StateChecker { get; }

            public StateCorrecterDelegate StateCorrecter { get; }
        }

        public delegate bool StateCheckerDelegate(IInstrumentMemento instrumentMemento, ISessionConfiguration sessionConfiguration, IDriverOperations driverOperations);

        public delegate void StateCorrecterDelegate(IInstrumentMemento instrumentMemento, ISessionConfiguration sessionConfiguration, IDriverOperations driverOperations);
    }
}
