// Stand-in for DOTween's DOVirtual.Float: tweens a value each frame with the library's default
// ease (OutQuad), ending on the target. Written for this project; it is not DOTween's code.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOVirtual
    {
        public static void Float(float from, float to, float duration, Action<float> onVirtualUpdate)
        {
            float elapsed = 0f;
            Engine.tweens.Add(() =>
            {
                elapsed += Time.deltaTime;
                float t = duration > 0f ? Mathf.Min(elapsed / duration, 1f) : 1f;
                onVirtualUpdate(from + (to - from) * t * (2f - t));
                return t < 1f;
            });
        }
    }
}
