using UnityEngine;
using System.Collections.Generic;
using FennoRo.Models;

/// <summary>
/// サウンドマネジャ.
/// AudioComponentをAttachしたGameObjectを生成しそれぞれに割り当てていく.
/// </summary>
public class SoundManager : MonoBehaviour
{
	[SerializeField]public int BGMChannels = 2;
	[SerializeField]public int SEChannels  = 8;		//※この数は増やさないこと。

	/// <summary>
	/// Counted in FixedUpdate ticks, not rendered frames. At a 0.02 s fixed step, 90 ticks is 1.8
	/// s.
	/// </summary>
	[SerializeField] private int DefaultFadeFrame = 90;

	/// <summary>
	/// 音楽のチャンネル.
	/// </summary>
	private List<SoundChannel> bgmSource = new List<SoundChannel>();
	
	/// <summary>
	/// SEのチャンネル
	/// </summary>
	private List<SoundChannel> seSource = new List<SoundChannel>();

    [SerializeField]
    List<AudioClip> implantAudioClip;

	/// <summary>
	/// Static, so every channel reads the same three levels in SetVolume. A change here reaches all
	/// channels at once.
	/// </summary>
	private static float volumeMaster = 1.0f;
	private static float volumeSE = 1.0f;
	private static float volumeBGM = 1.0f;

    /// <summary>
    /// The order is master, BGM, SE. Channels only get flagged here, and the new level lands on
    /// their next FixedUpdate.
    /// </summary>
    public void VolumeChange(float volMaster , float volBGM , float volSE) {
        volumeSE = volSE;
        volumeBGM = volBGM;
        volumeMaster = volMaster;
        ChangeVolume();
    }

    public void VolumeInitialize()
    {
        // The out parameters overwrite the static levels before the channels are flagged.
        OptionController.GetVolume(out volumeMaster, out volumeBGM, out volumeSE);
        ChangeVolume();
    }


    /// <summary>
    /// Start runs after Awake, so the channels already exist when ChangeVolume flags them.
    /// </summary>
    private void Start()
    {
        VolumeInitialize();
    }
	
	
	/// <summary>
	/// シングルトン
	/// </summary>
	private static SoundManager instance;
	public static SoundManager Instance{ get {
			return instance;
		}
    }


	/// <summary>
	/// Only the first instance becomes the singleton and builds channels. A later instance keeps
	/// empty lists. A child named "SoundComponent" must exist, since FindChild gives null without
	/// it and the next line then throws.
	/// </summary>
	private void Awake()
	{
        if (instance == null)
        {
            instance = this;
            Transform obj = this.transform.FindChild("SoundComponent");
            instance.InitSound(obj.gameObject);
        }
	}
	
	/// <summary>
	/// 各ChannelのUpdateをしてあげる
	/// </summary>	
	private void FixedUpdate()
	{
		// Fades and waits advance here, so all frame counts are fixed-step ticks.
		_update(bgmSource);
		_update(seSource);
	}
	
	private void _update(List<SoundChannel> sources)
	{
		foreach( var ch in sources){
			ch.Update();
		}
	}
	
	/// <summary>
	/// Channel数分のAudioComponentを生める
	/// </summary>
	/// <param name="soundObject">Sound object.</param>
	private void InitSound(GameObject soundObject)
	{
		// Clones are parented to this object. Index 0 of each list is the channel that gets taken
		// over when none is free.
		for (var i = 0; i < SEChannels ; ++i)
		{
			seSource.Add( new SoundChannel( gameObject , soundObject ) );
		}
		
		for (var i = 0; i < BGMChannels ; ++i)
		{
			bgmSource.Add( new SoundChannel( gameObject , soundObject ) );
		}
	}

	/// <summary>
	/// SEの再生
	/// </summary>
	/// <param name="name">Name.</param>
	public void PlaySE( string name )
	{
		PlaySE( name , 1.0f );
	}
	public void PlaySE( string name , bool isLoop )
	{
		PlaySE( name , 1.0f , isLoop );
	}
	
