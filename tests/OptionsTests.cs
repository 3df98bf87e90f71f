/*
 * Tests the options menu and the brightness effect against saved PlayerPrefs values. Brightness
 * adds the effect to a built camera with a fresh shader. Options builds the menu with its toggles,
 * resolution dropdown and four sliders as children before activating it, so the menu reads saved
 * values as it starts. Tests then check that the sliders drive volumes and the brightness
 * material, that the toggles and dropdown write their state back, and what defaults apply when
 * nothing is saved.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OptionsTests : Stage
{
    static Brightness Brightness()
    {
        Brightness brightness = Build.Camera().gameObject.AddComponent<Brightness>();
        brightness.shaderDerp = new Shader();
        return brightness;
    }

    static OptionsMenu Options()
    {
        GameObject optionsObject = Build.Object("Options");
        Slider Slider(string name) => Build.Object(name, parent: optionsObject).AddComponent<Slider>();
        OptionsMenu options = optionsObject.Add<OptionsMenu>(o =>
        {
            o.FullScreenToggle = Build.Object("Full Screen", parent: optionsObject).AddComponent<Toggle>();
            o.VsyncToggle = Build.Object("Vsync", parent: optionsObject).AddComponent<Toggle>();
            o.resolutionDropdown = Build.Object("Resolution", parent: optionsObject).AddComponent<Dropdown>();
            o.MasterSlider = Slider("Master");
            o.MusicSlider = Slider("Music");
            o.SoundEffectSlider = Slider("Effects");
            o.BrightnessSlider = Slider("Brightness");
        });
        optionsObject.Activate();
        return options;
    }

    [Fact]
    public void SavedSettingsFillTheControlsAndTheSlidersDriveTheVolumesAndBrightness()
    {
        PlayerPrefs.SetInt("fullScreenState", 1);
        // A saved Vsync state of 2 leaves the toggle off, while turning it on later saves 1.
        PlayerPrefs.SetInt("VsyncState", 2);
        PlayerPrefs.SetInt("dropdownValueState", 9);
        PlayerPrefs.SetFloat("masterSliderState", 0.8f);
        PlayerPrefs.SetFloat("bgmSliderState", 0.6f);
        PlayerPrefs.SetFloat("sfxSliderState", 0.4f);
        PlayerPrefs.SetFloat("brightnessSliderState", 1.2f);
        Brightness brightness = Brightness();
        OptionsMenu options = Options();
        Assert.True(options.FullScreenToggle.isOn);
        Assert.False(options.VsyncToggle.isOn);
        Assert.Equal(9, options.resolutionDropdown.value);
        Assert.Equal(0.6f, options.MusicSlider.value);

        // Changing one slider and stepping applies every level. Master goes to the listener, music
        // to the source and the music maximum, and effects to the effects source and its saved
        // state.
        options.SoundEffectSlider.value = 0.5f;
        Host.Step();
        Assert.Equal(0.8f, AudioListener.volume);
        Assert.Equal(0.6f, MusicSource.volume);
        Assert.Equal(0.6f, Music.MaxVolume);
        Assert.Equal(0.6f, Music.volume);
        Assert.Equal(0.5f, EffectsSource.volume);
        Assert.Equal(0.5f, ExtensionMethods.getSfxVolume());
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("sfxSliderState"));
        Assert.Equal(1.2f, Private<Material>(brightness, "m_Material").GetFloat("_Brightness"));

        options.FullScreenToggle.isOn = false;
        options.setFullScreen();
        options.VsyncToggle.isOn = true;
        options.setVsync();
        // Dropdown index 9 is saved as 1920 by 1080.
        options.setResolution();
        Assert.False(Screen.fullScreen);
        Assert.Equal(0, PlayerPrefs.GetInt("fullScreenState"));
        Assert.Equal(1, QualitySettings.vSyncCount);
        Assert.Equal(1, PlayerPrefs.GetInt("VsyncState"));
        Assert.Equal(1920, PlayerPrefs.GetInt("screenWidthState"));
        Assert.Equal(1080, PlayerPrefs.GetInt("screenHeightState"));
        // Index 0 gives width 800. Index 12 also gives 800 and saves index 0, so an index past the
        // options falls back to the first one.
        options.resolutionDropdown.value = 0;
        options.setResolution();
        Assert.Equal(800, Screen.width);
        options.resolutionDropdown.value = 12;
        options.setResolution();
        Assert.Equal(800, Screen.width);
        Assert.Equal(0, PlayerPrefs.GetInt("dropdownValueState"));
    }

    [Fact]
    public void WithNothingSavedTheVolumesAndBrightnessStartFull()
    {
        Brightness brightness = Brightness();
        Options();
        Host.Step();
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal(1, MusicSource.volume);
        Assert.Equal(1, EffectsSource.volume);
        Assert.Equal(1, brightness.brightness);
    }

    [Theory]
    [InlineData(1.3f, 1.3f)]
    [InlineData(0f, 1f)]
    public void BrightnessTakesASavedValueOtherThanZeroAndHandsItToItsMaterial(float saved, float shown)
    {
        // A saved 0 is treated as unset and gives 1. Any other saved value, such as 1.3, is used
        // as is and passed to the material's _Brightness.
        PlayerPrefs.SetFloat("brightnessSliderState", saved);
        Brightness brightness = Brightness();
        Host.Step();
        Assert.Equal(shown, brightness.brightness);
        Assert.Equal(shown, Private<Material>(brightness, "m_Material").GetFloat("_Brightness"));
    }
}
