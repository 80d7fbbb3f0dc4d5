/*
 * Plays named clips by creating a child GameObject with its own AudioSource under this manager for
 * each play, and marks each child's type with a suffix on its name. Start builds the name-to-clip
 * lookup from the inspector array and reads the sound and music settings from PlayerPrefs, so
 * PlaySound only finds clips once Start has run. The mute, pause, unpause and destroy methods walk
 * the children and pick them by that name suffix, so the names built in PlaySound must stay in
 * step with getTagFromSoundType. The sound setting drives NORMAL and INTERRUPTABLE children; the
 * music setting drives LOOP children.
 */
using UnityEngine;
using System.Collections.Generic;
using zaltevik;

public class ZaltevikAudioManager : MonoBehaviour {
	/// <summary>
	/// NORMAL plays once and is destroyed after the clip length, LOOP repeats and is kept to one
	/// per clip name, and INTERRUPTABLE replaces an earlier play of the same clip.
	/// </summary>
	public enum SOUND_TYPE{
		NORMAL=0,LOOP,INTERRUPTABLE
	}

	/// <summary>
	/// Keyed by clip name and filled in Start; two clips with the same name in sounds would make
	/// Add throw there.
	/// </summary>
	private Dictionary<string,AudioClip> listSound = new Dictionary<string,AudioClip>();
	public AudioClip[] sounds;

	//Single instance of the class
	private static ZaltevikAudioManager am_Instance = null;
	//Getter for the instance, will create the instance object if it is not present
	public static ZaltevikAudioManager instance {
		get {
			if (am_Instance == null) {
				am_Instance = FindObjectOfType(typeof(ZaltevikAudioManager)) as ZaltevikAudioManager;
				if (am_Instance == null) {
					ZaltevikUtil.showLog("Could not locate an ZaltevikAudioManager object. Creating one...");
					//Create an object in the scene to track am_Instance
					GameObject obj = GameObject.Find("UIManager");
					if(obj == null){
						obj = new GameObject("ZaltevikAudioManager");
					}
					am_Instance = obj.AddComponent(typeof(ZaltevikAudioManager)) as ZaltevikAudioManager;
				}
			}
			return am_Instance;
		}
	}
	
	private bool mute = false;

	private bool soundEnabled = true;
	private bool musicEnabled = true;

	public void Start(){
		
		// Keeps this object and its child audio objects alive across scene loads, so looping music
		// continues.
		DontDestroyOnLoad (transform.gameObject);

		if (sounds != null) {
			for (int i = 0; i < sounds.Length; i++) {
				listSound.Add (sounds[i].name, sounds[i]);
			}
		}

		soundEnabled = isSoundEnabled();
		musicEnabled = isMusicEnabled();
	}
	
	//Default function to play a sound
	public void PlaySound(string _name, SOUND_TYPE _soundType){
		// Plays at half volume; LOOP sounds ignore this and use full volume.
		PlaySound (_name, _soundType, 0.5f);
	}
	
	//Core method to play a sound
	public void PlaySound(string _name, SOUND_TYPE _soundType, float _volume){
		if (!listSound.ContainsKey(_name)) {
			ZaltevikUtil.showLog ("The sound '" + _name + "' does not exist in the array of AudioController",1);
			return;
		}
		// The name gets a type suffix below, for example "Audio: jump_sound_normal", which is what
		// getSoundFromName matches exactly.
		GameObject soundObject = new GameObject ("Audio: " + _name);

		soundObject.transform.position = transform.position;
		// Parenting makes the new source visible to every method that walks this transform's
		// children.
		soundObject.transform.parent = transform;
		
		AudioSource tmpAudio = soundObject.AddComponent<AudioSource>();
		AudioClip tmpClip = listSound[_name];
		
		tmpAudio.clip = tmpClip;
		tmpAudio.volume = _volume;
		tmpAudio.playOnAwake = false;
		

		switch (_soundType) {
		case SOUND_TYPE.NORMAL :
			soundObject.name += "_sound_normal";
			tmpAudio.mute = !soundEnabled;
			Destroy(tmpAudio.gameObject, tmpClip.length);
			break;
		case SOUND_TYPE.LOOP :
			soundObject.name += "_sound_loop";
			// Loops always play at volume 1.0, whatever _volume was passed.
			tmpAudio.volume = 1.0f;
			tmpAudio.loop = true;
			tmpAudio.mute = !musicEnabled;
			// The check runs after the suffix is added so the names compare, and passing
			// soundObject excludes the new object; if the loop already exists, the new copy is
			// discarded and the old one keeps playing.
			if(getSoundFromName(soundObject, SOUND_TYPE.LOOP, _name) != null){
				Destroy(soundObject);
				ZaltevikUtil.showLog("The sound " + _name + " already exist as a loop", 1);
				return;
			}
			break;
		case SOUND_TYPE.INTERRUPTABLE :
			soundObject.name += "_sound_interruptable";
			tmpAudio.mute = !soundEnabled;
			if(getSoundFromName(soundObject, SOUND_TYPE.INTERRUPTABLE, _name) != null){
				// Removes the earlier play of the same clip so only the newest is heard.
				Destroy(getSoundFromName(soundObject, SOUND_TYPE.INTERRUPTABLE, _name));
			}
			Destroy(tmpAudio.gameObject, tmpClip.length);
			break;
		}
		tmpAudio.Play();
	}

	//Return the gameObject that we are trying to find
	private GameObject getSoundFromName(GameObject _originalGO, SOUND_TYPE _soundType, string _name){
		string tag = getTagFromSoundType(_soundType);
		for(int i = 0; i<gameObject.transform.GetChildCount(); i++){
			// Returns the first child, other than _originalGO, whose name is exactly "Audio:
			// <name>_<tag>".
			if(gameObject.transform.GetChild(i).gameObject != _originalGO && gameObject.transform.GetChild(i).name.Contains(tag) && gameObject.transform.GetChild(i).name.Equals("Audio: " + _name + "_" + tag)){
				return gameObject.transform.GetChild(i).gameObject;
			}
		}
		return null;
	}