	/// <summary>
	/// SEの再生
	/// </summary>
	/// <param name="name">Name.</param>
	public void PlaySE( string name , float volume )
	{
		// SE passes a null clip name, so the built-in list is searched by that null name. SE
		// normally loads through GetSoundSe.
		LoadSound( name , null , volume , 0 , 0 , false , false );
	}
	
	/// <summary>
	/// SEの再生
	/// </summary>
	/// <param name="name">Name.</param>
	public void PlaySE( string name , float volume , bool isLoop )
	{
		LoadSound( name , null , volume , 0 , 0 , isLoop , false );
	}



	public void PlayBGM( string name , string audioClipName)
	{
		PlayBGM( name, audioClipName , 1.0f );
	}

	public void PlayBGM( string name, string audioClipName, bool isLoop)
	{
		PlayBGM( name, audioClipName, 1.0f , isLoop);
	}
	
	public void PlayBGM( string name, string audioClipName, float volume)
	{
		_PlayBGM( name , audioClipName , volume , 0 , 0 , false );
	}

	public void PlayBGM( string name, string audioClipName, float volume, bool isLoop)
	{
		_PlayBGM( name , audioClipName , volume , 0 , 0 , isLoop );
	}

	public void PlayFadeInBGM( string name, string audioClipName)
	{
		_PlayBGM( name, audioClipName , 1.0f , DefaultFadeFrame , 0 , false);
	}

	public void PlayFadeInBGM( string name, string audioClipName, bool isLoop)
	{
		_PlayBGM( name, audioClipName , 1.0f , DefaultFadeFrame , 0 , isLoop);
	}


	public void PlayFadeInBGM( string name, string audioClipName, int fadeFrame)
	{
		_PlayBGM( name , audioClipName , 1.0f , fadeFrame , 0 , false );
	}
	
	public void PlayFadeInBGM( string name, string audioClipName, int fadeFrame, bool isLoop)
	{
		_PlayBGM( name , audioClipName , 1.0f , fadeFrame , 0 , isLoop );
	}



	public void WaitPlayBGM( string name, string audioClipName, int waitFrame)
	{
		_PlayBGM( name, audioClipName , 1.0f , 0 , waitFrame , false );
	}
	public void WaitPlayBGM( string name, string audioClipName, int waitFrame, bool isLoop)
	{
		_PlayBGM( name, audioClipName , 1.0f , 0 , waitFrame , isLoop );
	}
	
	public void WaitPlayFadeInBGM( string name, string audioClipName, int waitFrame)
	{
		_PlayBGM( name, audioClipName , 1.0f , DefaultFadeFrame , waitFrame , false);
	}
	public void WaitPlayFadeInBGM( string name, string audioClipName, int waitFrame, bool isLoop)
	{
		_PlayBGM( name, audioClipName , 1.0f , DefaultFadeFrame , waitFrame , isLoop);
	}

	public void WaitPlayFadeInBGM( string name, string audioClipName, int fadeFrame, int waitFrame)
	{
		_PlayBGM( name, audioClipName , 1.0f , fadeFrame , waitFrame , false );
	}	


	public void WaitPlayFadeInBGM( string name, string audioClipName, int fadeFrame, int waitFrame, bool isLoop)
	{
		_PlayBGM( name, audioClipName , 1.0f , fadeFrame , waitFrame , isLoop );
	}

	private void _PlayBGM( string name, string audioClipName, float volume , int fadeFrame, int waitFrame , bool isLoop )
	{
		LoadSound( name , audioClipName , volume , fadeFrame , waitFrame , isLoop , true );
	}
    
