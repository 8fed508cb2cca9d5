// Stand-in for the car physics asset's controller (not its code): a plain component that marks the
// car; driving is not rebuilt.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
}
