// Stand-in for the electricity line effect, a renderer's work: an empty component.
using UnityEngine;

public class ElectricityLine3D : MonoBehaviour
{
}
