// Stand-in for the iOS haptic feedback plug-in (iOSHapticController, a bridge to UIKit's
// UIImpactFeedbackGenerator): no device vibrates; each impact prints one line instead.
using UnityEngine;

public class iOSHapticController : MonoBehaviour
{
    private static iOSHapticController m_instance;

    public static iOSHapticController instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new GameObject("iOSHapticController").AddComponent<iOSHapticController>();
            }
            return m_instance;
        }
    }

    public void TriggerImpactLight()
    {
        System.Console.WriteLine("haptic: light impact");
    }

    public void TriggerImpactMedium()
    {
        System.Console.WriteLine("haptic: medium impact");
    }

    public void TriggerImpactHeavy()
    {
        System.Console.WriteLine("haptic: heavy impact");
    }
}
