using System.Collections.Generic;
using UnityEngine;

namespace Clicker
{
    /// <summary>
    /// The game's windows; something is showing while any of them is active.
    /// </summary>
    public class UIManager : MonoBehaviour
    {
        public List<GameObject> windows = new List<GameObject>();

        public bool IsSomethingShowing()
        {
            return windows.Exists(w => w.activeSelf);
        }
    }
}
