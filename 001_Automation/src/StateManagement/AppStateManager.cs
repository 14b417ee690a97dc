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
        public void ChangeMinorState(string minorState)
        {
            throw new System.NotImplementedException("Special event enter page: UISpecialEventEnterPage");
        }
        public void Back(bool a, bool b, bool c)
        {
            throw new System.NotImplementedException("Special event enter page: UISpecialEventEnterPage");
        }
    }
}
