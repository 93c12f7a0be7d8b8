/*
 * Plays a list of clips one after another from its own AudioSource, in shuffled or fixed order.
 * Update starts the next clip whenever the source stops while playAuto is on. The fade and stop
 * calls switch playAuto to end or resume that chain.
 */
using UnityEngine;

public class PlayAudioClips : MonoBehaviour {

	/*
	 * Do not forget to add an AudioListener Component into your 'main camera'
	 * 
	 * 
	 * */
	public	bool		playAuto;
	public	bool		playRandom = true;
	public	bool		sound3D = true;
	bool				firstAuto;

	AudioSource			aPlayer;
	public	AudioClip[]	libAudio;
	int					playCount;
	int[]				pArray;
	public	randomizeArray		rdma;

	// Use this for initialization
	void Start () {

		firstAuto = playAuto;

		aPlayer = gameObject.AddComponent<AudioSource>();
		aPlayer.spatialBlend = 0.0f;
		aPlayer.playOnAwake = false;
		aPlayer.loop = false;
		if(sound3D){
			// With sound3D on, the source blends mostly to 3D and uses a falloff range of 1 to 11
			// units.
			aPlayer.spatialBlend = 0.8f;
			aPlayer.minDistance = 1.0f;
			aPlayer.maxDistance = 11.0f;
		}


		pArray = rdma.creatAnSimpleIntArray(libAudio.Length);
		if(playRandom){
			pArray = rdma.shuffleInt(pArray);
		}
		

		if(playAuto){
			playNext();
		}
		
	}
	
	public		void		playNext(){
		// Goes back to the start of the play order after the last clip.
		if(playCount >= libAudio.Length){
			playCount = 0;
		}
	
		aPlayer.clip = libAudio[pArray[playCount]];
		aPlayer.Play();
		playCount ++;
	}
	
	
	public		void		makeFadeOut(float duration, bool andStop){
		if(andStop){
			playAuto = false;
		}
		StartCoroutine(AudioFX.FadeOut(aPlayer, duration));
	}
	public		void		makeFadeIn(float duration){
		StartCoroutine(AudioFX.FadeIn(aPlayer, duration));
		// Restores the playAuto value held at Start.
		playAuto = firstAuto;
	}
	public		void		StopAll(){
		aPlayer.Stop();
		playAuto = false;
	}
	
	void Update () {
	
		if(playAuto){
			if(!aPlayer.isPlaying){
				playNext();
			}
		}
	
	}
}
