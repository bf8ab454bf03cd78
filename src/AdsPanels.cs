/*
 * Registers the latest instance statically in Awake and starts with both the skip panel and the
 * error panel hidden.
 */
using UnityEngine;

public class AdsPanels : MonoBehaviour
{

    public static AdsPanels instance;

    public GameObject skipPanel;
    public GameObject errorPanel;


    void Start()
    {
        
    }

    private void Awake()
    {
        instance = this;
        skipPanel.SetActive(false);
        errorPanel.SetActive(false);
    }

    void Update()
    {
        
    }
}
