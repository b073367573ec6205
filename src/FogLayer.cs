/*
 * Turns global fog on or off for this camera only, matching the component's enabled state, and
 * restores the previous setting after the camera renders.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Rendering/Fog Layer")]
[RequireComponent (typeof(Camera))]
public class FogLayer : MonoBehaviour
{
    bool revertFogState;
    
    public void OnPreRender() {
        // The global value is saved first, so OnPostRender can restore it for other cameras.
        revertFogState = RenderSettings.fog;
        RenderSettings.fog = enabled;
    }
    
    public void OnPostRender() {
        RenderSettings.fog = revertFogState;
    }
}
