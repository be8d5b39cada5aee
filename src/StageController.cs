/*
 * Drives the stage cycle from game state events. On InitScene it loads four stage music clips, a
 * randomly chosen yodel set in AR mode or march clips otherwise, plus the AR backing bowls. On
 * InitStage it waits and then sets the state to Running. On Running it adds a ring and plays the
 * current stage's clip, and when the clip ends it advances the stage and sets InitStage. The
 * clip's length sets ClipLengthDifferenceFactor, which ScoreController multiplies into its
 * scoring. Stage returns to 1 on InitScene and InitCoin, while StageMax keeps the highest stage
 * reached in the scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class StageController : MonoBehaviour {

    private static StageController instance;

    public AudioSourceX stageClip;

    //yodel in
    public AudioSourceX backingBowlsIn;
    public AudioSourceX backingBowlsLoop;

    /// <summary>
    /// Stages are numbered from 1; StageTimer maps them onto the four preloaded clips.
    /// </summary>
    private int stage = 1;
    private int stageMax = 1;

    private float clipLengthDifferenceFactor = 1.0f;

    public List<AudioSourceX> stageClips = new List<AudioSourceX>();

    private string _clipName = string.Empty;

    public static StageController Instance
    {
        get
        {
            if (instance == null)
                instance = (StageController)FindObjectOfType(typeof(StageController));
            return instance;
        }
    }

    public int Stage
    {
        get { return stage; }
    }
    public int StageMax
    {
        get { return stageMax; }
    }

    public float ClipLengthDifferenceFactor
    {
        get { return clipLengthDifferenceFactor; }
    }

    void Awake()
    {
        EventManager.EventSetGameState += HandleEventSetGameState;
    }

    void Start()
    {

    }
    
    private void PreloadAudio()
    {
        // Clip objects from a previous scene are destroyed before new ones are prepared, so
        // repeated InitScene events do not pile them up.
        foreach (AudioSourceX asx in stageClips)
        {
            Destroy(asx.gameObject);
        }
        stageClips.Clear();

        if (backingBowlsIn)
        {
            Destroy(backingBowlsIn.gameObject);
            backingBowlsIn = null;
        }
        if (backingBowlsLoop)
        {
            Destroy(backingBowlsLoop.gameObject);
            backingBowlsLoop = null;
        }

        //Initialize a list with AudioClips
        string clipType = string.Empty;
        if (GameController.Instance.GameMode == GameMode.AR)
        {
            // Random.Range(2, 4) on ints returns 2 or 3, so the index is "1" or "2".
            string randomYodelIndex = (UnityEngine.Random.Range(2, 4) - 1).ToString();
            clipType = "yodel_" + randomYodelIndex + "_stage_";
        }
        else
        {
            clipType = "march_stage_";
        }

        // Loads clips numbered 1 to 4 with the chosen prefix.
        for (int i = 0; i < 4; i++)
        {
            stageClips.Add(AudioController.Instance.PrepareAudioClip(
                "music",
                clipType + (i + 1).ToString(),
                false,
                0.0f, true, false));
        }

        //init backing bowls
        if (GameController.Instance.GameMode == GameMode.AR)
        {
            backingBowlsIn = AudioController.Instance.PrepareAudioClip(
                "backing_bowls",
                "in",
                false,
                0.0f, true, false);
            // The loop clip receives the intro clip's length as the float argument where the other
            // clips receive 0; InitStage starts both together.
            backingBowlsLoop = AudioController.Instance.PrepareAudioClip(
                "backing_bowls",
                "loop",
                true,
                backingBowlsIn.Clip.length,
                true, false);
        }
    }
    private void StopAudio()
    {
        if (stageClip) stageClip.Stop();
        if (backingBowlsIn) backingBowlsIn.Stop();
        if (backingBowlsLoop) backingBowlsLoop.Stop();
    }

    void HandleEventSetGameState(GameState pstate)
    {
        // Stops pending stage advances and the switch to Running after the game ends; the audio is
        // not stopped here.
        if (pstate == GameState.GameOver)
        {
            StopAllCoroutines();
        }
        if (pstate == GameState.InitScene)
        {
            // Preloading happens before the reset block below, which then stops audio and sets
            // stage to 1 for the scene.
            PreloadAudio();
            stageMax = 1;
        }
        if (pstate == GameState.InitScene || pstate == GameState.InitCoin)
        {
            StopAllCoroutines();
            StopAudio();
            stage = 1;
        }
        if (pstate == GameState.InitStage)
        {
            StartCoroutine("InitStage");
        }
        if (pstate == GameState.Running)
        {
            CoinReleased();
            // Restarting the timer by name keeps a single StageTimer running.
            StopCoroutine("StageTimer");
            StartCoroutine("StageTimer");
        }
    }

    IEnumerator InitStage()
    {
        // Only stage 1 in AR mode starts the backing bowls, after 2 s, so it waits 6 s in total
        // before Running; other stages wait 4 s.
        if (GameController.Instance.GameMode == GameMode.AR && stage == 1)
        {
            yield return new WaitForSeconds(2.0f);
            backingBowlsIn.Play();
            backingBowlsLoop.Play();
        }
        yield return new WaitForSeconds(4.0f);

        GameController.Instance.State = GameState.Running;
    }

    IEnumerator StageTimer()
    {
        // When resuming from Pause, no ring is added and no clip restarts; stageClip still refers
        // to the clip that was playing.
        if (GameController.Instance.StateLast != GameState.Pause)
        {
            RingController.Instance.AddRing();

            // AR stages 1 to 3 use clips 1 to 3, and later stages use clip 4. In the other mode,
            // stages past 3 alternate: 4 gives clip 4, 5 gives clip 3, 6 gives clip 4.
            int clipIndex = stage;
            if (GameController.Instance.GameMode == GameMode.AR)
            {
                if (stage > 3)
                    clipIndex = 4;
            }
            else
            {
                if (stage > 3)
                {
                    if (stage % 2 != 0) clipIndex = 3;
                    else clipIndex = 4;
                }
            }


            stageClip = stageClips[clipIndex - 1];
            stageClip.Play();

            float clipLength = stageClip.Clip.length;
            // Example: a 30 s clip gives 2.0, so a stage yields the same score as a 60 s clip at
            // factor 1.
            clipLengthDifferenceFactor = 60.0f / clipLength;

            Debug.Log(name + " : Play clip [" + stageClip.Clip.name + "]");
            Debug.Log(name + " : Clip length [" + stageClip.Clip.length
                + "] / Difference [" + clipLengthDifferenceFactor + "]");
        }

        // Waits for the rest of the clip; from a fresh start the AudioSource time is near 0, and
        // after a pause it is the position reached.
        yield return new WaitForSeconds(stageClip.Clip.length - stageClip.AudioSource.time);
        NextStage();
    }

    void NextStage()
    {
        // The stage advances before the state change, so InitStage handling sees the new stage
        // number.
        stage += 1;

        stageMax = Mathf.Max(stage, stageMax);

        GameController.Instance.State = GameState.InitStage;
    }

    public void CoinGrabbed()
    {
        // The coin methods and opening queries below pass straight through to RingController.
        RingController.Instance.CreateOpeningRing();
    }
    public void CoinReleased()
    {
        RingController.Instance.DestroyOpeningRing();
    }

    public bool GetOpeningSuccess()
    {
        return RingController.Instance.GetOpeningSuccess();
    }
    public float GetOpeningMatch()
    {
        return RingController.Instance.GetOpeningMatch();
    }
}
