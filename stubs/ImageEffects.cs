// Stand-in for an image effect of the engine's standard assets: a component holding the two values
// CameraDistort drives. Nothing is rendered.
namespace UnityStandardAssets.ImageEffects
{
    public class VignetteAndChromaticAberration : UnityEngine.MonoBehaviour
    {
        public float chromaticAberration;
        public float intensity;
    }
}
