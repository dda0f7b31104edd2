/*
 * A Unity component that stores one integer identifier, zero by default.
 */
using UnityEngine;

public class IDScript : MonoBehaviour
{
    public int itemIdentifier = 0;
}
