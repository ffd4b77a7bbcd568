/*
 * Keeps one shared instance, and on Shake moves this object's local position to a random point at
 * the given radius every frame for the duration, then puts it back at the origin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScreenShakeEffect : MonoBehaviour
{
    public static ScreenShakeEffect instance;

    private void Start()
    {
        if (instance != null && instance != this)
        {
            // Destroy(this) removes only the duplicate component, not its GameObject.
            Destroy(this);
            return;
        }
        instance = this;
    }

    public static void Shake(float duration, float radius)
    {
        // Shake needs Start to have run on some instance first, because until then instance is
        // null.
        instance.StartCoroutine(instance.ShakeEffect(duration, radius));
    }

    public IEnumerator ShakeEffect(float duration, float radius)
    {
        for (float t = 0f; t < duration; t += Time.deltaTime)
        {
            transform.localPosition = Random.onUnitSphere * radius;
            yield return null;
        }
        transform.localPosition = Vector3.zero;
    }
}