	/// <summary>
	/// サウンドのロード
	/// </summary>
	/// <param name="name">Name.</param>
	/// <param name="volume">Volume.</param>
	/// <param name="fadeFrame">Fade frame.</param>
	/// <param name="waitFrame">Wait frame.</param>
	/// <param name="isLoop">If set to <c>true</c> is loop.</param>
	/// <param name="isBGM">If set to <c>true</c> is BGM</param>
	private void LoadSound( string name , string audioClipName , float volume , int fadeFrame, int waitFrame , bool isLoop , bool isBGM )
	{
        // Built-in clips are matched by audioClipName, not name, and that name becomes the
        // channel's name.
        AudioClip ac = GetImplantAudioClip(audioClipName);
        if (ac != null)
        {
            _LoadSound(ac, audioClipName, volume, fadeFrame, waitFrame, isLoop, isBGM);
        }
        else
        {
            if (isBGM)
            {
                // The loader may call back later. The channel is chosen when the clip arrives, so
                // a Stop issued before then finds nothing.
                GameModel.Current.AssetLoader.GetSoundBgm(name, audioClipName, (audio, nm) =>
                {
                    _LoadSound(audio, nm, volume, fadeFrame, waitFrame, isLoop, isBGM);
                });
            }
            else
            {
                GameModel.Current.AssetLoader.GetSoundSe(name, (audio) =>
                {
                    // SE channels are keyed by the requested name. BGM channels use the name the
                    // loader hands back.
                    _LoadSound(audio, name, volume, fadeFrame, waitFrame, isLoop, isBGM);
                });
            }
        }
	}

