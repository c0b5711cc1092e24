/*
 * Holds settings for generated audio: a sample rate that defaults to 44100 and the vibrato points.
 * Each setter returns the same instance so calls can be chained.
 */
using UnityEngine;
public class LeanAudioOptions {
	
	public int frequencyRate = 44100;
	public Vector3[] vibrato;
	public bool useSetData = true;
	public LeanAudioStream stream;

	public LeanAudioOptions () {
	}

	public LeanAudioOptions setFrequency(int frequencyRate){
		this.frequencyRate = frequencyRate;
		return this;
	}

	public LeanAudioOptions setVibrato(Vector3[] vibrato){
		this.vibrato = vibrato;
		return this;
	}
} // class LeanAudioOptions
