/*
 * Global static events for game flow, plus the restart sequence. OnRestart calls Delay, which
 * waits for the end of the frame and fires OnRestartDelayed, which in turn fires OnNextWave. One
 * more end of frame later, it saves through SaveLoad and calls LateRestart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class EventManager : MonoBehaviour
{
    public static EventManager instance;

    public static UnityEvent OnNextWave = new UnityEvent();
    public static UnityEvent OnLose = new UnityEvent();
    public static UnityEvent OnRestart = new UnityEvent();
    public static UnityEvent OnRestartDelayed = new UnityEvent();
    public static UnityEvent OnRestartLevel = new UnityEvent();
    public static UnityEvent OnLevelUp = new UnityEvent();
    public static UnityEvent OnShoot = new UnityEvent();

    private void Awake()
    {
        instance = this;
        // These links are made in Awake, so the restart sequence only works once this object has
        // awakened.
        OnRestart.AddListener(Delay);
        OnRestartDelayed.AddListener(OnDelayedRestart);
    }


    IEnumerator LateRestartIE()
    {
        yield return new WaitForEndOfFrame();   
        SaveLoad.Instance.Save();
        LateRestart();
    }

    IEnumerator DelayCooroutine()
    {
        yield return new WaitForEndOfFrame();
        OnRestartDelayed.Invoke();
        StartCoroutine(LateRestartIE());
    }

    public void Delay()
    {
        StartCoroutine(DelayCooroutine());
    }

    public void LateRestart()
    {

    }

    void Update()
    {
        // In testing mode the Z key triggers the next wave by hand.
        if (Game.instance.isTesting && Input.GetKeyDown(KeyCode.Z))
        {
            OnNextWave.Invoke();
        }
    }

    void OnDelayedRestart()
    {
        OnNextWave.Invoke();
    }
}
