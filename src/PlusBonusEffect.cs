/*
 * Pulses the object's scale without end. It grows by 0.125 on every axis over about 0.1 seconds,
 * shrinks back over the same time, and repeats until the object is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// ReSharper disable once CheckNamespace
public class PlusBonusEffect : MonoBehaviour
{
    private IEnumerator Start()
    {
        float increaseValue = 0.125f;

        Vector3 bigSize = this.transform.localScale + new Vector3(increaseValue, increaseValue, increaseValue);
        Vector3 normalsize = this.transform.localScale;

        float lerperTime = 0.1f;
        while (true)
        {
            float lerper = 0;

            while (lerper <= 1)
            {
                // At 60 fps each step adds about 0.167, so each half of the pulse takes about six
                // frames. The last step can push lerper past 1, which Vector3.Lerp clamps.
                lerper += Time.deltaTime / lerperTime;
                yield return new WaitForEndOfFrame();

                this.transform.localScale = Vector3.Lerp(normalsize, bigSize, lerper);

            }

            lerper = 0;

            while (lerper <= 1)
            {
                lerper += Time.deltaTime / lerperTime;
                yield return new WaitForEndOfFrame();

                this.transform.localScale = Vector3.Lerp(bigSize, normalsize, lerper);

            }
        }
    }
}