	/// <summary>
	/// サウンドをセットアップ
	/// </summary>
	/// <param name="audio">Audio.</param>
	/// <param name="name">Name.</param>
	/// <param name="volume">Volume.</param>
	/// <param name="fadeFrame">Fade frame.</param>
	/// <param name="waitFrame">Wait frame.</param>
	/// <param name="isLoop">If set to <c>true</c> is loop.</param>
	/// <param name="isBGM">If set to <c>true</c> is BGM</param>
	private void _LoadSound( AudioClip audio , string name , float volume , int fadeFrame, int waitFrame , bool isLoop , bool isBGM )
	{
		// A non-empty list always yields a channel, so this only skips when the list is empty.
		var ch = GetBlankChannel( name , isBGM ? bgmSource : seSource );
		
		if ( ch != null ){
			ch.Play( audio,volume,fadeFrame,waitFrame,isLoop ,isBGM);
		}                        
	}
	
	
	//GetChannel Helper変数-----------------------------
	/// <summary>
	/// 名前からChannelの取得
	/// </summary>
	/// <returns>The channel.</returns>
	/// <param name="name">Name.</param>
	/// <param name="sources">Sources.</param>
	private SoundChannel GetChannel(string name, List<SoundChannel> sources )
	{
		foreach( var ch in sources ){
			// The match ignores case. Blank channels are skipped, since they report the
			// placeholder name "null".
			if ( ch.GetName().ToLowerInvariant() == name.ToLowerInvariant() && ( ! ch.IsBlank() ) ){
				return ch;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// 名前からChannelの取得(BGMとSE全てのChannelを引っ張ってくる)
	/// </summary>
	/// <returns>The channel.</returns>
	/// <param name="name">Name.</param>
	private SoundChannel GetChannel(string name)
	{
		var ch = GetChannel( name , bgmSource );
		if ( ch == null ){
			ch = GetChannel( name , seSource );		
		}  
		 
		return ch;
	}
	
	/// <summary>
	/// 名前からChannelの取得がだめだった時に空のchannel(色々あってblankになってるだけかもしれないけど)取得する
	/// </summary>
	/// <returns>The blank channel.</returns>
	/// <param name="name">Name.</param>
	/// <param name="sources">Sources.</param>
	private SoundChannel GetBlankChannel( string name , List<SoundChannel> sources )
	{
		// Pick order: a busy channel with the same name (restart), then any blank one, then
		// sources[0] is taken over. With 2 BGM channels, a third distinct BGM cuts channel 0.
		SoundChannel ch = null;
		
		ch = GetChannel( name , sources );
		
		if ( ch == null ){
			foreach( var c in sources ){
				if ( c.IsBlank() ){
					ch = c;
					break;
				}
			}
		}
		if ( ch == null ){
			ch = sources[0];
		}
		
		// The chosen channel is cut at once, with no fade, so the new clip starts clean.
		ch.Stop();
		
		return ch;
		
	}

	/// <summary>
	/// 名前から再生中だった場合の停止.
	/// </summary>
	/// <param name="name">Name.</param>
	public void Stop(string name)
	{
		_stop( name , 0 );
	}

	/// <summary>
	/// フェードアウトしながらStop
	/// </summary>
	/// <param name="name">Name.</param>
	public void StopAndFadeOut(string name)
	{
		_stop( name ,DefaultFadeFrame );
	}

	/// <summary>
	/// フェードアウトしながらStop
	/// </summary>
	/// <param name="name">Name.</param>
	/// <param name="fadeFrame">Fade frame.</param>
	public void StopAndFadeOut(string name , int fadeFrame)
	{
		_stop( name ,fadeFrame );
	}

	
	/// <summary>
	/// Stops the fade.
	/// </summary>
	/// <param name="name">Name.</param>
	/// <param name="fadeFrame">Fade frame.</param>
	private void _stop( string name , int fadeFrame )
	{
		var ch = GetChannel( name );
		
		if ( ch != null ){
			// A fadeFrame of 0 or less stops the channel immediately.
			ch.SetFadeOut( fadeFrame );
		}		
	}

	
	/// <summary>
	/// すべてのSEを停止
	/// </summary>
	public void StopAllSE()
	{
		_stopAll(0,seSource );
	}
	
	/// <summary>
	/// フェートアウトしつつすべてのSEを停止
	/// </summary>
	public void StopAndFadeOutAllSE()
	{
		_stopAll( DefaultFadeFrame,seSource );
	}
	
	/// <summary>
	/// フェートアウトしつつすべてのSEを停止
	/// </summary>
	public void StopAllSE( int fadeFrame)
	{
		_stopAll( fadeFrame,seSource );
	}

	/// <summary>
	/// すべてのBGMを停止
	/// </summary>
	public void StopAllBGM()
	{
		_stopAll(0,  bgmSource );
	}
	
	/// <summary>
	/// フェートアウトしつつすべてのBGMを停止
	/// </summary>
	public void StopAndFadeOutAllBGM()
	{
		_stopAll( DefaultFadeFrame,bgmSource );
	}
	
	/// <summary>
	/// フェートアウトしつつすべてのBGMを停止
	/// </summary>
	public void StopAllBGM( int fadeFrame)
	{
		_stopAll( fadeFrame,bgmSource );
	}
	
	
	/// <summary>
	/// すべての音(BGM、SEすべて)を完全停止
	/// </summary>
	public void StopAll()
	{
		StopAllSE();
		StopAllBGM();
	}
	
	/// <summary>
	/// フェートアウトしつつすべての音(BGM、SEすべて)を停止 
	/// </summary>
	public void StopAndFadeAll()
	{
		StopAndFadeOutAllSE();
		StopAndFadeOutAllBGM();
	}
	
	/// <summary>
	/// フェートアウトしつつすべての音(BGM、SEすべて)を停止 
	/// </summary>
	public void StopAll( int fadeFrame)
	{
		StopAllSE( fadeFrame );
		StopAllBGM( fadeFrame );
	}
	
	/// <summary>
	/// Stops all.
	/// </summary>
	/// <param name="fadeFrame">Fade frame.</param>
	/// <param name="sources">Sources.</param>
	private void _stopAll(int fadeFrame , List<SoundChannel> sources )
	{
		foreach(var ch in sources)
		{
			// Blank channels get the fade state too. Update ignores them, and Play resets the
			// state anyway.
			ch.SetFadeOut( fadeFrame );
		}
	}

	/// <summary>
	/// 再生中の音楽を取得
	/// </summary>
	/// <returns><c>true</c>, if playing was ised, <c>false</c> otherwise.</returns>
	/// <param name="name">Name.</param>
	public bool IsPlaying(string name)
	{
		// True for any channel holding the clip, including one still waiting or fading out.
		return ( GetChannel(name) != null );
	}

	//音量チェンジ---------------
	/// <summary>
	/// Changes the volume.
	/// </summary>
	public void ChangeVolume()
	{
		
		foreach(var ch in bgmSource)
		{
			// This only sets a flag. Channels still in their wait delay apply it when they start.
			ch.SetVolumeChange();
		}
		
		foreach(var ch in seSource)
		{
			ch.SetVolumeChange();
		}
	}

    private AudioClip GetImplantAudioClip(string name)
    {
        if (this.implantAudioClip == null)
        {
            return null;
        }

        foreach (AudioClip ac in this.implantAudioClip)
        {
            // This match is exact and case-sensitive, unlike GetChannel.
            if (ac.name == name)
            {
                return ac;
            }
        }

        return null;
    }

	/// <summary>
	/// SoundChannelClass
	/// </summary>
	private class SoundChannel
	{
		private enum FadeState
		{
			nil,
			FadeIn,
			FadeOut,
			FadeOutStop
			
		}
		//1チャンネルで鳴らす曲数は1曲にしておく
		public SoundChannel( GameObject parent , GameObject soundObject)
		{
			// Each channel owns one clone of the template, so one clip plays per channel.
			var obj = GameObject.Instantiate( soundObject ) as GameObject;
			obj.transform.parent = parent.transform;
			obj.name = "SoundComponent";
			src = obj.gameObject.GetComponent<AudioSource>();


		}
		
		/// <summary>
		/// 再生しているソースの名前
		/// </summary>
		/// <returns>The name.</returns>
		public string GetName()
		{
			// A blank channel reports "null" as its name.
			return src.clip != null ? src.clip.name : "null";
		}
		
		/// <summary>
		/// ブランクチェック
		/// </summary>
		/// <returns><c>true</c>, if blank was ised, <c>false</c> otherwise.</returns>
		public bool IsBlank()
		{
			return ( src.clip == null );
		}
		
		/// <summary>
		/// 再生中かチェック
		/// </summary>
		/// <returns><c>true</c>, if playing was ised, <c>false</c> otherwise.</returns>
		public bool IsPlaying()
		{
			return src.isPlaying;
		}
		
		/// <summary>
		/// 音量変更チェンジ
		/// </summary>
		public void SetVolumeChange()
		{
			isVolumeChange = true;
		}
		
		/// <summary>
		/// BGMかのフラグ
		/// </summary>
		private 	bool 	isBGM;
		
		/// <summary>
		/// 再生
		/// </summary>
		/// <param name="audioClip">Audio clip.</param>
		/// <param name="volume">Volume.</param>
		/// <param name="fadeFrame">Fade frame.</param>
		/// <param name="waitFrame">Wait frame.</param>
		/// <param name="isLoop">If set to <c>true</c> is loop.</param>
		/// <param name="isBGM">If set to <c>true</c> is BG.</param>
		public void Play( AudioClip audioClip ,float volume , int fadeFrame , int waitFrame , bool isLoop , bool isBGM)
		{
			// The fade-in is set before the clip is assigned. If waitFrame is positive, the clip
			// is held and Update starts it later. A negative wait never starts it: Update sees it
			// not playing and stops the channel.
			this.isBGM = isBGM;
			this.volume  = volume;
			this.waitFrame = waitFrame;
			SetFadeIn( fadeFrame );
			src.clip = audioClip;
			src.loop = isLoop;
			
			//waitなかったら再生
			if ( this.waitFrame == 0 ){
				Play();
			}
		}

		/// <summary>
		/// 音量を設定して再生
		/// </summary>
		private void Play()
		{
			SetVolume();
			src.Play();
		}
		
		/// <summary>
		/// 再生中の音楽を停止
		/// </summary>
		public void Stop()
		{
			// Clearing the clip is what marks the channel blank and free for reuse.
			src.Stop();
			waitFrame = 0;
			fadeState = FadeState.nil;
			src.clip = null;
		}
		
		private 	bool 	isVolumeChange;
		
		/// <summary>
		/// ボリュームの設定
		/// </summary>
		private void SetVolume()
		{
			// Example: master 0.8, volume 1, fade 0.5, BGM 0.5 gives 0.8 × 1 × 0.5 × 0.5 = 0.2.
			src.volume = volumeMaster * volume * fadeVolume * (isBGM ? volumeBGM : volumeSE ) ;
			isVolumeChange = false;
		}
		
		/// <summary>
		/// フェードイン用の変数.
		/// </summary>
		private float volume = 1.0f;
		private float fadeVolume = 1.0f;
		private float fadeStep;
		private FadeState fadeState = FadeState.nil;
		private int waitFrame;
		
		private AudioSource src;
		
		/// <summary>
		/// フェードイン処理の設定.
		/// </summary>
		/// <param name="fadeFrame">Fade frame.</param>
		public void SetFadeIn( int fadeFrame)
		{
			if (fadeFrame > 0){
				fadeState = FadeState.FadeIn;
				// For 90 frames the step is about 0.0111, reaching full volume after about 90
				// ticks.
				fadeStep = 1 / (float)fadeFrame;
				fadeVolume = 0.0f;
				
			}else{
				fadeState = FadeState.nil;
				fadeVolume = 1.0f;
			}
		}
		
		/// <summary>
		/// フェードアウト設定
		/// </summary>
		/// <param name="fadeFrame">Fade frame.</param>
		public void SetFadeOut( int fadeFrame )
		{
			// The fade-out always starts from full, even in the middle of a fade-in. Once it
			// reaches zero the channel is stopped.
			if (fadeFrame > 0 ){
				fadeState = FadeState.FadeOutStop;
				fadeStep = -1 / (float)fadeFrame;
				fadeVolume = 1.0f;
				
			}else{
				fadeState = FadeState.nil;
				Stop();
			}
		}
		
		/// <summary>
		/// update用
		/// </summary>
		public void Update()
		{
			if ( ! IsBlank() )
			{
				// While waiting, volume changes and the end-of-clip check are both deferred. Play
				// applies the current volume when the wait ends.
				if ( waitFrame > 0 ){
					waitFrame--;
					
					if ( waitFrame == 0 ){						
						Play();
					}
					return;
				}else{
					// A non-looping clip that has finished frees its channel here.
					if ( ! IsPlaying() ){
						Stop();
					}else{
						if (fadeState == FadeState.FadeIn){
							fadeVolume += fadeStep;
							
							// Clamp so the rounding in fadeStep cannot push the volume past 1.
							if ( fadeVolume > 1.0f ){
								fadeVolume = 1.0f;
								fadeState = FadeState.nil;
							}
							
							isVolumeChange = true;
						}
						
						if(fadeState == FadeState.FadeOut || fadeState == FadeState.FadeOutStop  ){
							fadeVolume += fadeStep;
							
							
							if ( fadeVolume < 0.0f ){
								fadeVolume = 0.0f;
								
								if(fadeState == FadeState.FadeOutStop ){
									Stop();
									
								}
								fadeState = FadeState.nil;
							}
							
							isVolumeChange = true;
						}
						
					}
					
					// This also picks up levels flagged by ChangeVolume.
					if ( isVolumeChange ){
						SetVolume();
					}
					
				}
			}
		}	
	}

}
