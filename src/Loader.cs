/*
 * Loads the main scene asynchronously and fills a scrollbar with the progress, holding activation
 * until loading reaches 0.9. The loading flag means only the first LoadLevel call starts a load.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class Loader : MonoBehaviour
{
    public static string mainSceneName = "Main";
    public Scrollbar slider;

    bool loading;

    public void LoadLevel()
    {
        if (loading) return;
        loading = true;
        StartCoroutine(LoadAsynchronously());
    }

    IEnumerator LoadAsynchronously()
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(mainSceneName);
        operation.allowSceneActivation = false;
        while (!operation.isDone)
        {
            // Unity stops progress at 0.9 while activation is held, so dividing by 0.9 maps that
            // point to a full bar.
            float progress = Mathf.Clamp01(operation.progress / 0.9f);
            slider.size = progress;
            // Activation is allowed only once progress reads exactly 0.9. After that, isDone can
            // become true and the loop ends.
            if(operation.progress == 0.9f)
            {
                operation.allowSceneActivation = true;
            }
            yield return null;
        }
	}

	void Start ()
	{
		LoadLevel ();
	}

	void Update ()
	{
        // Schedules LoadLevel on every frame. Each scheduled call returns at once because loading
        // is already set.
        Invoke("LoadLevel", 1f);
	}
}
