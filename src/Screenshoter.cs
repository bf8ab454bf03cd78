using UnityEngine;

public class Screenshoter : MonoBehaviour
{
    public string folderName;
    private int number = 0;

    // Update is called once per frame
    void Update()
    {

    }


}
