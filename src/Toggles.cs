/*
 * Connects six UI toggles to graphics settings. Five toggles switch Universal Render Pipeline
 * effects: bloom, vignette, color adjustments and tonemapping on this object's Volume profile, and
 * the MSAA flag on a renderer. The sixth switches shadows on one light. Start looks up each
 * override with TryGet, which leaves the field null if the profile lacks that override. Each
 * listener then copies the toggle's isOn into its setting when the value changes.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;

public class Toggles : MonoBehaviour
{
    [SerializeField] public UniversalRenderer r;

    public Toggle bloomB;
    public Toggle antialiasingB;
    public Toggle vignetteB;
    public Toggle colorCorrectionB;
    public Toggle toneMappingB;
    public Toggle shadowsB;

    public Light light;

    private Volume volume;
    private Bloom bloom;
    AntialiasingMode antialiasing;
    WhiteBalance whiteBalance;
    ColorAdjustments colorAdjustments;
    Vignette vignette;
    Tonemapping tonemapping;

    // Start is called before the first frame update
    void Start()
    {
        // The Volume must be on this same GameObject.
        volume = GetComponent<Volume>();
        volume.profile.TryGet(out bloom);
        volume.profile.TryGet(out whiteBalance);
        volume.profile.TryGet(out colorAdjustments);
        volume.profile.TryGet(out vignette);
        volume.profile.TryGet(out tonemapping);
        // Each listener ignores the bool passed in by the event and reads isOn from the toggle it
        // was wired to.
        bloomB.onValueChanged.AddListener(delegate { 
            bloomChange(bloomB);
        });
        antialiasingB.onValueChanged.AddListener(delegate { 
            antiChange(antialiasingB);
        });
        vignetteB.onValueChanged.AddListener(delegate { 
            vignetteChange(vignetteB);
        });
        colorCorrectionB.onValueChanged.AddListener(delegate { 
            colorChange(colorCorrectionB);
        });
        toneMappingB.onValueChanged.AddListener(delegate { 
            toneChange(toneMappingB);
        });
        shadowsB.onValueChanged.AddListener(delegate { 
            shadowChange(shadowsB);
        });
    }

    void bloomChange(Toggle toggleValue)
    {
        // Setting active on a volume override turns that effect on or off without changing its
        // parameters.
        bloom.active = toggleValue.isOn;
    }
    void antiChange(Toggle toggleValue)
    {
        // This only changes the renderer's supportedRenderingFeatures.msaa flag, not the pipeline
        // asset's sample count.
        r.supportedRenderingFeatures.msaa = toggleValue.isOn;
    }
    void vignetteChange(Toggle toggleValue)
    {
        vignette.active = toggleValue.isOn;
    }
    void colorChange(Toggle toggleValue)
    {
        colorAdjustments.active = toggleValue.isOn;
    }
    void toneChange(Toggle toggleValue)
    {
        tonemapping.active = toggleValue.isOn;
    }
    void shadowChange(Toggle toggleValue)
    {
        // Turning shadows back on always uses hard shadows, whatever mode the light had before.
        if(!toggleValue.isOn){
            light.shadows = LightShadows.None;
        }
        else{
            light.shadows = LightShadows.Hard;
        }
    }
}
