using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace StateManagement
{
    /// <summary>
    /// The app's current state (the screen shown) and sub-state (what that screen is in), with the history of the
    /// earlier ones that Back returns through.
    /// </summary>
    public class AppStateManager : Manager<AppStateManager>
    {
        public State CurrentState;
        public string CurrentSubState;
        private readonly Stack<KeyValuePair<State, string>> history = new Stack<KeyValuePair<State, string>>();

        /// <summary>Changing to the state and sub-state already current changes nothing.</summary>
        public void ChangeState(StateManagement.State state, string subState = null)
        {
            if (state == CurrentState && subState == CurrentSubState)
            {
                return;
            }
            history.Push(new KeyValuePair<State, string>(CurrentState, CurrentSubState));
            CurrentState = state;
            CurrentSubState = subState;
        }

        /// <summary>A sub-state of the current state, such as a popup opened on the screen.</summary>
        public void ChangeMinorState(string minorState)
        {
            ChangeState(CurrentState, minorState);
        }

        /// <summary>Returns to the state and sub-state before the last change (nothing happens without one).</summary>
        public void Back(bool a, bool b, bool c)
        {
            if (history.Count > 0)
            {
                KeyValuePair<State, string> previous = history.Pop();
                CurrentState = previous.Key;
                CurrentSubState = previous.Value;
            }
        }
    }
}
