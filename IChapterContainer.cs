using UnityEngine;

/// <summary>
/// Empty behaviour with no container logic.
/// </summary>
public class IChapterContainer : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
