using UnityEngine;


public class LegendSlotsLobbyPersistentData : MonoBehaviour
{
    public float _lastScrollAreaPosition;

    // Use this for initialization
    void Start()
    {
        // Runs only once, when the object is first created, so values saved later are kept.
        _lastScrollAreaPosition = 0;
    }

    // Update is called once per frame
    void Update()
    {
    }
}
