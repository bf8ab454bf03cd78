/*
 * Drives the game's UI panels through one shared instance. Awake subscribes to lose, restart and
 * next-wave events and to the mining toggle, and Start hides every panel and collects the ability
 * buttons. The mining toggle is the central switch: each change of it reruns UpdateGUI, which
 * shows or hides the right panel and next-wave button and fixes or unfixes the backpack. Escape
 * presses go through EscapeButton, which closes one layer of UI per press.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GUIManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the most recently awakened GUIManager is the one held here.
    /// </summary>
    public static GUIManager instance;
    public GameObject topPanel;

    public GameObject botPanel;

    public GameObject rightPanel;

    public SmelterGO smelter;

    public GameObject skillsPanel;

    public Backpack backpack;

    public GameObject optionsPanel;

    public GameObject scorePanel;

    public GameObject roulettePanel;

    public GameObject quitPanel;

    public GameObject creditsPanel;

    public Button nextWaveButton;

    public Transform overlayGroupLayer;

    public Toggle miningToggle;

    /// <summary>
    /// Filled in Start from the right panel's children, so AbilitiesOn needs Start to have run
    /// first, and buttons on inactive children are not collected.
    /// </summary>
    private Button[] abilityButtons;

    public void Awake()
    {
        instance = this;
        EventManager.OnLose.AddListener(ShowScore);
        EventManager.OnRestart.AddListener(OnRestart);
        EventManager.OnNextWave.AddListener(UpdateGUI);
        miningToggle.onValueChanged.AddListener(delegate
        {
            UpdateGUI();
        });
    }

    // Use this for initialization
    public void Start()
    {
        scorePanel.SetActive(false);
        Backpack.main.Close();
        optionsPanel.SetActive(false);
        quitPanel.SetActive(false);
        roulettePanel.SetActive(false);
        smelter.SetActive(false);
        skillsPanel.SetActive(false);
        creditsPanel.SetActive(false);
        abilityButtons = rightPanel.GetComponentsInChildren<Button>();
        nextWaveButton.onClick.AddListener(UnlockNextWaveButton);
    }

    public void ShowScore()
    {
        // Setting isOn raises onValueChanged only when the value actually changes, so UpdateGUI
        // reruns here only if mining mode was off.
        miningToggle.isOn = true;
        Backpack.main.Open();
        scorePanel.SetActive(true);
    }

    // Update is called once per frame
    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
                EscapeButton();
        }
    }

    public void OnRestart()
    {
        miningToggle.isOn = true;
        backpack.Close();
    }

    // закрывает интерфейсы и включает режим стрельбы
    public void EscapeButton()
    {
        // Closes one layer per press, in priority order: credits, then options, then leaving
        // non-mining mode, then an open backpack. Only when none of these applies does the quit
        // panel toggle open or shut.
        if (creditsPanel.activeInHierarchy)
        {
            creditsPanel.SetActive(false);
        }
        else
        {
            if (optionsPanel.activeInHierarchy)
            {
                optionsPanel.SetActive(false);
            }
            else
            {
                if (!miningToggle.isOn)
                {
                    miningToggle.isOn = true;
                }
                else
                {
                    if (miningToggle.isOn && !Backpack.isHidden)
                    {
                        Backpack.main.Close();
                    }
                    else
                    {
                        if (!quitPanel.activeInHierarchy)
                        {
                            quitPanel.SetActive(true);
                        }
                        else
                        {
                            quitPanel.SetActive(false);
                        }
                    }
                }
            }
        } 
    }

    public void OnNextWave()
    {
    }

    public void AbilitiesOn(bool isOn)
    {
        foreach (Button button in abilityButtons)
        {
            button.interactable = isOn;
        }
    }

    public void UpdateGUI()
    {
        if (miningToggle.isOn)
        {
            if (Backpack.main != null && Backpack.isFixed)
            {
                Backpack.main.Unfix();
            }
            nextWaveButton.gameObject.SetActive(true);
            rightPanel.SetActive(true);
            // Abilities are clickable only while the turret is Ready, and any other state greys
            // them out.
            if (Turret.instance.turretState == TurretStates.Ready)
            {
                AbilitiesOn(true);
            }
            else
            {
                AbilitiesOn(false);
            }
        }
        else
        {
            nextWaveButton.gameObject.SetActive(false);
            rightPanel.SetActive(false);
            // Leaving mining mode pins the backpack in place, and the branch above unpins it on
            // return.
            Backpack.main.Fix();
        }
    }

    public void UnlockNextWaveButton()
    {
        // Each click starts its own coroutine, so rapid clicks queue several delayed re-enables,
        // each 1.5 seconds after its click.
        StartCoroutine(IEUnlockNextWaveButton(1.5f));
    }

    IEnumerator IEUnlockNextWaveButton(float time)
    {
        yield return new WaitForSeconds(time);

        nextWaveButton.interactable = true;
    }
}
