using UnityEngine;

public class FPTMouseLook : MonoBehaviour
{
}
