using UnityEngine;

// Something the player can use; a sequence step switches it on
public class Interactable : MonoBehaviour
{
}
