/*
 * Loads saved display, vsync, volume and brightness settings from PlayerPrefs into the options
 * controls on Awake. Every frame after that, it pushes the slider values to the audio sources, the
 * background-music controller and the camera brightness, saving each value as it goes. The toggles
 * and the resolution dropdown act only through setFullScreen, setVsync and setResolution. Each
 * applies its change to Screen or QualitySettings and writes the matching PlayerPrefs key. Update
 * depends on the objects Awake looks up: an "AudioPlayer" object with "MusicMaster" and
 * "SoundEffectMaster" children, a MainCamera-tagged Brightness and a BGMMaster-tagged controller.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsMenu : MonoBehaviour {

	public Toggle FullScreenToggle;
	public Toggle VsyncToggle;
	public Dropdown resolutionDropdown;
		
	public Slider MasterSlider;
	public Slider MusicSlider;
	public Slider SoundEffectSlider;
	public Slider BrightnessSlider;
	AudioSource BGMSource;
	AudioSource SFXSource;

	int fullScreenState;
	int screenHeightState;
	int screenWidthState;
	int dropdownValueState;
	int VsyncState;

	float masterSliderState;
	float sfxSliderState;
	float bgmSliderState;
	float brightnessSliderState;
	bool fullscreenBool;

	GameObject SoundObject;
	Brightness brightness;
	public BGMMaster bgmMaster;

	void Awake(){

		SoundObject = GameObject.Find("AudioPlayer");
		// Update sends the music slider to BGMSource and the effects slider to SFXSource, so these
		// two child lookups decide which sources each slider controls.
		BGMSource = SoundObject.transform.Find("MusicMaster").GetComponent<AudioSource>();
		SFXSource = SoundObject.transform.Find("SoundEffectMaster").GetComponent<AudioSource>();
		brightness = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<Brightness> ();

		// PlayerPrefs returns 0 for a missing key, so on a first run fullscreen and vsync are
		// off and the dropdown is at index 0; the sliders start full.
		screenHeightState = PlayerPrefs.GetInt("screenHeightState");
		screenWidthState  = PlayerPrefs.GetInt("screenWidthState");
		// Only the shown choice is restored here; no resolution is applied until setResolution
		// runs.
		resolutionDropdown.value = PlayerPrefs.GetInt ("dropdownValueState");
		VsyncState = PlayerPrefs.GetInt ("VsyncState");
		fullScreenState = PlayerPrefs.GetInt("fullScreenState");
		masterSliderState = PlayerPrefs.GetFloat ("masterSliderState", 1);
		sfxSliderState = PlayerPrefs.GetFloat ("sfxSliderState", 1);
		bgmSliderState = PlayerPrefs.GetFloat ("bgmSliderState", 1);
		brightnessSliderState = PlayerPrefs.GetFloat ("brightnessSliderState", 1);

		bgmMaster = GameObject.FindGameObjectWithTag ("BGMMaster").GetComponent<BGMMaster> ();

		// Only a stored 1 counts as on; 0 or any other value leaves the toggle off, and the same
		// holds for vsync below.
		if (fullScreenState == 1) {
			fullscreenBool = true;
			FullScreenToggle.isOn = true;
		} else {
			fullscreenBool = false;
			FullScreenToggle.isOn = false;
		}
		if (VsyncState == 1) {
			VsyncToggle.isOn = true;
		} else {
			VsyncToggle.isOn = false;
		}




		// Once filled, these slider values reach the audio and brightness targets on the next
		// Update.
		MusicSlider.value = bgmSliderState;
		SoundEffectSlider.value = sfxSliderState;
		MasterSlider.value = masterSliderState;
		BrightnessSlider.value = brightnessSliderState;

	}
			

	void Update ()
	{

		// Runs every frame, so any volume or brightness set elsewhere on these targets is
		// overwritten next frame. AudioListener.volume scales all audio, so master 0.5 and music
		// 0.5 play music at a quarter of full level.
		AudioListener.volume = MasterSlider.value;
		PlayerPrefs.SetFloat ("masterSliderState", MasterSlider.value);
		BGMSource.volume = MusicSlider.value;
		// The music controller takes the slider as both its cap and its current volume.
		bgmMaster.MaxVolume = MusicSlider.value;
		bgmMaster.volume = MusicSlider.value;
		PlayerPrefs.SetFloat ("bgmSliderState", MusicSlider.value);
	
		SFXSource.volume = SoundEffectSlider.value;
		PlayerPrefs.SetFloat ("sfxSliderState", SoundEffectSlider.value);
		
		brightness.brightness = BrightnessSlider.value;
		PlayerPrefs.SetFloat ("brightnessSliderState", BrightnessSlider.value);

	}

	public void setFullScreen(){
		
		// The toggle state decides, and 1 or 0 is stored so Awake can restore the toggle.
		if (FullScreenToggle.isOn) {

			Screen.fullScreen = true;
			PlayerPrefs.SetInt ("fullScreenState", 1);
		} else {
			Screen.fullScreen = false;
			PlayerPrefs.SetInt ("fullScreenState", 0);
		}
	}

	public void setVsync(){

		if (VsyncToggle.isOn) {
		
			// A vSyncCount of 1 waits for each vertical blank; 0 turns syncing off.
			QualitySettings.vSyncCount = 1;
			PlayerPrefs.SetInt ("VsyncState", 1);
		} else {
			QualitySettings.vSyncCount = 0;
			PlayerPrefs.SetInt ("VsyncState", 0);
		}

	}
		
	public void setResolution (){

		// Indices 0 to 11 map to fixed sizes, e.g. index 9 gives 1920 by 1080, and the current
		// fullscreen mode is kept. Any other index changes and saves nothing.
		if (resolutionDropdown.value == 0) {
			Screen.SetResolution(800, 600, getFullScreen());
			saveResolutionStates ();
		}else if (resolutionDropdown.value == 1) {
			Screen.SetResolution(1024, 768, getFullScreen());
			saveResolutionStates ();
		}else if (resolutionDropdown.value == 2) {
			Screen.SetResolution(1280, 800, getFullScreen());
			saveResolutionStates ();
		}else if (resolutionDropdown.value == 3) {
			Screen.SetResolution(1280, 1024, getFullScreen());
			saveResolutionStates ();
		}else if (resolutionDropdown.value == 4) {
			Screen.SetResolution(1360, 768, getFullScreen());
			saveResolutionStates ();
		}else if (resolutionDropdown.value == 5) {
			Screen.SetResolution(1366, 768, getFullScreen());
			saveResolutionStates ();
		}else if (resolutionDropdown.value == 6) {
			Screen.SetResolution(1440, 900, getFullScreen());
			saveResolutionStates ();
		}else if (resolutionDropdown.value == 7) {
			Screen.SetResolution(1600, 900, getFullScreen());
			saveResolutionStates ();
		}else if (resolutionDropdown.value == 8) {
			Screen.SetResolution(1680, 1050, getFullScreen());
			saveResolutionStates ();
		}else if (resolutionDropdown.value == 9) {
			Screen.SetResolution(1920, 1080, getFullScreen());
			saveResolutionStates ();
		}else if (resolutionDropdown.value == 10) {
			Screen.SetResolution(1920, 1200, getFullScreen());
			saveResolutionStates ();
		}else if (resolutionDropdown.value == 11) {
			Screen.SetResolution(2560, 1440, getFullScreen());
			saveResolutionStates ();
		}
	
	}

	public void saveResolutionStates()

	{
		// Width and height are read back from Screen, not from the chosen entry; the index is
		// saved so Awake can reselect it.
		PlayerPrefs.SetInt ("screenWidthState", Screen.width);
		PlayerPrefs.SetInt ("screenHeightState", Screen.height);
		PlayerPrefs.SetInt ("dropdownValueState", resolutionDropdown.value);
	}
	
	public bool getFullScreen(){
		if (Screen.fullScreen) {
			return  true;
		} else return false;
	}


}
