// Stand-in for DOTween's hidden updater: steps every tween once a frame with Time.deltaTime.
using UnityEngine;

namespace DG.Tweening
{
    internal class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            DOTween.Update(Time.deltaTime);
        }
    }
}
