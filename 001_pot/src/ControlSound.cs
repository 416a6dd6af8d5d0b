using UnityEngine;
using pot;

/// <summary>
/// The battle's sounds: the sound effects (SE_Sounds), the units' voices, which ui_root plays
/// with the music lowered meanwhile, and the check that keeps the battle music playing.
/// </summary>
public class ControlSound : MonoBehaviour {
	/// <summary>
	/// The sound effects, one shot each, at the player's SE volume.
	/// </summary>
	public class SeSounds {
		private AudioSource	source;

		public SeSounds( AudioSource source ) {
			this.source	= source;
		}

		public void SE_Play( AudioClip clip ) {
			if( clip == null ) {
				return;
			}
			source.volume	= UsrData.LocalSettings.SoundSeVolume;
			source.PlayOneShot( clip );
		}
	}

	[SerializeField]
	private AudioSource	se_source;
	private SeSounds	se_sounds;

	public SeSounds SE_Sounds {
		get {
			if( se_sounds == null ) {
				se_sounds	= new SeSounds( se_source );
			}
			return se_sounds;
		}
	}

	public void CV_Play( string cv_name ) {
		ui_root.instance.VOICE( cv_name );
	}

	/// <summary>
	/// The battle music plays on through the main phase: once a clip of it has stopped, it starts
	/// again.
	/// </summary>
	public void BgmVolCheck() {
		AudioSource bgm	= ui_root.instance.audioSourceBgm;
		if( bgm != null && bgm.clip != null && !bgm.isPlaying ) {
			ui_root.instance.BGM_play();
		}
	}
}