	private string getTagFromSoundType(SOUND_TYPE _soundType){
		string tag = string.Empty;
		switch (_soundType) {
		case SOUND_TYPE.NORMAL :
			tag = "sound_normal";
			break;
		case SOUND_TYPE.INTERRUPTABLE :
			tag = "sound_interruptable";
			break;
		case SOUND_TYPE.LOOP :
			tag = "sound_loop";
			break;
		}
		return tag;
	}

	//Destroy all the loop of _name
	public void DestroySoundFromName(string _name){
		// Passing null excludes no child from the search.
		GameObject go = getSoundFromName (null, SOUND_TYPE.LOOP, _name);
		if (go != null) {
			Destroy (go);
		}
	}

	//Destroy all gameObject that have SoundController as a Parent
	public void DestroyAllSounds(){
		for(int i = 0; i<gameObject.transform.GetChildCount(); i++){
			// Relies on every child carrying an AudioSource, as PlaySound creates them; Destroy
			// takes effect at frame end, so child indices stay valid during the loop.
			AudioSource audioSource = gameObject.transform.GetChild(i).gameObject.GetComponent<AudioSource>();
			audioSource.Stop();
			Destroy(audioSource.gameObject);
		}
	}
	
	//Mute all the gameObject of _soundType
	private void MuteAllSoundsOfType(SOUND_TYPE _soundType, bool _shouldMute){
		string tag = getTagFromSoundType(_soundType);
		for(int i = 0; i<gameObject.transform.GetChildCount(); i++){
			if(gameObject.transform.GetChild(i).name.Contains(tag)){
				gameObject.transform.GetChild(i).gameObject.GetComponent<AudioSource>().mute = _shouldMute;
			}
		}
	}

	//Mute all the sound
	private void MuteAllSounds(){
		for(int i = 0; i<gameObject.transform.GetChildCount(); i++){
			AudioSource audioSource = gameObject.transform.GetChild(i).gameObject.GetComponent<AudioSource>();
			audioSource.mute = true;
		}
	}
	
	//Unmute all the sound
	private void UnMuteAllSounds(){
		for(int i = 0; i<gameObject.transform.GetChildCount(); i++){
			AudioSource audioSource = gameObject.transform.GetChild(i).gameObject.GetComponent<AudioSource>();
			audioSource.mute = false;
		}
	}
	
	//Pause the sound (usefull at least to mute the sound when the application is paused
	public void PauseAllSounds(){
		for(int i = 0; i<gameObject.transform.GetChildCount(); i++){
			AudioSource audioSource = gameObject.transform.GetChild(i).gameObject.GetComponent<AudioSource>();
			// Muting as well as pausing keeps sources silent; UnPauseAllSounds restores mute from
			// the saved settings.
			audioSource.mute = true;
			audioSource.Pause();
		}
	}
	
	//Unpause the audio
	public void UnPauseAllSounds(){
		for(int i = 0; i<gameObject.transform.GetChildCount(); i++){
			AudioSource audioSource = gameObject.transform.GetChild(i).gameObject.GetComponent<AudioSource>();
			audioSource.Play();
			if(gameObject.transform.GetChild(i).gameObject.name.Contains(getTagFromSoundType(SOUND_TYPE.INTERRUPTABLE)) || gameObject.transform.GetChild(i).gameObject.name.Contains(getTagFromSoundType(SOUND_TYPE.NORMAL))){
				// Mute is set from the current settings rather than cleared, so a sound switched
				// off while paused stays silent after resuming.
				audioSource.mute = !soundEnabled;
			}else if(gameObject.transform.GetChild(i).gameObject.name.Contains(getTagFromSoundType(SOUND_TYPE.LOOP))){
				audioSource.mute = !musicEnabled;
			}
		}
	}

	//Setter for mute boolean
	public void setMute(bool _mute){
		// setMute(false) unmutes every child regardless of the sound and music settings.
		mute = _mute;
		if (mute) {
			MuteAllSounds();
		} else {
			UnMuteAllSounds();
		}
	}
	
	//Getter for mute boolean
	public bool isMute(){
		return mute;
	}

	public void onSoundButtonPressed(){
		soundEnabled = !soundEnabled;
		// Stored as 1 or 0 and read back by isSoundEnabled at the next Start.
		PlayerPrefs.SetInt ("GAME_SOUND_ENABLED", soundEnabled?1:0);
		
		MuteAllSoundsOfType (SOUND_TYPE.NORMAL, !soundEnabled);
		MuteAllSoundsOfType (SOUND_TYPE.INTERRUPTABLE, !soundEnabled);
	}
	
	public void onMusicButtonPressed(){
		musicEnabled = !musicEnabled;
		PlayerPrefs.SetInt ("GAME_MUSIC_ENABLED", musicEnabled?1:0);
		
		// While paused, loops stay muted; UnPauseAllSounds applies the new music setting on
		// resume.
		if (!ZaltevikPauseManager.isPaused) {
			MuteAllSoundsOfType (SOUND_TYPE.LOOP, !musicEnabled);
		}
	}
	
	public bool isSoundEnabled(){
		// The default of 1 means sound is on when the key was never written.
		return PlayerPrefs.GetInt ("GAME_SOUND_ENABLED", 1) == 1;
	}
	
	public bool isMusicEnabled(){
		return PlayerPrefs.GetInt ("GAME_MUSIC_ENABLED", 1) == 1;
	}
}
