using System;
using UnityEngine;

namespace Clicker
{
    /// <summary>
    /// Game-wide events; Core puts this on a GameObject so that onUpdate is raised once a frame.
    /// </summary>
    public class GlobalEvents : MonoBehaviour
    {
        public static event Action onUpdate;

        void Update()
        {
            if (onUpdate != null)
                onUpdate();
        }
    }
}
