using UnityEngine;

// Marks the TA's head, where the dialog clips play from
public class HeadFace : MonoBehaviour
{
    public static Transform headPosition;

    public void Awake()
    {
        headPosition = transform;
    }
}
