using UnityEngine;
// SHELL
public class AutoSpinButton : MonoBehaviour
{
}
