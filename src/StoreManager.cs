using UnityEngine;

namespace Clicker
{
    /// <summary>
    /// In-app purchases. VipActive stays false until a VIP purchase sets it.
    /// </summary>
    public class StoreManager : MonoBehaviour
    {
        public bool VipActive;
    }
}
