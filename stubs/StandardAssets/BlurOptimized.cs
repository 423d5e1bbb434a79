// Stand-in for Unity Standard Assets' BlurOptimized image effect: only whether it is enabled.
namespace UnityStandardAssets.ImageEffects
{
    public class BlurOptimized : UnityEngine.MonoBehaviour { }
}
