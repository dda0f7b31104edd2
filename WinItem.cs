/*
 * MonoBehaviour whose Start and Update are empty; it adds no behavior.
 */
using UnityEngine;

public class WinItem : MonoBehaviour
{



    private void Start()
    {
    }

    void Update()
    {

    }

}
