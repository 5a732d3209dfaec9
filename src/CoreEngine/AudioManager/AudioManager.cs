/*
 * Plays looping background music on one AudioSource and one-shot sounds chosen by clip name, and
 * persists music and sound volumes in PlayerPrefs. Init creates the music source and loads the
 * saved levels; the Sound and Music setters save a new level and apply it. Sound volume reaches
 * other sources only through ApplyVolume, which skips the music source. Each sound gets its own
 * temporary AudioSource on this object, removed after the clip ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Audio;

using CoreEngine.Utils.Extensions;
using UniRx;
using Random = UnityEngine.Random;

namespace CoreEngine.AudioManager
{


    public class AudioManager : MonoSingleton<AudioManager>
    {
        public List<AudioClip> musicClips;
        public List<AudioClip> sounds;

        private AudioSource musicSource;

        /// <summary>
        /// mVol and sVol mirror the "msc" and "snd" PlayerPrefs keys; the property setters update
        /// both together.
        /// </summary>
        private float mVol, sVol;

        public float Sound
        {
            get { return sVol; }
            set
            {
                sVol = value;
                PlayerPrefs.SetFloat("snd", sVol);
                ApplyVolume();
            }
        }

        public float Music
        {
            get { return mVol; }
            set
            {
                mVol = value;
                PlayerPrefs.SetFloat("msc", mVol);
                musicSource.volume = mVol;
            }
        }
        public static float Volume
        {
            get { return Instance.Sound; }
            set { Instance.Sound = value; }
        }


        protected override void Init()
        {
            musicSource = gameObject.AddComponent<AudioSource>();
            musicSource.loop = true;
            musicSource.spatialBlend = 0;
            // Missing keys default to full volume, 1.
            mVol = PlayerPrefs.GetFloat("msc", 1f);
            sVol = PlayerPrefs.GetFloat("snd", 1f);
            musicSource.volume = mVol;
            
            ApplyVolume();
        }

        public void ApplyVolume()
        {
            // Only sources that FindObjectsOfType returns at call time are set; the music source
            // is excluded so its level stays under Music.
            FindObjectsOfType<AudioSource>().Where(x=>x!=musicSource).ToList().ForEach(x=>x.volume = Sound);
        }
        
        public Tween DoMusic(float target ,float duration)
        {
            // Tweening through the Music setter saves to PlayerPrefs on every step;
            // SetUpdate(true) keeps fades running while timeScale is 0.
            return DOTween.To(()=>Music,x=>Music = x,target,duration).SetUpdate(true);
        }
        
        public void PlayMusic(string filename)
        {
            var clip = musicClips.Find(x => x.name == filename);

            musicSource.Stop();
            musicSource.clip = clip;
            // Resetting time restarts the track from the start even when the same clip is
            // requested again.
            musicSource.time = 0;
            musicSource.Play();
        }

        public void PlaySound(string filename)
        {
            var clip = sounds.Find(x => x.name == filename);
            if (clip == null) return;
            var src = gameObject.AddComponent<AudioSource>();
            src.spatialBlend = 0;
            src.clip = clip;
            src.Play();
            // The source is destroyed clip.length + 0.1 s later in unscaled time, e.g. a 2 s clip
            // at 2.1 s even while paused; AddTo(this) ties the subscription to this manager.
            Observable.ReturnUnit().Delay(TimeSpan.FromSeconds(clip.length + 0.1f),Scheduler.MainThreadIgnoreTimeScale)
                .Subscribe(_ => Destroy(src)).AddTo(this);
        }

        public static void Play(string filename)
        {
            Instance.PlaySound(filename);
        }
        
        public static string GetRandomStringfromArray(string[] s)
        {
            if (s == null || s.Length <= 0) return null;
            // The int overload of Random.Range excludes its max, so a 3-element array yields index
            // 0, 1 or 2.
            return s[UnityEngine.Random.Range(0, s.Length)];
        }
        public static string GetRandomStringfromArray(List<string> s)
        {
            if (s == null || s.Count <=0) return null;
            return s[UnityEngine.Random.Range(0, s.Count)];
        }
        /// <summary>
        /// A null or empty array makes Play receive null as the filename.
        /// </summary>
        public static void PlayRandom(string[] s)
        {
            Play(GetRandomStringfromArray(s));
        }
        public static void PlayRandom(List<string> s)
        {
            Play(GetRandomStringfromArray(s));
        }
    }
    
}
