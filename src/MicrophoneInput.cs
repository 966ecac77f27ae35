using UnityEngine;

public class MicrophoneInput : MonoBehaviour {
	AudioSource myAudio;
	//name of microphone device
	const string deviceName = "Built-in Microphone";

	public float loudness;
	public float sensitivity = 100;

	void Start () {	  
		SetUpMic(); 
	}

	void Update () {
		loudness = GetAveragedVolume() * sensitivity;
		Player.instance.loudness = loudness;
	}


	/// <summary>
	/// Mean absolute amplitude of 256 samples. A mean of 0.05 with sensitivity 100 gives loudness
	/// 5.
	/// </summary>
	float GetAveragedVolume() {
		const int QSAMPLES = 256;
		float[] data = new float[QSAMPLES];
		float a = 0;
		myAudio.GetOutputData(data, 0);
		foreach(float s in data) {
			a += Mathf.Abs(s);
		}
		return a/QSAMPLES;
	}

	void SetUpMic() {
		// make sure someone is not already using the microphone
		if (Microphone.IsRecording(deviceName)) {
			Microphone.End(deviceName); //Stops the audio recording
		}

		if (myAudio == null) {
			myAudio = GetComponent<AudioSource>();
		}
		//Start recording and store the audio captured from the microphone at the AudioClip in the AudioSource
		myAudio.clip = Microphone.Start(deviceName, true, 10, 44100); 
		myAudio.loop = true; // Set the AudioClip to loop
		while (!(Microphone.GetPosition(deviceName) > 0)){} // Wait until the recording has started
		myAudio.Play(); // Play the audio source!
	}

	/// <summary>
	/// Runs on both pause and resume and restarts recording each time.
	/// </summary>
	void OnApplicationPause(bool pause) {
		SetUpMic();
	}

	void OnDestroy() {
		Microphone.End(deviceName);
	}
}
