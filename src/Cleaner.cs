/*
 * Debug and upkeep helpers. OpenTestPanel reveals the testing panel and FPS display after repeated
 * clicks, but only in testing mode. NextWaveing steps waves automatically by firing the next-wave
 * event. CleanEvery10Waves listens on that same event and frees memory periodically.
 */
using System;
using UnityEngine;

public class Cleaner : MonoBehaviour
{
    public GameObject testingPanel;
    FPSDisplay fps;
    int clicksCount = 1;
    public void OpenTestPanel()
    {
        if (Game.instance.isTesting)
        {
            // Nine calls raise clicksCount from 1 to 10 and keep the panel hidden. From the tenth
            // call on the count stays at 10, so every call shows the panel and enables the FPS
            // display.
            if (clicksCount % 10 == 0)
            {
                testingPanel.SetActive(true);
                fps.enabled = true;
            }
            else
            {
                clicksCount++;
                testingPanel.SetActive(false);
                fps.enabled = false;
            }
        }

    }




    void Start()
    {
        EventManager.OnNextWave.AddListener(CleanEvery10Waves);
        fps = GetComponent<FPSDisplay>();
    }


    void OnEnable()
    {

    }


    void Update()
    {

    }

    public void NextWaveing(bool value)
    {
        if (value)
        {
            // Fires NextWave every 0.25 s, starting after 0.25 s. CancelInvoke stops every pending
            // Invoke on this behaviour.
            InvokeRepeating("NextWave", .25f, .25f);
        }
        else
        {
            CancelInvoke();
        }
    }

    public void Clean()
    {
        Resources.UnloadUnusedAssets();
    }

    public void CleanEvery10Waves()
    {
        // Runs on every wave. When the wave level is a multiple of ten, such as 10 or 20, it
        // unloads unused assets and forces a garbage collection.
        if (LevelManager.WaveLevel % 10 == 0)
        {
            Resources.UnloadUnusedAssets();
            GC.Collect();
        }

    }

    void OnDisable()
    {

    }

    void NextWave()
    {
        EventManager.OnNextWave.Invoke();
    }

}
