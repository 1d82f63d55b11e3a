using UnityEngine;

[System.Serializable]
public class PauseSound : MonoBehaviour {
	
	// Переменная, которая нужна для того, чтобы узнать
	// на паузе игра или нет.
	private bool pauseState;
	
	// Играл ли звук в момент постановки на паузу.
	private bool audioOldState;
	
	// Переменная, которая нужна для того, чтобы сохранить
	// данные о громкости самого звука..
	private float oldVolume;
	
	
	public virtual void Start () {
		pauseState = !Globals.paused;
	}
	
	
	// При вызове паузы отключается звук и включается при выходе.
	public virtual void Update () {
		
		if(pauseState != Globals.paused) {
			if(Globals.paused) {
				audioOldState = audio.isPlaying;
				oldVolume = audio.volume;
				audio.Stop();
			} else if(audioOldState) {
				audio.Play();
				audio.volume = oldVolume;
			}
			pauseState = Globals.paused;
		}
		
		if(Globals.paused) audio.volume = 0;
	}
}
