using UnityEngine;

namespace MelriRia.Bonuses
{
    /// <summary>
    /// Placed below the play area; destroys anything that enters its trigger, such as missed coins.
    /// </summary>
    public class VaultCoinDestroyer : MonoBehaviour
    {

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        void OnTriggerEnter2D(Collider2D other)
        {
            Destroy(other.gameObject);
        }

    }

}
