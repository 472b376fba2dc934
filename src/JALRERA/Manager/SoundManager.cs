/*
 * Plays the game's sounds on one looping BGM source, one looping sound-effect source and a pool of
 * one-shot SE sources, all added to this object in Start. Loading fills three name-keyed clip
 * dictionaries, and the play methods look clips up by name, logging and ignoring any name that is
 * not loaded. A BGM change while music plays sets a fade-out flag, Update lowers the volume each
 * frame, and the queued track starts once the volume reaches zero. Volumes and the sound and BGM
 * on/off switches live in PlayerPrefs. Start must run before Loading stores clips, because it
 * creates the dictionaries.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace JALRERA.Manager {

    public class SoundManager : SingletonMonoBehaviour<SoundManager> {
        // MaxDupliateSESizeまでのSEは同時再生を許可する。それ以上は再生しない
        private const int   MaxDupliateSESize = 3;

        /// <summary>
        /// PlayerPrefs keys for the saved volumes; the defaults below apply until a value has been
        /// saved.
        /// </summary>
        private const string KeyBGM = "SoundVolume_BGM";
        private const string KeySE  = "SoundVolume_SE";

        private const float DefaultBGMVolume = 0.5f;
        private const float DefaultSEVolume  = 0.8f;

        /// <summary>
        /// Fade rates are volume units lost per second, since Update subtracts Time.deltaTime times
        /// the rate. From volume 0.5, HIGH empties in about 0.56 s and LOW in about 1.67 s.
        /// </summary>
        public const float BGM_FADE_SPEED_RATE_HIGH = 0.9f;
        public const float BGM_FADE_SPEED_RATE_LOW  = 0.3f;

        /// <summary>
        /// Holds the BGM to start when the current fade finishes. PlayBGM clears it when it starts
        /// a track directly.
        /// </summary>
        private string _nextBGMName;
        private string _nextSEName;

        private const int SE_SOURCE_NUM = 10;

        // BGMのフェードアウト用フラグ
        private bool _isFadeOut;

        /// <summary>
        /// The sources are split by their index in GetComponents in Start: index 0 for BGM, index 1
        /// for the looping SE, and the rest for the one-shot pool.
        /// </summary>
        private AudioSource _bgmSource;
        private List<AudioSource>      _seSourceList;
        private AudioSource _loopSeSource;

        /// <summary>
        /// Keyed by AudioClip.name, so the clip-name comparisons in the play methods match these
        /// keys.
        /// </summary>
        private Dictionary<string, AudioClip> _bgmDic;
        private Dictionary<string, AudioClip> _seDic;
        private Dictionary<string, AudioClip> _loopSeDic;


        // BGMのフェードアウトスピード
        private float _bgmFadeSpeedRate = BGM_FADE_SPEED_RATE_HIGH;

        void Start() {
            gameObject.AddComponent<AudioListener>();
            // Adds SE_SOURCE_NUM + 2 = 12 sources: the BGM source, the loop SE source and 10
            // pooled SE sources.
            for (var i = 0; i < SE_SOURCE_NUM + 2; i++) {
                gameObject.AddComponent<AudioSource>();
            }
            AudioSource[] audioSources = GetComponents<AudioSource>();
            _seSourceList = new List<AudioSource>();

            for (var i = 0; i < audioSources.Length; i++) {
                audioSources[i].playOnAwake = false;
                if (i == 0) {
                    // BGM用
                    audioSources[i].loop = true;
                    _bgmSource = audioSources[i];
                    _bgmSource.volume = PlayerPrefs.GetFloat(KeyBGM, 0.5f);
                } else if (i == 1) {
                    // LoopSE用
                    audioSources[i].loop = true;
                    _loopSeSource = audioSources[i];
                    _loopSeSource.volume = PlayerPrefs.GetFloat(KeySE, DefaultSEVolume);
                } else {
                    // BGM,LoopSE以外(SE)
                    _seSourceList.Add(audioSources[i]);
                    audioSources[i].volume = PlayerPrefs.GetFloat(KeySE, DefaultSEVolume);
                }
            }

            _bgmDic = new Dictionary<string, AudioClip>();
            _seDic = new Dictionary<string, AudioClip>();
            _loopSeDic = new Dictionary<string, AudioClip>();
        }

        /// <summary>
        /// Does nothing when no instance exists, and onComplete is then never called.
        /// </summary>
        public static void Loading(System.Action onComplete = null ) {
            if (instance != null) {
                instance.StartCoroutine(instance._Loading(onComplete));
            }
        }

        /// <summary>
        /// Loads the BGM, SE and loop SE folders one after another. Each folder is polled once per
        /// frame until the loader returns a non-null list. Any clip whose name is already a key
        /// replaces the earlier clip. onComplete runs only after all three folders are stored.
        /// </summary>
        IEnumerator _Loading( System.Action onComplete ) {
            List<AudioClip> loadedAssets = null;

            // BGMアセットローディング
            while (loadedAssets == null) {
                loadedAssets = AssetsManager.LoadingAllAssets<AudioClip>("sounds/bgm");
                yield return null;
            }
            foreach (var bgm in loadedAssets) {
                Instance._bgmDic[bgm.name] = bgm;
            }

            loadedAssets = null;

            // SEアセットローディング
            while (loadedAssets == null) {
                loadedAssets = AssetsManager.LoadingAllAssets<AudioClip>("sounds/se");
                yield return null;
            }
            foreach (var se in loadedAssets) {
                Instance._seDic[se.name] = se;
            }

            loadedAssets = null;

            // LoopSEアセットローディング
            while (loadedAssets == null) {
                loadedAssets = AssetsManager.LoadingAllAssets<AudioClip>("sounds/loopse");
                yield return null;
            }
            foreach (var loopse in loadedAssets) {
                Instance._loopSeDic[loopse.name] = loopse;
            }

            if ( onComplete != null ) {
                onComplete();
            }

            yield break;
        }

        /// <summary>
        /// Missing-name checks happen here, but the play itself runs later in DelayPlaySE.
        /// IsSoundOn also gates the call, though sounds already playing are not stopped.
        /// </summary>
        public static void PlaySE( string seName, float delay = 0 ) {
            if (Instance != null && Instance._seDic != null && IsSoundOn) {
                if ( !Instance._seDic.ContainsKey( seName ) ) {
                    Debug.Log( seName +"という名前のSEがありません");
                    return;
                }

                // SEキューからSEを出力
                Instance.StartCoroutine( Instance.DelayPlaySE( seName, delay ) );
            }
        }

        /// <summary>
        /// The duplicate count is taken after the delay, so it reflects what is playing at that
        /// moment. For example, with 3 pooled sources already playing the same clip, playCount is
        /// 3, which is not below MaxDupliateSESize, and the request is dropped. Otherwise the first
        /// idle source takes the clip. If all 10 sources are busy, nothing plays.
        /// </summary>
        IEnumerator DelayPlaySE( string nextName, float delay ) {
            // dealy秒たったら再生
            yield return new WaitForSeconds( delay );
            var playCount = 0;
            var nextClipName = _seDic[nextName].name;

            // 再生中で，かつ再生中クリップ名が同じ要素が何個あるか数える
            foreach ( var seSource in _seSourceList ) {
                if ( seSource.isPlaying && seSource.clip.name == nextClipName ) {
                    playCount++;
                }
            }

            // 再生中クリップ名と同じ要素数がMaxDupliateSESizeより少なければ再生
            if ( playCount < MaxDupliateSESize ) {
                foreach ( var seSource in _seSourceList ) {
                    if ( !seSource.isPlaying ) {
                        seSource.clip = _seDic[nextName];
                        seSource.Play();
                        break;
                    }
                }
            }

            yield return null;
        }

        /// <summary>
        /// Stops only the one-shot pool; StopLoopSE and StopBGM handle the other two sources.
        /// </summary>
        public static void AllStopSE() {
            if ( Instance != null ) {
                foreach( var seSource in Instance._seSourceList ) {
                    if ( seSource.isPlaying ) {
                        seSource.Stop();
                    }
                }
            }
        }

        /// <summary>
        /// Only one loop SE plays at a time. Asking for the clip already playing is ignored, and a
        /// different name replaces it at once with no fade.
        /// </summary>
        public static void PlayLoopSE( string loopSEName ) {
            if (Instance != null && IsSoundOn) {
                if ( !Instance._loopSeDic.ContainsKey( loopSEName ) ) {
                    Debug.Log( loopSEName +"という名前のLoopSEがありません");
                    return;
                }

                if ( !Instance._loopSeSource.isPlaying ) {
                    Instance._loopSeSource.clip = Instance._loopSeDic[loopSEName];
                    Instance._loopSeSource.Play();
                } else if ( Instance._loopSeSource.clip.name != loopSEName ) {
                    Instance._loopSeSource.clip = Instance._loopSeDic[loopSEName];
                    Instance._loopSeSource.Play();
                }
            }
        }

        public static void StopLoopSE() {
            if ( Instance != null && Instance._loopSeSource != null ) {
                Instance._loopSeSource.Stop();
            }
        }

        // BGM出力
        public static void PlayBGM( string bgmName, float fadeSpeedRate = BGM_FADE_SPEED_RATE_HIGH ) {
            if (Instance != null && Instance._bgmDic != null && IsBGMOn) {
                if ( !Instance._bgmDic.ContainsKey( bgmName ) ) {
                    Debug.Log( bgmName +"という名前のBGMがありません");
                    return;
                }

                // An idle source starts the requested clip at once, with no fade-in, and clears
                // any queued name.
                if ( !Instance._bgmSource.isPlaying ) {
                    Instance._nextBGMName = string.Empty;
                    Instance._bgmSource.clip = Instance._bgmDic[bgmName];
                    Instance._bgmSource.Play();
                } else if ( Instance._bgmSource.clip.name != bgmName || Instance._isFadeOut ) {
                    // A different clip is queued and started only once the fade reaches zero.
                    // Asking for the clip already playing does nothing unless it is fading out;
                    // then it is queued too, so the last request wins.
                    Instance._nextBGMName = bgmName;
                    FadeOutBGM( fadeSpeedRate );
                }
            }
        }

        /// <summary>
        /// Stops the BGM at once. _isFadeOut and any queued name are left untouched.
        /// </summary>
        public static void StopBGM() {
            if ( Instance != null ) {
                Instance._bgmSource.Stop();
            }
        }

        /// <summary>
        /// Plays the clip still assigned to the BGM source again, for example after StopBGM.
        /// Returns false when no instance exists or no clip was ever assigned.
        /// </summary>
        public static bool ReStartBGM() {
            if ( Instance != null && Instance._bgmSource.clip != null ) {
                Instance._bgmSource.Play();
                return true;
            } else {
                return false;
            }
        }

        // BGMのフェードアウト
        // fadeSpeedRateは、フェードの遅さの係数
        public static void FadeOutBGM( float fadeSpeedRate = BGM_FADE_SPEED_RATE_LOW ) {
            if (Instance != null) {
                Instance._bgmFadeSpeedRate = fadeSpeedRate;
                Instance._isFadeOut = true;
            }
        }

        /// <summary>
        /// Runs every frame but does work only while a fade is active. After the stop, the volume
        /// is reset to the saved BGM volume so the next track starts at the user's level.
        /// </summary>
        void Update() {
            if (Instance != null) {
                if ( !_isFadeOut ) {
                    return;
                }

                _bgmSource.volume -= Time.deltaTime * _bgmFadeSpeedRate;
                if ( _bgmSource.volume <= 0 ) {
                    _bgmSource.Stop();
                    _bgmSource.volume = PlayerPrefs.GetFloat( KeyBGM, DefaultBGMVolume );
                    _isFadeOut = false;

                    // もし次のBGMが指定されていて，Fadeを完了したら再生
                    if ( !string.IsNullOrEmpty( _nextBGMName ) ) {
                        // The source is stopped by now, so PlayBGM takes its idle branch, plays
                        // the queued track and clears _nextBGMName. It still checks IsBGMOn first.
                        PlayBGM( _nextBGMName, BGM_FADE_SPEED_RATE_HIGH );
                    }
                }
            }
        }

        /// <summary>
        /// Only a stored 1 counts as on; any other stored value is off. The default of 1 makes
        /// sound on before any setting is saved.
        /// </summary>
        static public bool IsSoundOn {
            get {
                const string key = "Settings_SwitchSound";
                var result = PlayerPrefs.GetInt( key, 1 );
                return ( result == 1 );
            }
        }
        static public bool IsBGMOn {
            get {
                const string key = "Settings_SwitchBGM";
                var result = PlayerPrefs.GetInt( key, 1 );
                return ( result == 1 );
            }
        }

        /// <summary>
        /// Writes 0 or 1, so toggling twice returns to the original state. Sounds already playing
        /// are not stopped.
        /// </summary>
        static public void SwitchSound() {
            const string key = "Settings_SwitchSound";
            PlayerPrefs.SetInt( key, IsSoundOn ? 0 : 1 );
        }
        static public void SwitchBGM() {
            const string key = "Settings_SwitchBGM";
            PlayerPrefs.SetInt( key, IsBGMOn ? 0 : 1 );
        }

        /// <summary>
        /// The getter returns the saved value, not the source's live volume, which differs
        /// mid-fade. The setter applies the value at once and saves it.
        /// </summary>
        public static float VolumeBGM {
            get {
                return PlayerPrefs.GetFloat( KeyBGM, DefaultBGMVolume );
            }
            set {
                Instance._bgmSource.volume = value;
                PlayerPrefs.SetFloat( KeyBGM, value );
            }
        }
        /// <summary>
        /// Applies one value to every pooled source and to the loop SE source, then saves it, so
        /// both kinds of effect share a single volume.
        /// </summary>
        public static float VolumeSE {
            get {
                return PlayerPrefs.GetFloat( KeySE, DefaultSEVolume );
            }
            set {
                foreach ( var seSource in Instance._seSourceList ) {
                    seSource.volume = value;
                }
                Instance._loopSeSource.volume = value;
            
                PlayerPrefs.SetFloat( KeySE, value );
            }
        }
    }
}
