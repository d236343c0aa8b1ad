/*
 * Plays a chosen clip through this object's AudioSource; Start must run first because it fetches
 * the source the other methods use.
 */
using UnityEngine;

public class Player : MonoBehaviour {
	public AudioClip clip;
	private AudioSource source;
	
	// Use this for initialization
	void Start () {
		source = this.gameObject.GetComponent<AudioSource>();
		source.clip = clip;
		
	}
	
	public void play(){
		source.PlayOneShot(clip);
		
	}
	
	public void stop(){
		source.Stop();
	}
	
	public void pause(){
		source.Pause();
	}
	
	public void resume(){
		source.Play();
	}
}
