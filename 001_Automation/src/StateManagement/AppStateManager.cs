using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace StateManagement
{
    public class AppStateManager : Manager<AppStateManager>
    {
        public void ChangeState(StateManagement.State state, string subState = null)
        {
            throw new System.NotImplementedException("Special event enter page: UISpecialEventEnterPage");
        }
        // The minor states (popups) entered over the current state, the last one on top.
        private readonly List<string> minorStates = new List<string>();

        public void ChangeMinorState(string minorState)
        {
            minorStates.Add(minorState);
        }

        /// <summary>Leaves the last minor state; going back from a state itself belongs to ChangeState.</summary>
        public void Back(bool a, bool b, bool c)
        {
            if (minorStates.Count == 0)
            {
                throw new System.NotImplementedException("Special event enter page: UISpecialEventEnterPage");
            }
            minorStates.RemoveAt(minorStates.Count - 1);
        }
    }
}
